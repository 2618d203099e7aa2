/*
 * Checks chat, the friend and nearby lists, a friend's profile with beer giving, and mail, each
 * opened from the port's main screen of a harness made by NewGame. Each world builder sets the
 * canned answers and pushes that its tests read back. For example, a notify push answers every
 * world chat line, so the lines shown are the server's, not the typed text. Windows are read as
 * "show" text, and Items pulls out the item count of one scroll list. Requests are checked in
 * Server.Received or through Got. Where nothing may be sent, a fixed run with a predicate that
 * never holds comes before the check.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Chat, friends, another player's profile and beer, mail.
/// </summary>
public class SocialJobTests
{
    /// <summary>
    /// Path of the first message line in the world channel's pane (pane 0). The chat tests compare
    /// it against the "show" listing and tap it.
    /// </summary>
    const string WorldLine = "m_channelParentPane0/m_messageArea0/ListContainer(Clone)/MessageText(Clone)";

    /// <summary>
    /// Each world chat line sent gets a notify push in reply, showing Skipper's "Fair winds". Each
    /// camp line gets an answer from Admiral, "Camp ahoy", which the camp pane must show.
    /// </summary>
    static World ChatWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes["C2GS_NOTIFY_ADD_REQ"] = new List<World.Push> { new World.Push { opcode = "GS2C_NOTIFY_SEND_RES", body = new JsonObject { ["roleId"] = 7, ["roleName"] = "Skipper", ["message"] = "Fair winds" } } };
        world.responses["C2GS_CHAT_CAMP_REQ"] = new JsonObject { ["roleId"] = 1, ["roleName"] = "Admiral", ["message"] = "Camp ahoy" };
        return world;
    }

    // The block list is kept in the data folder; each start of the program reads its own.
    static GameHarness NewGame(World world)
    {
        GameHarness game = new GameHarness(world, tutorialDone: true);
        // The forbidden list is read right after the harness is built, so block checks start from
        // this game's own file.
        GUIChatForbiddenListDlg.ReadForbiddenList();
        return game;
    }

    static void OpenChat(GameHarness game)
    {
        game.EnterPort();
        // The port's own popups come up first (the chat opened among them is shown whole again).
        game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIKudo>() != null, 300);
        game.RunUntil(() => false, 30);
        // Checking the tap's answer shows that the chat button was found and hit, not just that
        // some window opened.
        Assert.Equal("tapped GUIMainTank/buttonChat", game.Player.Execute("tap GUIMainTank/buttonChat"));
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIChat>() != null, 60));
    }

    [Fact]
    public void AChatLineGoesToTheServerAndTheNotifyShowsInItsChannel()
    {
        using (GameHarness game = NewGame(ChatWorld()))
        {
            OpenChat(game);
            string chat = game.Player.Execute("show GUIChat");
            Assert.Contains("m_currentChnIdentifier [SpriteText] text=\"World channel\"", chat);
            Assert.Contains("m_sendBtn [UIButton] text=\"Send\"", chat);

            // An empty line is not sent.
            game.Player.Execute("tap GUIChat/m_sendBtn");
            // The run of 20 gives a notify request time to appear before its absence is asserted.
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_NOTIFY_ADD_REQ));

            game.Player.Execute("type GUIChat/m_chatMsg Hello all");
            game.Player.Execute("tap GUIChat/m_sendBtn");
            // The world pane must show the pushed notify line, not "Hello all". The line carries
            // the channel tag and the underlined sender name.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIChat").Contains(WorldLine + "/Text [SpriteText] text=\" [World] [#u]Skipper[#] : Fair winds\"")));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_NOTIFY_ADD_REQ));
            // After a send, the input field is cleared.
            Assert.Contains("m_chatMsg [UITextField] text=\"\"", game.Player.Execute("show GUIChat"));

            // The camp channel sends a camp line; its answer shows in the camp pane only.
            game.Player.Execute("tap GUIChat/m_channelBtn2");
            game.Player.Execute("type GUIChat/m_chatMsg Camp ahoy");
            game.Player.Execute("tap GUIChat/m_sendBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIChat").Contains("m_channelParentPane2/m_messageArea2/ListContainer(Clone)/MessageText(Clone)/Text [SpriteText] text=\" [Camp] [#u]Admiral[#] : Camp ahoy\"")));
            // While the camp channel is selected, the world pane is absent from the listing.
            Assert.DoesNotContain("m_channelParentPane0", game.Player.Execute("show GUIChat"));

            // The guild channel sends a guild line.
            game.Player.Execute("tap GUIChat/m_channelBtn3");
            game.Player.Execute("type GUIChat/m_chatMsg Guild ahoy");
            game.Player.Execute("tap GUIChat/m_sendBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_CHAT_FACTION_REQ)));

            // The private channel without a partner sends nothing, but the line is cleared.
            game.Player.Execute("tap GUIChat/m_channelBtn4");
            game.Player.Execute("type GUIChat/m_chatMsg Anyone");
            game.Player.Execute("tap GUIChat/m_sendBtn");
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_Friend_Chat_Req));
            Assert.Contains("m_chatMsg [UITextField] text=\"\"", game.Player.Execute("show GUIChat"));

            // A tap on a name in the world channel offers his profile and a private chat with him.
            game.Player.Execute("tap GUIChat/m_channelBtn0");
            // Tapping a line's text opens PopupButtons for its sender. "buttonview" asks for his
            // short info, and "buttonchat" makes him the private partner, so the following line
            // now goes out as C2GS_Friend_Chat_Req.
            game.Player.Execute("tap GUIChat/" + WorldLine + "/Text");
            game.Player.Execute("tap GUIChat/PopupButtons/buttonview");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Player_Short_Info_Req)));
            game.Player.Execute("tap GUIChat/" + WorldLine + "/Text");
            game.Player.Execute("tap GUIChat/PopupButtons/buttonchat");
            game.Player.Execute("type GUIChat/m_chatMsg Ahoy Skipper");
            game.Player.Execute("tap GUIChat/m_sendBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_Friend_Chat_Req)));
        }
    }

    [Fact]
    public void ANotifyBeforeTheChatOpensShowsOnTheBubbleAndIsReplayedInTheWorldChannel()
    {
        World world = ChatWorld();
        // The same push list is sent after the bulletin board request made on entering the port.
        // So the notify arrives before the chat has ever been opened.
        world.pushes["C2GS_BulletinBoard_Get_List_Req"] = world.pushes["C2GS_NOTIFY_ADD_REQ"];
        using (GameHarness game = NewGame(world))
        {
            game.EnterPort();
            // The line first shows on the main screen's chat bubble, within 120 steps.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMainTank").Contains("[World] [#u]Skipper[#] : Fair winds"), 120));
            game.Player.Execute("tap GUIMainTank/buttonChat");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIChat").Contains(WorldLine + "/Text [SpriteText] text=\" [World] [#u]Skipper[#] : Fair winds\"")));
        }
    }

    [Fact]
    public void ABlockedPlayersLinesAreDroppedUntilTheForbiddenListLetsHimGo()
    {
        using (GameHarness game = NewGame(ChatWorld()))
        {
            OpenChat(game);
            game.Player.Execute("type GUIChat/m_chatMsg Hello");
            game.Player.Execute("tap GUIChat/m_sendBtn");
            // Skipper's line must be in place before his per-line block button can be tapped.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIChat").Contains("Fair winds")));

            // The block button of each line shows after the channel's block button; it asks first.
            Assert.Contains(WorldLine + "/MessageForbiddenPlayerBtn(Clone) [UIButton] text=\"\" state=NORMAL hidden", game.Player.Execute("show GUIChat"));
            game.Player.Execute("tap GUIChat/m_channelParentPane0/m_forbiddenFriendBtn");
            Assert.Equal("tapped GUIChat/" + WorldLine + "/MessageForbiddenPlayerBtn(Clone)", game.Player.Execute("tap GUIChat/" + WorldLine + "/MessageForbiddenPlayerBtn(Clone)"));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Block this player?"), 60));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // Skipper is on the forbidden list at once after OK, before the dialog has gone away.
            Assert.True(GUIChatForbiddenListDlg.IsPlayerForbidden("Skipper"));
            Assert.True(game.RunUntil(() => !game.Player.Execute("windows").Split('\n').Contains("GUIDialog"), 120));

            game.Player.Execute("tap GUIChat/m_channelParentPane0/m_forbiddenListDlgBtn");
            Assert.Contains("ForbiddenDialog/ForbiddenList/ForbiddenItemPreb(Clone) [UIListButton] text=\"Skipper\"", game.Player.Execute("show GUIChat"));

            // His next line is dropped.
            game.Player.Execute("type GUIChat/m_chatMsg Again");
            game.Player.Execute("tap GUIChat/m_sendBtn");
            // Waiting for the second notify request, plus a run of 30, gives the pushed reply time
            // to be dropped. The pane must then still hold one item.
            Assert.True(game.RunUntil(() => game.Server.Received.Count(r => r == "GS C2GS_NOTIFY_ADD_REQ") == 2));
            game.RunUntil(() => false, 30);
            Assert.Equal("items=1", Items(game.Player.Execute("show GUIChat"), "m_channelParentPane0/m_messageArea0 "));

            // Tapping his name takes him off the list; his lines show again.
            game.Player.Execute("tap GUIChat/ForbiddenDialog/ForbiddenList/ForbiddenItemPreb(Clone)");
            Assert.False(GUIChatForbiddenListDlg.IsPlayerForbidden("Skipper"));
            game.Player.Execute("type GUIChat/m_chatMsg Third");
            game.Player.Execute("tap GUIChat/m_sendBtn");
            Assert.True(game.RunUntil(() => Items(game.Player.Execute("show GUIChat"), "m_channelParentPane0/m_messageArea0 ") == "items=2"));
        }
    }

    /// <summary>
    /// Row paths of the first item in the friends list and in the nearby list. Their BgBtn selects
    /// the player and their DeleteBtn is tapped.
    /// </summary>
    const string FriendRow = "m_friendsList/FriendsListItemUIContainer(Clone)/FriendsListItem(Clone)";
    const string NearbyRow = "m_nearbyList/FriendsListItemUIContainer(Clone)/FriendsListItem(Clone)";

    /// <summary>
    /// Mate (roleId 21) is a friend and also nearby; Stranger (roleId 33) is only nearby. A delete
    /// answer for 21, Mate's short info and one beer to give complete the world.
    /// </summary>
    static World FriendWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.responses["C2GS_Friend_List_Req"] = new JsonObject { ["errorCode"] = 10000, ["friendRes"] = new JsonArray {
            new JsonObject { ["roleId"] = 21, ["Admiral_Name"] = "Mate", ["Admiral_Avatar"] = "Avatar1", ["level"] = 9, ["Arena_Ranking"] = 40, ["location"] = "Harbor" } } };
        world.responses["C2GS_Delete_Friend_Req"] = new JsonObject { ["errorCode"] = 10000, ["roleId"] = 21 };
        world.responses["C2GS_Nearby_Friend_List_Req"] = new JsonObject { ["errorCode"] = 10000, ["offset"] = 0, ["friendRes"] = new JsonArray {
            new JsonObject { ["roleId"] = 21, ["Admiral_Name"] = "Mate", ["Admiral_Avatar"] = "Avatar1", ["level"] = 9, ["Arena_Ranking"] = 40, ["location"] = "Harbor" },
            new JsonObject { ["roleId"] = 33, ["Admiral_Name"] = "Stranger", ["Admiral_Avatar"] = "Avatar2", ["level"] = 5, ["Arena_Ranking"] = 90, ["location"] = "Reef" } } };
        world.responses["Player_Short_Info_Req"] = new JsonObject { ["errorCode"] = 10000, ["admiralName"] = "Mate", ["roleFleetName"] = "Blue Fleet", ["admiralDegree"] = 9, ["beerCount"] = 3, ["roleRank"] = 1, ["roleFormation"] = new JsonObject { ["formationTypeId"] = 1, ["formationDegree"] = 1 } };
        world.responses["DRINK_BEER_INITIAL_REQ"] = new JsonObject { ["giveBeerAvailable"] = 1 };
        return world;
    }

    /// <summary>
    /// Waits out the port's popups the same way OpenChat does. It then opens the shejiao group and
    /// its Btn_haoyou, checking the tap's answer, and waits until Mate's row is listed.
    /// </summary>
    static void OpenFriends(GameHarness game)
    {
        game.EnterPort();
        game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIKudo>() != null, 300);
        game.RunUntil(() => false, 30);
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/shejiao/ButtonInvisible");
        Assert.Equal("tapped GUIMainTank/TankRightBottom/BG/shejiao/group/Btn_haoyou", game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/shejiao/group/Btn_haoyou"));
        Assert.True(game.RunUntil(() => game.Player.Execute("show GUIFriend").Contains(FriendRow + "/Name [SpriteText] text=\"Mate\""), 120));
    }

    [Fact]
    public void TheFriendListAddsByNameAndDeletesAfterTheQuestion()
    {
        using (GameHarness game = NewGame(FriendWorld()))
        {
            OpenFriends(game);
            string friends = game.Player.Execute("show GUIFriend");
            Assert.Contains("m_title [SpriteText] text=\"Friends\"", friends);
            // The attribute panel stays out of the listing until a row is selected.
            Assert.DoesNotContain("m_friendAttrParent", friends);
            game.Player.Execute("tap GUIFriend/" + FriendRow + "/BgBtn");
            friends = game.Player.Execute("show GUIFriend");
            Assert.Contains("m_friendAttrParent/m_playerName [SpriteText] text=\"Mate\"", friends);
            // The simple info joins level, arena rank and location with line breaks: level 9,
            // Arena_Ranking 40 and location Harbor give "Lv.9\nArena rank: 40\nHarbor".
            Assert.Contains("m_friendAttrParent/m_playerSimpleInfo [SpriteText] text=\"Lv.9\\nArena rank: 40\\nHarbor\"", friends);

            // The player's own name is refused; another name is asked for and the list fetched again.
            game.Player.Execute("tap GUIFriend/m_addFriendBtn");
            // "Admiral" is the player's own name in the example world, so no add request may go
            // out.
            game.Player.Execute("type GUIFriend/m_addFriendDlg/m_addFriendName Admiral");
            game.Player.Execute("tap GUIFriend/m_addFriendDlg/m_confirmBtn");
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_Add_Friend_Req));
            game.Player.Execute("type GUIFriend/m_addFriendDlg/m_addFriendName Bosun");
            game.Player.Execute("tap GUIFriend/m_addFriendDlg/m_confirmBtn");
            // A second C2GS_Friend_List_Req shows that the list was fetched again after the add.
            Assert.True(game.RunUntil(() => game.Server.Received.Count(r => r == "GS C2GS_Friend_List_Req") == 2));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_Add_Friend_Req));

            // Deleting asks first; the row goes when the server confirms.
            game.Player.Execute("tap GUIFriend/" + FriendRow + "/DeleteBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Delete this friend?"), 60));
            // Before OK only the question is shown; no delete request has been sent yet.
            Assert.False(game.Got("GS", PacketOpcode.C2GS_Delete_Friend_Req));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // The row goes only after the server's answer, and the friend data list is emptied
            // with it.
            Assert.True(game.RunUntil(() => Items(game.Player.Execute("show GUIFriend"), "m_friendsList ") == "items=0"));
            Assert.Empty(Globals.Instance.MGameDataManager.GetFriendDataList());
        }
    }

    [Fact]
    public void TheNearbyListAddsAPlayerButNotOneAlreadyAFriend()
    {
        using (GameHarness game = NewGame(FriendWorld()))
        {
            OpenFriends(game);
            game.Player.Execute("tap GUIFriend/m_nearFriendBtn");
            // Both nearby players must be listed, Mate included.
            Assert.True(game.RunUntil(() => Items(game.Player.Execute("show GUIFriend"), "m_nearbyList ") == "items=2"));
            string nearby = game.Player.Execute("show GUIFriend");
            Assert.Contains("m_title [SpriteText] text=\"Nearby\"", nearby);
            // In the nearby view, the toggle button reads "Friends", and the friends list is no
            // longer listed.
            Assert.Contains("m_nearFriendBtn [UIButton] text=\"Friends\"", nearby);
            Assert.Contains("m_loadMoreNearbyFriend [UIButton] text=\"\" state=NORMAL hidden", nearby);
            Assert.DoesNotContain("m_friendsList", nearby);

            // The first nearby player is already a friend: no request.
            game.Player.Execute("tap GUIFriend/" + NearbyRow + "/DeleteBtn");
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_Add_Friend_Req));
        }
    }

    // A deleted friend met again in the nearby list is asked for as a new friend.
    [Fact]
    public void ADeletedFriendCanBeAddedAgainFromTheNearbyList()
    {
        using (GameHarness game = NewGame(FriendWorld()))
        {
            OpenFriends(game);
            // After Mate is deleted and the list confirms zero rows, the same Mate in the nearby
            // list must be accepted for an add request.
            game.Player.Execute("tap GUIFriend/" + FriendRow + "/DeleteBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Delete this friend?"), 60));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => Items(game.Player.Execute("show GUIFriend"), "m_friendsList ") == "items=0"));
            game.Player.Execute("tap GUIFriend/m_nearFriendBtn");
            Assert.True(game.RunUntil(() => Items(game.Player.Execute("show GUIFriend"), "m_nearbyList ") == "items=2"));
            Assert.Contains(NearbyRow + "/Name [SpriteText] text=\"Mate\"", game.Player.Execute("show GUIFriend"));
            game.Player.Execute("tap GUIFriend/" + NearbyRow + "/DeleteBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_Add_Friend_Req), 60));
        }
    }

    [Fact]
    public void AFriendsProfileShowsAndBuysHimABeer()
    {
        using (GameHarness game = NewGame(FriendWorld()))
        {
            OpenFriends(game);
            game.Player.Execute("tap GUIFriend/" + FriendRow + "/BgBtn");
            // m_shipInfoBtn of the selected friend opens GUIPlayerShort, filled from the
            // Player_Short_Info_Req answer in FriendWorld.
            game.Player.Execute("tap GUIFriend/m_friendAttrParent/m_shipInfoBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPlayerShort>() != null));
            string profile = game.Player.Execute("show GUIPlayerShort");
            Assert.Contains("PlayerName [SpriteText] text=\"Mate\"", profile);
            Assert.Contains("FleetName [SpriteText] text=\"Blue Fleet\"", profile);
            Assert.Contains("GeneralLevel [SpriteText] text=\"9 Lv\"", profile);
            // The beer count of 3 comes straight from beerCount in the short info answer.
            Assert.Contains("m_STBeerCount [SpriteText] text=\"3\"", profile);

            game.Player.Execute("tap GUIPlayerShort/BeerBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBeer>() != null));
            Assert.Contains("Beer1Btn [UIButton] text=\"\" state=NORMAL", game.Player.Execute("show GUIBeer"));
            game.Player.Execute("tap GUIBeer/Beer1Btn");
            // After giving one beer its button turns DISABLED, and DRINK_BEER_REQ must have been
            // sent.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBeer").Contains("Beer1Btn [UIButton] text=\"\" state=DISABLED")));
            Assert.True(game.Got("GS", PacketOpcode.DRINK_BEER_REQ));
        }
    }

    [Fact]
    public void NoBeerLeftToGiveDisablesTheDrinks()
    {
        World world = FriendWorld();
        // With giveBeerAvailable at 0, the drink buttons must be disabled; Beer99Btn is the one
        // the test checks.
        world.responses["DRINK_BEER_INITIAL_REQ"] = new JsonObject { ["giveBeerAvailable"] = 0 };
        using (GameHarness game = NewGame(world))
        {
            OpenFriends(game);
            game.Player.Execute("tap GUIFriend/" + FriendRow + "/BgBtn");
            game.Player.Execute("tap GUIFriend/m_friendAttrParent/m_shipInfoBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPlayerShort>() != null));
            game.Player.Execute("tap GUIPlayerShort/BeerBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBeer").Contains("Beer99Btn [UIButton] text=\"\" state=DISABLED")));
        }
    }

    /// <summary>
    /// Prefix of one mail item in the scroll list; the item's index follows it, as in "Container0".
    /// </summary>
    const string MailItem = "zhanBaoScrollList/Container";

    static World MailWorld()
    {
        World world = GameHarness.ExampleWorld();
        // Three mails: two unread (ids 1 and 3) and one read (id 2). The content answer belongs to
        // mail 3, the one with a gift.
        world.responses["MAIL_GET_LIST_REQ"] = new JsonObject { ["errorCode"] = 10000, ["mails"] = new JsonArray {
            new JsonObject { ["mailId"] = 1, ["isRead"] = false, ["mailType"] = 1, ["subject"] = "Welcome" },
            new JsonObject { ["mailId"] = 2, ["isRead"] = true, ["mailType"] = 1, ["subject"] = "Old news" },
            new JsonObject { ["mailId"] = 3, ["isRead"] = false, ["mailType"] = 2, ["subject"] = "A gift" } } };
        world.responses["MAIL_GET_CONTENT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["mailId"] = 3, ["mailType"] = 2, ["subject"] = "A gift", ["content"] = "For you", ["giftName"] = "Oil crate" };
        return world;
    }

    // The mail list is asked for by the reward page's mail button.
    static void OpenMail(GameHarness game)
    {
        game.EnterPort();
        // Btn_newPackage opens GUIActivity. Its youjian button on the reward panel then opens
        // GUIMail.
        game.Player.Execute("tap GUIMainTank/btnNewPackage");
        Assert.True(game.RunUntil(() => game.Player.Execute("show GUIActivity").Contains("panelGetReward/youjian [UIButton]"), 100));
        game.Player.Execute("tap GUIActivity/panelGetReward/youjian");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIMail>() != null));
    }

    [Fact]
    public void TheMailListPutsUnreadFirstOpensAMailAndReceivesItsGift()
    {
        using (GameHarness game = NewGame(MailWorld()))
        {
            OpenMail(game);
            string mail = game.Player.Execute("show GUIMail");
            // Unread mails come before the read one. Among the unread ones, "A gift" (id 3, type
            // 2) is listed before "Welcome" (id 1, type 1).
            Assert.Contains(MailItem + "0/CheckButton/Subject [SpriteText] text=\"A gift\"", mail);
            Assert.Contains(MailItem + "1/CheckButton/Subject [SpriteText] text=\"Welcome\"", mail);
            Assert.Contains(MailItem + "2/CheckButton/Subject [SpriteText] text=\"Old news\"", mail);

            game.Player.Execute("tap GUIMail/" + MailItem + "0/CheckButton");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMail").Contains("dialogBG/Subject [SpriteText] text=\"A gift\"")));
            mail = game.Player.Execute("show GUIMail");
            // The content appears in the content list between line breaks, and the gift name
            // appears in LiBaoLable.
            Assert.Contains("dialogBG/contentList/lableItem(Clone)/Lable [SpriteText] text=\"\\nFor you\\n\"", mail);
            Assert.Contains("dialogBG/LiBaoLable [SpriteText] text=\"Oil crate\"", mail);
            Assert.Contains("dialogBG/Button1 [UIButton] text=\"领取\"", mail);
            // Opening a mail makes the client ask for the mail list a second time.
            Assert.True(game.RunUntil(() => game.Server.Received.Count(r => r == "GS MAIL_GET_LIST_REQ") == 2));

            game.Player.Execute("tap GUIMail/dialogBG/Button1");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.MAIL_RECEIVE_GIFT_REQ)));
        }
    }

    [Fact]
    public void AMailWithoutAGiftOnlyCloses()
    {
        World world = MailWorld();
        // This content answer has no giftName. Button1 then carries a different label from the
        // gift mail's, and tapping it only closes the mail.
        world.responses["MAIL_GET_CONTENT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["mailId"] = 1, ["mailType"] = 1, ["subject"] = "Welcome", ["content"] = "Hello captain" };
        using (GameHarness game = NewGame(world))
        {
            OpenMail(game);
            game.Player.Execute("tap GUIMail/" + MailItem + "1/CheckButton");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMail").Contains("dialogBG/Button1 [UIButton] text=\"确定\"")));
            game.Player.Execute("tap GUIMail/dialogBG/Button1");
            game.RunUntil(() => false, 20);
            // The run of 20 gives a stray MAIL_RECEIVE_GIFT_REQ time to show up before its absence
            // is asserted.
            Assert.False(game.Got("GS", PacketOpcode.MAIL_RECEIVE_GIFT_REQ));
        }
    }

    /// <summary>
    /// Takes the first listing line containing path followed by "[UIScrollList]" and returns the
    /// "items=N" token from it. For example, "...m_nearbyList [UIScrollList] items=2 ..." gives
    /// "items=2". Callers end path with a space so that only the list itself matches, not its
    /// children. First throws if no line matches, and Substring throws if the line has no "items=".
    /// </summary>
    static string Items(string show, string path)
    {
        string line = show.Split('\n').First(l => l.Contains(path + "[UIScrollList]"));
        return line.Substring(line.IndexOf("items=")).Split(' ')[0];
    }
}
