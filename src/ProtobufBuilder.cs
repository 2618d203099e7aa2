/*
 * Converts a server battle-result message (GS2C_Battle_Res) into a client
 * GameData.BattleGameData.BattleResult in one static pass. It copies buff IDs, then fleets and
 * their ships, then each battle step with its acting ships and their targets, then NPC drops,
 * end-of-battle ship lives and outcome fields. While it walks the steps, it builds a log text from
 * localized table formats and writes it once with Debug.Log. The drop data is not a new object: it
 * is ItemDataManager's shared BattleDropData, cleared and refilled on each call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using sg;

using GameData;

public class ProtobufBuilder
{
    /// <summary>
    /// Res
    /// </summary>        
    public static GameData.BattleGameData.BattleResult BattleResProtocolToClient(GS2C_Battle_Res protocolBattleResult)
    {
        GameData.BattleGameData.BattleResult battleResult = new GameData.BattleGameData.BattleResult();
        //战斗类型
        battleResult.BattleType = protocolBattleResult.battleType;

        //偷袭类型
        battleResult.SneakAttackType = protocolBattleResult.sneakAttack;
        //增益BUFF
        battleResult.AttackerBuffDataList.Clear();

        // Each attacker buff ID becomes a BuffData whose other fields are loaded from config by
        // that ID, and it is stored under the same ID as key.
        foreach (var attackerBufferID in protocolBattleResult.attackerBufferId)
        {
            BuffData attackerBuff = new BuffData();
            attackerBuff.ID = attackerBufferID;
            attackerBuff.FillDataFromConfig();
            battleResult.AttackerBuffDataList.Add(attackerBufferID,attackerBuff);
        }
        //减益BUFF
        battleResult.AttackedBuffDataList.Clear();

        // Same as the attacker buffs, but this loop reads attackedBufferId into
        // AttackedBuffDataList.
        foreach (var attackerBufferID in protocolBattleResult.attackedBufferId)
        {
            BuffData attackerBuff = new BuffData();
            attackerBuff.ID = attackerBufferID;
            attackerBuff.FillDataFromConfig();
            battleResult.AttackedBuffDataList.Add(attackerBufferID, attackerBuff);
        }

        //参战队伍
        List<GameData.BattleGameData.Fleet> fleetList = new List<GameData.BattleGameData.Fleet>();
        List<sg.Fleet> originalFleetList = protocolBattleResult.fleet;
        // Fleets and their ships keep the order they have in the message.
        for (int index = 0; index < originalFleetList.Count; ++index)
        {
            GameData.BattleGameData.Fleet serverFleet = new GameData.BattleGameData.Fleet();
            sg.Fleet originalFleet = originalFleetList[index];
            serverFleet.FleetID = originalFleet.FleetID;
            serverFleet.NPCFleet = originalFleet.NPCFleet;
            serverFleet.IsAttacker = originalFleet.isAttacker;

            //参战船只
            List<GameData.BattleGameData.Ship> shipList = new List<GameData.BattleGameData.Ship>();
            List<sg.Ship> originalShipList = originalFleet.ship;
            for (int shipIndex = 0; shipIndex < originalShipList.Count; ++shipIndex)
            {
                GameData.BattleGameData.Ship serverShip = new GameData.BattleGameData.Ship();
                serverShip.ShipID = originalShipList[shipIndex].ShipID;
                serverShip.LogicShipID = originalShipList[shipIndex].LogicShipID;
                serverShip.TypeID = originalShipList[shipIndex].WarShip_TypeId;
                serverShip.ShipName = originalShipList[shipIndex].shipName;
                serverShip.GeneralLogicID = originalShipList[shipIndex].General_ID;
                serverShip.GeneralAvatar = originalShipList[shipIndex].Admiral_Avatar;
                serverShip.InitialCurrentLife = originalShipList[shipIndex].Initial_Current_Life;
                serverShip.MaxLife = originalShipList[shipIndex].MaxLife;
                serverShip.Position = originalShipList[shipIndex].Position;
                serverShip.IsNpc = originalShipList[shipIndex].isNpc;

                // Counts ships across every fleet, for example fleets of 3 and 5 ships add 8. The
                // count adds onto the starting value of the new result.
                ++battleResult.TotalBattleShipNum;

                shipList.Add(serverShip);
            }
            serverFleet.Ships = shipList;

            fleetList.Add(serverFleet);
        }
        battleResult.Fleets = fleetList;

        //战斗步骤
        List<sg.BattleStep> originalBattleStepList = protocolBattleResult.battleStep;
        List<GameData.BattleGameData.BattleStep> serverBattleStepList = new List<GameData.BattleGameData.BattleStep>();
        // The log starts with the table text for word 30000005 followed by the number of steps.
        String outputBattleStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000005); ;
        StringBuilder sb = new StringBuilder(outputBattleStr + originalBattleStepList.Count);
        for (int index = 0; index < originalBattleStepList.Count; ++index)
        {
            GameData.BattleGameData.BattleStep battleStep = new GameData.BattleGameData.BattleStep();
            battleStep.StepID = originalBattleStepList[index].StepID;

            List<sg.BattleStep.BattleShip> battleShipList = originalBattleStepList[index].battleShip;
            List<GameData.BattleGameData.BattleShip> serverBattleShipList = new List<GameData.BattleGameData.BattleShip>();

            // AppendFormat fills this table format's placeholders with the step's list index and
            // its StepID.
            outputBattleStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000006);
            sb.AppendFormat(outputBattleStr, index, battleStep.StepID);

            for (int sIndex = 0; sIndex < battleShipList.Count; ++sIndex)
            {
                sg.BattleStep.BattleShip originalBattleShip = battleShipList[sIndex];

                GameData.BattleGameData.BattleShip serverBattleShip = new GameData.BattleGameData.BattleShip();
                serverBattleShip.ShipID = originalBattleShip.ShipID;
                serverBattleShip.CurrentLife = originalBattleShip.Current_Life;
                serverBattleShip.CurrentPower = originalBattleShip.Current_Power;
                serverBattleShip.CurrentPosition = originalBattleShip.Current_Position;

                // Enum.ToObject turns the raw integer into the enum without checking it, so a
                // value with no matching member still converts and does not throw.
                serverBattleShip.MoveState = (GameData.BattleGameData.MoveState)Enum.ToObject(typeof(GameData.BattleGameData.MoveState), originalBattleShip.moveState);
                serverBattleShip.AttackState = (GameData.BattleGameData.AttackState)Enum.ToObject(typeof(GameData.BattleGameData.AttackState), originalBattleShip.attackState);
                serverBattleShip.SkillLogicID = originalBattleShip.skillID;

                outputBattleStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000007);
                // Adds one log line per acting ship with its ID, attack state, skill ID and
                // current life.
                sb.AppendFormat(outputBattleStr,serverBattleShip.ShipID,serverBattleShip.AttackState,serverBattleShip.SkillLogicID, serverBattleShip.CurrentLife);

                //攻击目标
                List<sg.BattleStep.AttackedTarget> originalAttackedTargetList = originalBattleShip.attackedTarget;
                List<GameData.BattleGameData.AttackedTarget> serverAttackedTargetList = new List<GameData.BattleGameData.AttackedTarget>();
                for (int aIndex = 0; aIndex < originalAttackedTargetList.Count; ++aIndex)
                {
                    GameData.BattleGameData.AttackedTarget serverAttackedTarget = new GameData.BattleGameData.AttackedTarget();
                    serverAttackedTarget.ShipID = originalAttackedTargetList[aIndex].ShipID;
                    serverAttackedTarget.AttackedState = (GameData.BattleGameData.AttackedState)Enum.ToObject(typeof(GameData.BattleGameData.AttackedState), originalAttackedTargetList[aIndex].attackedState);

                    //特殊处理：
                    //减伤技能或者治疗技能的受击者，变动的血量统一取负值
                    if (serverBattleShip.AttackState == GameData.BattleGameData.AttackState.REDUCE_DAMAGE_SKILL_ATTACKED || serverBattleShip.AttackState == GameData.BattleGameData.AttackState.TREAT_SKILL_ATTACKED)
                    {
                        serverAttackedTarget.Damage = -UnityEngine.Mathf.Abs(originalAttackedTargetList[aIndex].damage);
                    }
                    else
                    {
                        serverAttackedTarget.Damage = originalAttackedTargetList[aIndex].damage;
                    }

                    serverAttackedTargetList.Add(serverAttackedTarget);

                    // Logs each target after its damage is settled, so the log shows the
                    // sign-adjusted value.
                    outputBattleStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000008);
                    sb.AppendFormat(outputBattleStr, serverAttackedTarget.ShipID, serverAttackedTarget.AttackedState, serverAttackedTarget.Damage);
                }
                serverBattleShip.AttackedTargets = serverAttackedTargetList;

                serverBattleShipList.Add(serverBattleShip);
            }
            battleStep.BattleShips = serverBattleShipList;

            serverBattleStepList.Add(battleStep);
        }

        // The whole battle log is written in one call after all steps are converted.
        Debug.Log(sb.ToString());

        battleResult.BattleSteps = serverBattleStepList;

        //NPC掉落解析
        if (protocolBattleResult.npcFall != null)
        {
            // The shared BattleDropData is cleared and handed out as this result's drop data. A
            // later call therefore overwrites the drops seen through an earlier result.
            ItemDataManager.Instance.BattleDropData.MItemSlotDataList.Clear();
            battleResult.NPCDropData = ItemDataManager.Instance.BattleDropData;
            battleResult.NPCDropData.Type = DropType.BATTLE;

            battleResult.NPCDropData.BasicExp = protocolBattleResult.npcFall.basicExp;
            battleResult.NPCDropData.BasicMoney = protocolBattleResult.npcFall.basicMoney;
            battleResult.NPCDropData.BasicContribution = protocolBattleResult.npcFall.basicContribution;
            battleResult.NPCDropData.Ingot = protocolBattleResult.npcFall.ingot;
            battleResult.NPCDropData.Feat = protocolBattleResult.npcFall.feat;
            battleResult.NPCDropData.Oil = protocolBattleResult.npcFall.oil;

            foreach (sg.NPCFall.Items item in protocolBattleResult.npcFall.items)
            {
                //过滤舰船
                if (item.fallType == 1)
                {
                    continue;
                }
                ItemSlotData itemSlotData = new ItemSlotData();

                // For fallType 5 the slot is typed ITEM_PROP. Every other type except 1 adds a
                // slot with its default type.
                if (item.fallType == 5)
                {
                    itemSlotData.MType = ItemType.ITEM_PROP;

                    ItemPropData itemPropData = new ItemPropData();
                    itemPropData.ID = item.conyguretIONLD;
                    itemPropData.MNum = 1;
                    String itemName = Singleton<Globals>.Instance.MDataTableManager.GetItemText(itemPropData.Property.NameID);
                }
                // Every item that was not skipped adds one slot, in message order.
                battleResult.NPCDropData.MItemSlotDataList.Add(itemSlotData);
            }
        }

        //每条战船的当前血量
        battleResult.ListWarshipBattleEndCurrLife.Clear();
        // Records each role warship's life at battle end, taken directly from warShipCurrentLife.
        foreach (WarShip_CurrentLife warShipCurrLife in protocolBattleResult.warShipCurrentLife)
        {
            GameData.BattleGameData.WarshipBattleEndCurrLife curr = new GameData.BattleGameData.WarshipBattleEndCurrLife();
            curr.ShipID = warShipCurrLife.roleWarShipId;
            curr.ShipCurrLife = warShipCurrLife.roleCurrentLife;

            battleResult.ListWarshipBattleEndCurrLife.Add(curr);
        }

        //攻方是否获胜
        battleResult.BattleWinResult = protocolBattleResult.outcomeResult;

        //是否是最后一场战役
        battleResult.IsFinalBattle = protocolBattleResult.isLastBattle;
        // The error code and chest ID are copied as sent, with no checks.
        battleResult.ErrorCode = protocolBattleResult.errorCode;
        battleResult.ChestID = protocolBattleResult.chestId;

        return battleResult;
    }


}
