using System.Linq;
using System.Text.Json.Nodes;
using GameData.BattleGameData;
using UnityEngine;
using Xunit;

/// <summary>
/// The copy's enemy fleets: the copy state places each fleet of the copy monster table
/// (its battle trigger and a detection trigger under it); the player touches the sea toward a
/// fleet, its scout sees the ship and the fleet chases it until they meet.
/// </summary>
public class CopyTriggerJobTests
{
    static CopyStatus Copy { get { return Singleton<GameStatusManager>.Instance.MCopyStatus; } }

    static GameState State { get { return Singleton<GameStatusManager>.Instance.MGameState; } }

    static int BattleRequests(GameHarness game)
    {
        return game.Server.Received.Count(r => r == "GS " + PacketOpcode.C2GS_ENTER_BATTLE_REQ);
    }

    // The copy's battle as the server reports it: the player's fleet against NPC fleet 1, won.
    static World CopyBattleWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Remove("C2GS_PACKAGE_LOGIN_CHECK_REQ");
        JsonObject battle = BattleJobTests.ArenaBattle();
        battle["battleType"] = (int)BattleType.COPY_BATTLE;
        battle["fleet"][1]["FleetID"] = 1;
        battle["fleet"][1]["NPCFleet"] = true;
        world.responses["C2GS_ENTER_BATTLE_REQ"] = battle;
        return world;
    }

    [Fact]
    public void ThePlayersShipMeetsAChasingEnemyFleetFightsItAndTheBeatenFleetAndTakenChestStayGone()
    {
        using (GameHarness game = new GameHarness(CopyBattleWorld(), tutorialDone: true))
        {
            CopyJobTests.EnterFirstCopy(game);
            Assert.Equal(new[] { 1 }, Copy.GetHoldMonsterList());
            Assert.StartsWith("touched", game.Player.Execute("touch Chest41"));
            Assert.True(game.RunUntil(() => Copy.GetChestObject(41) == null, 600));

            GameObject monster = Copy.GetMonsterObject(1);
            Vector3 place = monster.transform.position;
            Assert.StartsWith("touched", game.Player.Execute("touch Monster1"));
            Assert.True(game.RunUntil(() => State == GameState.GAME_STATE_BATTLE, 900));
            // Its scout saw the ship: the fleet sailed to meet it.
            Assert.True(Vector3.Distance(monster.transform.position, place) > 10f);
            Assert.Equal(1, BattleRequests(game));
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() != null));
            game.Player.Execute("tap GUIBattle/QuickFightBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBattle").Contains("LeaveBtn [UIButton]")));
            Assert.Contains("ResultText [SpriteText] text=\"won\"", game.Player.Execute("show GUIBattle"));

            game.Player.Execute("tap GUIBattle/LeaveBtn");
            Assert.True(game.RunUntil(() => State == GameState.GAME_STATE_COPY
                && game.Player.Execute("show GUISingleDrop").Contains("120")));
            Assert.Empty(Copy.GetHoldMonsterList());
            Assert.Null(Copy.GetMonsterObject(1));
            Assert.Equal(new[] { 42 }, Copy.GetHoldChestList());
        }
    }

    [Fact]
    public void TheShipsLivesAtACopyBattlesEndAreTheirsBackInTheCopy()
    {
        World world = CopyBattleWorld();
        world.responses["C2GS_ENTER_BATTLE_REQ"]["warShipCurrentLife"] = new JsonArray { new JsonObject { ["roleWarShipId"] = 502, ["roleCurrentLife"] = 280 } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            CopyJobTests.EnterFirstCopy(game);
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMainTank").Contains("ProgressBarSurfaceShip(Clone) [UIProgressBar] value=1")));
            Assert.StartsWith("touched", game.Player.Execute("touch Monster1"));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBattle").Contains("QuickFightBtn"), 900));
            game.Player.Execute("tap GUIBattle/QuickFightBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBattle").Contains("LeaveBtn [UIButton]")));
            game.Player.Execute("tap GUIBattle/LeaveBtn");
            // The ship of 700 ended the battle at 280: the copy's health bar shows 0.4.
            Assert.True(game.RunUntil(() => State == GameState.GAME_STATE_COPY
                && game.Player.Execute("show GUIMainTank").Contains("ProgressBarSurfaceShip(Clone) [UIProgressBar] value=0.4")));
            Assert.Equal(280, Globals.Instance.MGameDataManager.MActorData.GetWarshipData(502).PropertyData.Life);
        }
    }

    // How far the player's ship is from the enemy fleet (their zones meet under 50 and, the
    // fleet turned, part beyond 67).
    static float FleetDistance()
    {
        return Vector3.Distance(Copy.Actor.transform.position, Copy.GetMonsterObject(1).transform.position);
    }

    [Fact]
    public void TheCopyAsksForOneBattleAtATimeAFleetMetAgainAfterARefusalAsksForNoOther()
    {
        World world = CopyBattleWorld();
        world.responses["C2GS_ENTER_BATTLE_REQ"] = new JsonObject { ["errorCode"] = 10037 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            CopyJobTests.EnterFirstCopy(game);
            game.Player.Execute("touch Monster1");
            Assert.True(game.RunUntil(() => BattleRequests(game) == 1, 900));
            // Refused (nothing in the game clears the request then): the ship sails on through
            // the fleet, and is sent back into it.
            Assert.True(game.RunUntil(() => FleetDistance() > 70f, 300));
            game.Player.Execute("touch Monster1");
            Assert.True(game.RunUntil(() => FleetDistance() < 50f, 300));
            game.RunUntil(() => false, 20);
            Assert.Equal(1, BattleRequests(game));
            Assert.Equal(GameState.GAME_STATE_COPY, State);
        }
    }
}
