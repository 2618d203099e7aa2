using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 43: a battle the server resolves is played back in the battle state, its result shown on
/// the battle screen, and the game goes back to where the battle was started from.
/// </summary>
public class BattleJobTests
{
    // An arena fight as the server reports it: the player's fleet (attacker) against one ship of
    // player 2002, two steps, the enemy sunk, experience and money dropped.
    public static JsonObject ArenaBattle()
    {
        return new JsonObject
        {
            ["errorCode"] = 10000,
            ["battleType"] = (int)BattleType.ARENA_BATTLE,
            ["outcomeResult"] = 0,
            ["fleet"] = new JsonArray
            {
                new JsonObject { ["FleetID"] = 1001, ["isAttacker"] = true, ["NPCFleet"] = false, ["ship"] = new JsonArray
                {
                    new JsonObject { ["ShipID"] = 1, ["LogicShipID"] = 11, ["WarShip_TypeId"] = 1230000001, ["shipName"] = "Dauntless", ["Initial_Current_Life"] = 500, ["MaxLife"] = 500, ["Position"] = 0 },
                } },
                new JsonObject { ["FleetID"] = 2002, ["isAttacker"] = false, ["NPCFleet"] = false, ["ship"] = new JsonArray
                {
                    new JsonObject { ["ShipID"] = 2, ["LogicShipID"] = 21, ["WarShip_TypeId"] = 1230000001, ["shipName"] = "Vigilant", ["Initial_Current_Life"] = 300, ["MaxLife"] = 300, ["Position"] = 0 },
                } },
            },
            ["battleStep"] = new JsonArray
            {
                new JsonObject { ["StepID"] = 1, ["battleShip"] = new JsonArray
                {
                    new JsonObject { ["ShipID"] = 1, ["Current_Life"] = 500, ["attackState"] = 0, ["attackedTarget"] = new JsonArray { new JsonObject { ["ShipID"] = 2, ["damage"] = 200 } } },
                } },
                new JsonObject { ["StepID"] = 2, ["battleShip"] = new JsonArray
                {
                    new JsonObject { ["ShipID"] = 1, ["Current_Life"] = 500, ["attackState"] = 0, ["attackedTarget"] = new JsonArray { new JsonObject { ["ShipID"] = 2, ["damage"] = 100 } } },
                } },
            },
            ["npcFall"] = new JsonObject { ["basicExp"] = 30, ["basicMoney"] = 120 },
            ["warShipCurrentLife"] = new JsonArray { new JsonObject { ["roleWarShipId"] = 1, ["roleCurrentLife"] = 500 } },
        };
    }

    static World ArenaWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Clear();
        world.responses["C2GS_ENTER_BATTLE_REQ"] = ArenaBattle();
        return world;
    }

    // The arena's challenge: the fight cut-scene renders, then the battle request goes out.
    static void Challenge(int enemyID)
    {
        int actorID = Globals.Instance.MGameDataManager.MActorData.PlayerID;
        Singleton<GameStatusManager>.Instance.MBattleStatus.GetFightCutscene().StartRender(() =>
        {
            NetSender.Instance.RequestEnterBattle(actorID, enemyID, sg.C2GS_Battle_Req.BattleType.PVP, sg.C2GS_Battle_Req.SneakAttack.NONE);
        });
    }

    [Fact]
    public void Job43_AnArenaBattleIsPlayedToItsEndShowsItsResultAndReturnsToThePort()
    {
        using (GameHarness game = new GameHarness(ArenaWorld(), tutorialDone: true))
        {
            game.EnterPort();
            Challenge(2002);
            GameStatus_Battle battle = Singleton<GameStatusManager>.Instance.MBattleStatus;
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_BATTLE));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_ENTER_BATTLE_REQ));
            Assert.Equal(2, battle.MBattleResult.BattleSteps.Count);
            Assert.Equal(2, battle.MBattleResult.TotalBattleShipNum);

            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() != null));
            string playing = game.Player.Execute("show GUIBattle");
            Assert.Contains("QuickFightBtn [UIButton]", playing);
            Assert.DoesNotContain("LeaveBtn", playing);

            Assert.True(game.RunUntil(() => battle.GetLogicState() == BattleStatus.EBattleState.END, 1200));
            Assert.Equal(2, battle.PlayedStepCount);
            string ended = game.Player.Execute("show GUIBattle");
            Assert.Contains("ResultText [SpriteText] text=\"won\"", ended);
            Assert.Contains("LeaveBtn [UIButton]", ended);

            game.Player.Execute("tap GUIBattle/LeaveBtn");
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_PORT));
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() == null
                && Globals.Instance.MGUIManager.GetGUIWindow<GUISingleDrop>() != null));
            Assert.Contains("GUIMainTank", game.Player.Execute("windows"));
            string drops = game.Player.Execute("show GUISingleDrop");
            Assert.Contains("30", drops);
            Assert.Contains("120", drops);
        }
    }

    [Fact]
    public void Job43_ARefusedBattleStaysAndAQuickFightFromACopyEndsAtOnceAndReturnsToTheCopy()
    {
        World world = ArenaWorld();
        world.responses["C2GS_ENTER_BATTLE_REQ"] = new JsonObject { ["errorCode"] = 10037 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Challenge(2002);
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_ENTER_BATTLE_REQ)));
            game.RunUntil(() => false, 30);
            Assert.Equal(GameState.GAME_STATE_PORT, Singleton<GameStatusManager>.Instance.MGameState);
            Assert.Null(Singleton<GameStatusManager>.Instance.MBattleStatus.MBattleResult);

            // A task battle fought from a copy: the quick fight passes over the steps.
            JsonObject taskBattle = ArenaBattle();
            taskBattle["battleType"] = (int)BattleType.TASK_BATTLE;
            taskBattle.Remove("npcFall");
            world.responses["C2GS_ENTER_BATTLE_REQ"] = taskBattle;
            Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_COPY);
            Challenge(2002);
            GameStatus_Battle battle = Singleton<GameStatusManager>.Instance.MBattleStatus;
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() != null));
            Assert.Equal(GameState.GAME_STATE_COPY, battle.MReturnState);
            // Leaving is not possible before the end.
            battle.LeaveBattle();
            Assert.Equal(GameState.GAME_STATE_BATTLE, Singleton<GameStatusManager>.Instance.MGameState);

            game.Player.Execute("tap GUIBattle/QuickFightBtn");
            Assert.True(game.RunUntil(() => battle.GetLogicState() == BattleStatus.EBattleState.END, 5));
            Assert.Contains("ResultText [SpriteText] text=\"won\"", game.Player.Execute("show GUIBattle"));
            game.Player.Execute("tap GUIBattle/LeaveBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() == null));
            Assert.Equal(GameState.GAME_STATE_COPY, Singleton<GameStatusManager>.Instance.MGameState);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUISingleDrop>());
        }
    }
}
