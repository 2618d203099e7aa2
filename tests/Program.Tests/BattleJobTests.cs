/*
 * Each test builds its world from ArenaWorld, with the enter-battle request answered by a scripted
 * fight. It enters the port and drives the game through player commands such as tap, show, touch
 * and windows, then asserts on their text output and on the GameStatusManager and GUI singletons.
 * RunUntil polls a condition against a budget, so a true result also shows the step happened
 * within that budget. ArenaBattle is the base fight, and the tests copy it and change its type,
 * steps, lives or error code to reach the refused, copy, missile, heal and quick-fight paths.
 * Challenge is the shared route from the main screen to sending the arena challenge.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameData.BattleGameData;
using UnityEngine;
using Xunit;

/// <summary>
/// A battle the server resolves is played back in the battle state, its result shown on
/// the battle screen, and the game goes back to where the battle was started from.
/// </summary>
public class BattleJobTests
{
    // An arena fight as the server reports it: the player's fleet (attacker) against one ship of
    // player 2002, two steps, the enemy sunk, experience and money dropped.
    public static JsonObject ArenaBattle()
    {
        // The enemy's 300 life takes 200 in step 1 and 100 in step 2, ending at exactly 0, which
        // is why the tests expect it sunk and the result to read "won". The player's ship is never
        // hit and keeps its 500.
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
        // The harness answers the enter-battle request with whatever is stored under this key when
        // the request is made; the second test swaps in a new fight after the game has started and
        // gets it.
        world.responses["C2GS_ENTER_BATTLE_REQ"] = ArenaBattle();
        return world;
    }

    // The arena's challenge: the activities, the arena, its first rival and the
    // challenge button.
    static void Challenge(GameHarness game)
    {
        game.Player.Execute("tap GUIMainTank/btnActivity");
        // Line returns an empty string when the activity panel has no line for that widget, so
        // this waits until the arena entry is listed.
        Assert.True(game.RunUntil(() => GameHarness.Line(game.Player.Execute("show GUIActivity"), "panelActivity/jingjichang") != "", 100));
        game.Player.Execute("tap GUIActivity/panelActivity/jingjichang");
        // The rival's name only appears once the arena window has filled its list, so tapping the
        // avatar before this would find nothing.
        Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArena").Contains("General1/GeneralNameText [SpriteText] text=\"Rival\""), 300));
        game.Player.Execute("tap GUIArena/CustomRoot/GeneralList/Container/GeneralInfo/General1/AvatarIcon");
        game.Player.Execute("tap GUIArena/CustomRoot/StartPVPButton");
    }

    [Fact]
    public void AnArenaBattleIsPlayedToItsEndShowsItsResultAndReturnsToThePort()
    {
        using (GameHarness game = new GameHarness(ArenaWorld(), tutorialDone: true))
        {
            game.EnterPort();
            Challenge(game);
            GameStatus_Battle battle = Singleton<GameStatusManager>.Instance.MBattleStatus;
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_BATTLE));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_ENTER_BATTLE_REQ));
            // Two battleStep entries in ArenaBattle, and one ship in each fleet gives the 2 ships.
            Assert.Equal(2, battle.MBattleResult.BattleSteps.Count);
            Assert.Equal(2, battle.MBattleResult.TotalBattleShipNum);

            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() != null));
            string playing = game.Player.Execute("show GUIBattle");
            Assert.Contains("QuickFightBtn [UIButton]", playing);
            // While steps are still playing only the quick fight is offered; the leave button
            // appears only at the end.
            Assert.DoesNotContain("LeaveBtn", playing);

            // The larger budget covers playing both steps at normal speed.
            Assert.True(game.RunUntil(() => battle.GetLogicState() == BattleStatus.EBattleState.END, 1200));
            Assert.Equal(2, battle.PlayedStepCount);
            string ended = game.Player.Execute("show GUIBattle");
            Assert.Contains("ResultText [SpriteText] text=\"won\"", ended);
            Assert.Contains("LeaveBtn [UIButton]", ended);

            game.Player.Execute("tap GUIBattle/LeaveBtn");
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_PORT));
            // The drop window opens only after the battle window has closed on the return to port.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() == null
                && Globals.Instance.MGUIManager.GetGUIWindow<GUISingleDrop>() != null));
            Assert.Contains("GUIMainTank", game.Player.Execute("windows"));
            string drops = game.Player.Execute("show GUISingleDrop");
            // 30 and 120 are the npcFall basicExp and basicMoney of ArenaBattle.
            Assert.Contains("30", drops);
            Assert.Contains("120", drops);
        }
    }

    [Fact]
    public void ARefusedBattleStaysAndAQuickFightFromACopyEndsAtOnceAndReturnsToTheCopy()
    {
        World world = ArenaWorld();
        // With this error code the client must stay in port and keep no battle result.
        world.responses["C2GS_ENTER_BATTLE_REQ"] = new JsonObject { ["errorCode"] = 10037 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Challenge(game);
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_ENTER_BATTLE_REQ)));
            // The condition never holds, so this just runs out its budget of 30 to give any late
            // state change a chance to show; the result is ignored on purpose.
            game.RunUntil(() => false, 30);
            Assert.Equal(GameState.GAME_STATE_PORT, Singleton<GameStatusManager>.Instance.MGameState);
            Assert.Null(Singleton<GameStatusManager>.Instance.MBattleStatus.MBattleResult);

            // A battle of a copy, met by sailing into its enemy fleet: the quick fight passes over
            // the steps.
            JsonObject copyBattle = ArenaBattle();
            copyBattle["battleType"] = (int)BattleType.COPY_BATTLE;
            // Without npcFall there is nothing to drop, which the last assertion checks with no
            // GUISingleDrop window.
            copyBattle.Remove("npcFall");
            world.responses["C2GS_ENTER_BATTLE_REQ"] = copyBattle;
            game.EnterFirstCopy();
            game.Player.Execute("touch Monster1");
            GameStatus_Battle battle = Singleton<GameStatusManager>.Instance.MBattleStatus;
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() != null, 900));
            // The battle remembers the copy it was started from, so leaving returns there instead
            // of to port.
            Assert.Equal(GameState.GAME_STATE_COPY, battle.MReturnState);
            // There is no leaving before the end.
            Assert.StartsWith("no widget", game.Player.Execute("tap GUIBattle/LeaveBtn"));
            Assert.Equal(GameState.GAME_STATE_BATTLE, Singleton<GameStatusManager>.Instance.MGameState);

            game.Player.Execute("tap GUIBattle/QuickFightBtn");
            // A budget of only 5 shows the quick fight jumps straight to the end instead of
            // playing the steps out.
            Assert.True(game.RunUntil(() => battle.GetLogicState() == BattleStatus.EBattleState.END, 5));
            Assert.Contains("ResultText [SpriteText] text=\"won\"", game.Player.Execute("show GUIBattle"));
            game.Player.Execute("tap GUIBattle/LeaveBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() == null));
            Assert.Equal(GameState.GAME_STATE_COPY, Singleton<GameStatusManager>.Instance.MGameState);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUISingleDrop>());
        }
    }
    // The texts shown over the battle's ships (under EZ3DItemParent).
    static List<string> BattleTexts()
    {
        List<string> texts = new List<string>();
        // Only labels named "BattleText" count, which keeps other 3D items under the parent out of
        // the list.
        foreach (EZ3DSimipleText label in Globals.Instance.M3DItemManager.EZ3DItemParent.GetComponentsInChildren<EZ3DSimipleText>())
            if (label.gameObject.name == "BattleText") texts.Add(label.BtnText);
        return texts;
    }

    /// <summary>
    /// Builds one attacking ship's entry with a single target; unlike the entries in ArenaBattle it
    /// carries no Current_Life.
    /// </summary>
    static JsonObject StepShip(int shipID, int attackState, int skillID, int targetID, int damage)
    {
        return new JsonObject { ["ShipID"] = shipID, ["attackState"] = attackState, ["skillID"] = skillID,
            ["attackedTarget"] = new JsonArray { new JsonObject { ["ShipID"] = targetID, ["damage"] = damage } } };
    }

    [Fact]
    public void TheStepsMissilesHitTheShipsForTheStepsDamageAndTheShipAtZeroLifeSinks()
    {
        // The player's ship fires the tank's normal attack, a missile flying at 300 a second.
        JsonObject fight = ArenaBattle();
        // Sets skillID on the first, and only, attacking ship of each step, so both hits fly as
        // missiles.
        foreach (JsonNode step in fight["battleStep"].AsArray())
            step["battleShip"][0]["skillID"] = SkillNormaAttackLogicID.TankNormalAttackLogicID;
        World world = ArenaWorld();
        world.responses["C2GS_ENTER_BATTLE_REQ"] = fight;
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Challenge(game);
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_BATTLE));
            GameStatus_Battle battle = Singleton<GameStatusManager>.Instance.MBattleStatus;
            WarshipL own = battle.GetWarship(1), enemy = battle.GetWarship(2);
            Assert.Equal("Vigilant", enemy.U3DGameObject.name);
            // PlacePosition takes the fleet's isAttacker flag and the ship's Position, so the
            // defender at slot 0 is placed with false, 0 and the attacker with true, 0.
            Assert.Equal(BattleStatus.PlacePosition(false, 0), enemy.U3DGameObject.transform.position);
            Assert.Equal(BattleStatus.PlacePosition(true, 0), own.U3DGameObject.transform.position);
            Assert.Equal(300, enemy.Life);

            Assert.True(game.RunUntil(() => battle.MissileCount == 1, 60));
            // While the missile is in flight the damage is not yet applied; it lands only on
            // impact, taking 300 down by 200 to 100.
            Assert.Equal(300, enemy.Life);
            Assert.True(game.RunUntil(() => enemy.Life == 100, 60));
            Assert.Contains("-200", BattleTexts());
            // The impact also shows a "-200" text and one particle effect, and the text is removed
            // again later.
            Assert.Equal(1, Globals.Instance.MEffectManager.ParticleCount);
            Assert.True(game.RunUntil(() => !BattleTexts().Contains("-200"), 60));

            Assert.True(game.RunUntil(() => battle.GetLogicState() == BattleStatus.EBattleState.END, 300));
            Assert.Equal(0, enemy.Life);
            // The sunk ship loses its 3D object and is removed from the battle, while the player's
            // ship stays the same instance with its full 500.
            Assert.Null(enemy.U3DGameObject);
            Assert.Null(battle.GetWarship(2));
            Assert.Same(own, battle.GetWarship(1));
            Assert.Equal(500, own.Life);
            Assert.Equal(0, battle.MissileCount);

            game.Player.Execute("tap GUIBattle/LeaveBtn");
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_PORT));
            // Leaving the battle destroys the remaining ship's object, and the floating texts are
            // cleared within 2.
            Assert.Null(own.U3DGameObject);
            Assert.True(game.RunUntil(() => BattleTexts().Count == 0, 2));
        }
    }

    [Fact]
    public void AHealAddsLifeUpToTheMaximumAHitWithoutAFlyingEffectLandsAtOnceAndAQuickFightLandsTheRest()
    {
        JsonObject fight = ArenaBattle();
        // Starting at 450 instead of the maximum 500 lets the heal overflow: step 1 brings it to
        // 450 - 100 = 350, and step 2's heal of 200 would give 550 but is capped at MaxLife 500.
        fight["fleet"][0]["ship"][0]["Initial_Current_Life"] = 450;
        fight["battleStep"] = new JsonArray
        {
            new JsonObject { ["StepID"] = 1, ["battleShip"] = new JsonArray { StepShip(2, 0, 0, 1, 100) } },
            // A treating skill's damage counts as a heal whatever its sign.
            new JsonObject { ["StepID"] = 2, ["battleShip"] = new JsonArray { StepShip(1, (int)AttackState.TREAT_SKILL_ATTACKED, 0, 1, 200) } },
            new JsonObject { ["StepID"] = 3, ["battleShip"] = new JsonArray { StepShip(1, 0, SkillNormaAttackLogicID.TankNormalAttackLogicID, 2, 300) } },
        };
        World world = ArenaWorld();
        world.responses["C2GS_ENTER_BATTLE_REQ"] = fight;
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Challenge(game);
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_BATTLE));
            GameStatus_Battle battle = Singleton<GameStatusManager>.Instance.MBattleStatus;
            WarshipL own = battle.GetWarship(1), enemy = battle.GetWarship(2);
            Assert.True(game.RunUntil(() => battle.PlayedStepCount == 1, 60));
            Assert.Equal(350, own.Life);
            Assert.Equal(0, battle.MissileCount);
            Assert.Contains("-100", BattleTexts());

            Assert.True(game.RunUntil(() => battle.PlayedStepCount == 2, 60));
            Assert.Equal(500, own.Life);
            // The text shows the full +200 even though only 150 life was added before the cap.
            Assert.Contains("+200", BattleTexts());

            Assert.True(game.RunUntil(() => battle.MissileCount == 1, 60));
            game.Player.Execute("tap GUIBattle/QuickFightBtn");
            // These are checked right after the tap with no RunUntil, so the quick fight lands the
            // flying missile's 300 damage at once, sinking the enemy from 300 to 0 and removing
            // it.
            Assert.Equal(0, battle.MissileCount);
            Assert.Equal(0, enemy.Life);
            Assert.Null(battle.GetWarship(2));
            Assert.True(game.RunUntil(() => battle.GetLogicState() == BattleStatus.EBattleState.END, 5));
        }
    }
}
