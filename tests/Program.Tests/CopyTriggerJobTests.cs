using System.Linq;
using System.Text.Json.Nodes;
using GameData.BattleGameData;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 37, the copy's enemy fleets: the copy state places each fleet of the copy monster table
/// (its battle trigger and a detection trigger under it); the tests send OnTriggerEnter with the
/// player's ship's collider, as the physics engine does when they meet.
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
    public void Job37_ThePlayersShipMeetsAnEnemyFleetFightsItAndTheBeatenFleetLeavesTheCopy()
    {
        using (GameHarness game = new GameHarness(CopyBattleWorld(), tutorialDone: true))
        {
            CopyJobTests.EnterFirstCopy(game);
            Assert.Equal(new[] { 1 }, Copy.GetHoldMonsterList());
            GameObject monster = Copy.GetMonsterObject(1);
            Assert.Equal(1, monster.GetComponent<MonsterProperty>().FleetID);

            monster.SendMessage("OnTriggerEnter", Copy.Actor.GetComponent<Collider>());
            Assert.True(game.RunUntil(() => State == GameState.GAME_STATE_BATTLE));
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
        }
    }

    [Fact]
    public void Job37_OnlyThePlayersShipStartsTheBattleAndOnlyOneRequestGoesOutAtATime()
    {
        using (GameHarness game = new GameHarness(CopyBattleWorld(), tutorialDone: true))
        {
            CopyJobTests.EnterFirstCopy(game);
            GameObject monster = Copy.GetMonsterObject(1);
            Collider other = new GameObject("Monster").AddComponent<BoxCollider>();
            monster.SendMessage("OnTriggerEnter", other);
            game.RunUntil(() => false, 20);
            Assert.Equal(0, BattleRequests(game));
            Assert.False(Copy.isRequestEnterBattle);

            // Met twice before the answer: the second meeting asks for nothing.
            monster.SendMessage("OnTriggerEnter", Copy.Actor.GetComponent<Collider>());
            game.Player.RunFrames(1);
            monster.SendMessage("OnTriggerEnter", Copy.Actor.GetComponent<Collider>());
            Assert.True(game.RunUntil(() => State == GameState.GAME_STATE_BATTLE));
            game.RunUntil(() => false, 20);
            Assert.Equal(1, BattleRequests(game));
        }
    }

    [Fact]
    public void Job37_AnEnemyFleetChasesWhatItsScoutDetectsUntilItIsCloseAndTheCopyIsSetUpAgainFromItsData()
    {
        using (GameHarness game = new GameHarness(CopyBattleWorld(), tutorialDone: true))
        {
            CopyJobTests.EnterFirstCopy(game);
            GameObject monster = Copy.GetMonsterObject(1);
            Assert.True(monster.GetComponent<BoxCollider>().isTrigger);
            GameObject detection = monster.transform.Find("Detection").gameObject;
            SphereCollider zone = detection.GetComponent<SphereCollider>();
            Assert.Equal(200f, zone.radius);
            Assert.True(zone.isTrigger);

            Copy.Actor.transform.position = new Vector3(150, 0, 0);
            detection.SendMessage("OnTriggerEnter", Copy.Actor.GetComponent<Collider>());
            Assert.True(game.RunUntil(() => monster.transform.position.x >= 120f, 600));
            float stop = monster.transform.position.x;
            game.RunUntil(() => false, 20);
            Assert.InRange(stop, 120f, 125f);
            Assert.Equal(stop, monster.transform.position.x);
            Assert.Equal(0, BattleRequests(game));

            // A chest taken stays taken when the state is set up again (as after a battle).
            Copy.GetChestObject(41).SendMessage("OnTriggerEnter", Copy.Actor.GetComponent<Collider>());
            Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_COPY);
            Assert.Equal(new[] { 42 }, Copy.GetHoldChestList());
            Assert.Equal(new[] { 1 }, Copy.GetHoldMonsterList());
            Assert.NotSame(monster, Copy.GetMonsterObject(1));
        }
    }
}
