/*
 * Client-side model of one warship unit. WarshipData combines fixed data (WarshipBasicData),
 * current stats (WarshipPropertyData), equipment and card slots keyed by location, and the general
 * assignment. UpdateFromServerData copies a sg.Role_WarShip message into these parts section by
 * section. WarshipBasicData.FillDataFromConfig then fills display data from WarshipConfig or
 * NPCWarshipConfig according to IsNpc, so LogicID, IsNpc and, for player ships, TypeID must be set
 * before it runs. WarshipModifyData holds paired current and permanent bonuses, and
 * WarshipFightData holds battle and win counts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 战舰基础数据，表征战舰的不变属性
/// </summary>
public class WarshipBasicData
{
    #region 公有成员变量定义
    /// <summary>
    /// Key into WarshipConfig or NPCWarshipConfig, whichever IsNpc selects.
    /// </summary>
    public int LogicID;
    public int NameID;
    public string Name;
    /// <summary>
    /// Selects both the config table that FillDataFromConfig reads and the set of fields it fills.
    /// </summary>
    public bool IsNpc;
    // 战舰小类型
    public EWarshipSmallType TypeID;
    // 战舰大类型
    public EWarshipBigType Type;
    //联邦重型坦克
    public string TypeName;
    //战舰模型名字
    public string ModelName;
    //战舰图标
    public string Icon;
    public int SellPrice;
    //4星战舰
    public int RarityLevel;
    //战舰等级罗马字：III，IV
    public string WarshipLevelRomeChar;
    public int WarshipLevel;
    //吨位（多少）
    public int Tonnage;
    /// <summary>
    /// Only the NPC branch of FillDataFromConfig sets this, so player ships keep -1.
    /// </summary>
    public int NpcSkillID = -1;

    //随机船特性
    public int TraitID = -1;
    #endregion

    #region 保护成员变量定义
    //最大吨位限制
    public int TonnageUpperLimit = WarshipData.TONNAGE_UPPER_LIMIT;

    #endregion

    #region 公有成员函数定义
    /// <summary>
    /// 根据当前等级填充相关数据
    /// </summary>
    public void FillDataFromConfig()
    {
        // Player ships read WarshipConfig and NPC ships read NPCWarshipConfig. Either branch
        // returns without changing anything when its lookup fails.
        if (!IsNpc)
        {
            WarshipConfig mConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<WarshipConfig>();
            WarshipConfig.WarshipObject warshipObject = null;

            bool isSuc = mConfig.GetWarshipElement(LogicID, out warshipObject);
            if (!isSuc)
            {
                return;
            }
            // Overwrites any Name already copied from the server with the config's text.
            NameID = warshipObject.Name;
            Name = Singleton<Globals>.Instance.MDataTableManager.GetWordText(NameID);
            // TypeID's integer value is used directly as a word-table ID. This branch does not set
            // TypeID, so the caller must set it first; on a new object it is 0.
            TypeName = Singleton<Globals>.Instance.MDataTableManager.GetWordText((int)TypeID);
            ModelName = warshipObject.WarshipIntactModel;
            Icon = warshipObject.WarshipIcon;
            SellPrice = warshipObject.SellPrice;
            RarityLevel = warshipObject.WarshipRare;
            WarshipLevelRomeChar = warshipObject.WarshipLevelString;
            if (WarshipLevelRomeChar == "I")
            {
                WarshipLevel = 1;
            }
            else if (WarshipLevelRomeChar == "II")
            {
                WarshipLevel = 2;
            }
            else if (WarshipLevelRomeChar == "III")
            {
                WarshipLevel = 3;
            }
            else if (WarshipLevelRomeChar == "IV")
            {
                WarshipLevel = 4;
            }
            else if (WarshipLevelRomeChar == "V")
            {
                WarshipLevel = 5;
            }
        }
        else
        {
            // The NPC branch sets TypeID, Tonnage and NpcSkillID from config but leaves Icon,
            // SellPrice, RarityLevel and the level fields untouched.
            NPCWarshipConfig mConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<NPCWarshipConfig>();
            NPCWarshipConfig.NPCWarshipObject npcwarshipObject = null;

            bool isSuc = mConfig.GetWarshipElement(LogicID, out npcwarshipObject);
            if (!isSuc)
            {
                return;
            }
            NameID = npcwarshipObject.NPCWarshipName;
            Name = Singleton<Globals>.Instance.MDataTableManager.GetWordText(NameID);
            TypeID = (EWarshipSmallType)(npcwarshipObject.NPCWarshipTypeID);
            TypeName = Singleton<Globals>.Instance.MDataTableManager.GetWordText((int)TypeID);
            ModelName = npcwarshipObject.NPCWarshipIntactModel;
            Tonnage = npcwarshipObject.NPCWarshipTon;
            NpcSkillID = npcwarshipObject.SkillLogicID;
        }
    }

    /// <summary>
    /// 获取展示类型名
    /// </summary>
    /// <returns></returns>
    public string GetDisplayName()
    {
        // Puts the string that PackageUnit returns for RarityLevel in front of the name.
        // RarityLevel is filled only for player ships, so an NPC ship passes its earlier value, 0
        // on a new object.
        return (PackageUnit.GetItemDataNameColor(RarityLevel)) + Name;
    }
    public string GetDisplayColor()
    {
        return (PackageUnit.GetItemDataNameColor(RarityLevel));
    }

    /// <summary>
    /// 获取展示战舰类型
    /// </summary>
    /// <returns></returns>
    public string GetWarshipTypeName()
    {
        // Builds TypeName, then, inside parentheses, the Roman level followed by word-table text
        // 20600008. A null WarshipLevelRomeChar, as on NPC ships, adds nothing to the string.
        return TypeName + "(" + WarshipLevelRomeChar + Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600008) + ")";
    }
    #endregion


}
/// <summary>
/// 战舰属性数据
/// </summary>
public class WarshipPropertyData
{
    #region 公有成员变量定义
    /// <summary>
    /// 当前生命值
    /// </summary>
    public int Life;
    public int LifeOriginal;
    /// <summary>
    /// 最大生命值
    /// </summary>
    public int MaxLife;
    /// <summary>
    /// 装甲值
    /// </summary>
    public int Defense;
    public int DefenseOriginal;
    /// <summary>
    /// 能量值
    /// </summary>
    public int Power;
    /// <summary>
    /// 水面攻击力
    /// </summary>
    public int SeaAttack;
    public int SeaAttackOriginal;
    /// <summary>
    /// 最小水面攻击力
    /// </summary>
    public int MinSeaAttack;
    /// <summary>
    /// 最大水面攻击力
    /// </summary>
    public int MaxSeaAttack;
    /// <summary>
    /// 水下攻击力
    /// </summary>
    public int SubmarineAttack;
    public int SubmarineAttackOriginal;
    /// <summary>
    /// 最小水下攻击力
    /// </summary>
    public int MinSubmarineAttack;
    /// <summary>
    /// 最大水下攻击力
    /// </summary>
    public int MaxSubmarineAttack;
    /// <summary>
    /// 技能攻击力
    /// </summary>
    public int SkillAttack;
    public int SkillAttackOriginal;
    /// <summary>
    /// 填装速度
    /// </summary>
    public int FillSpeed;
    /// <summary>
    /// 攻击距离
    /// </summary>
    public int Range;
    public int RangeOriginal;
    /// <summary>
    /// 命中率
    /// </summary>
    public int HitRate;
    /// <summary>
    /// 实际命中率（命中率/10000）
    /// </summary>
    public float RealHitRate;
    /// <summary>
    /// 暴击率
    /// </summary>
    public int CritRate;
    /// <summary>
    /// 实际暴击率
    /// </summary>
    public float RealCritRate;
    /// <summary>
    /// 闪避率
    /// </summary>
    public int DodgeRate;
    /// <summary>
    /// 实际闪避率（闪避率/10000）
    /// </summary>
    public float RealDodgeRate;
    /// <summary>
    /// 能量回复加成
    /// </summary>
    public short PowerTimeUp;
    /// <summary>
    /// 能量造成伤害加成
    /// </summary>
    public short PowerAttackUp;
    /// <summary>
    /// 能量承受伤害加成
    /// </summary>
    public short PowerAttackedUp;

    /// <summary>
    /// 实际能量值
    /// </summary>
    public int MaxPower = WarshipData.MAX_POWSER;
    #endregion

    #region 公有成员函数定义
    /// <summary>
    /// Every stat starts at 0 except MaxPower, which takes WarshipData.MAX_POWSER at construction.
    /// </summary>
    public WarshipPropertyData()
    {
    }
    #endregion

    #region 属性
    /// <summary>
    /// Converts the raw FillSpeed through WarshipConfig.GetActualFillSpeed on every read; the
    /// result is not cached.
    /// </summary>
    public int ActuallyFillSpeed
    {
        get
        {
            return WarshipConfig.GetActualFillSpeed(FillSpeed);
        }
    }
    #endregion
}
/// <summary>
/// 此类是战舰装备开光根据开光符的增量属性，是一个独立的集合体
/// </summary>
public class WarshipModifyData
{
    #region 公共函数
    /// <summary>
    /// Each bonus comes as a pair, a current value and a Forever value, and all of them start at 0.
    /// </summary>
    public WarshipModifyData()
    {
    }
    /// <summary>
    /// 战舰生命增益（当前属性加成）
    /// </summary>
    public int MaxLifeModify;
    /// <summary>
    /// 战舰生命增益（永久属性加成）
    /// </summary>
    public int MaxLifeModifyForever;
    /// <summary>
    /// 战舰装甲增益（当前属性加成）
    /// </summary>
    public int DefenseModify;
    /// <summary>
    /// 战舰装甲增益（永久属性加成）
    /// </summary>
    public int DefenseModifyForever;
    /// <summary>
    /// 最小水面攻击力（当前属性加成）
    /// </summary>
    public int MinSeaAttackModify;
    /// <summary>
    /// 最小水面攻击力（永久属性加成）
    /// </summary>
    public int MinSeaAttackModifyForever;
    /// <summary>
    /// 最大水面攻击力（当前属性加成）
    /// </summary>
    public int MaxSeaAttackModify;
    /// <summary>
    /// 最大水面攻击力（永久属性加成）
    /// </summary>
    public int MaxSeaAttackModifyForever;
    /// <summary>
    /// 最小水下攻击力（当前属性加成）
    /// </summary>
    public int MinSubmarineAttackModify;
    /// <summary>
    /// 最小水下攻击力（永久属性加成）
    /// </summary>
    public int MinSubmarineAttackModifyForever;
    /// <summary>
    /// 最大水下攻击力（当前属性加成）
    /// </summary>
    public int MaxSubmarineAttackModify;
    /// <summary>
    /// 最大水下攻击力（永久属性加成）
    /// </summary>
    public int MaxSubmarineAttackModifyForever;
    /// <summary>
    /// 技能攻击力（当前属性加成）
    /// </summary>
    public int SkillModify;
    /// <summary>
    /// 技能攻击力（永久属性加成）
    /// </summary>
    public int SkillModifyForever;
    /// <summary>
    /// 战舰填装速度增益（当前属性加成）
    /// </summary>
    public short FillSpeedModify;
    /// <summary>
    /// 战舰填装速度增益（永久属性加成）
    /// </summary>
    public short FillSpeedModifyForever;
    /// <summary>
    /// 攻击距离增益（当前属性加成）
    /// </summary>
    public short RangeModify;
    /// <summary>
    /// 攻击距离增益（永久属性加成）
    /// </summary>
    public short RangeModifyForever;
    /// <summary>
    /// 战舰命中率增益（当前属性加成）
    /// </summary>
    public short HitRateModify;
    /// <summary>
    /// 战舰命中率增益（永久属性加成）
    /// </summary>
    public short HitRateModifyForever;
    /// <summary>
    /// 战舰暴击率增益（当前属性加成）
    /// </summary>
    public short CritRateModify;
    /// <summary>
    /// 战舰暴击率增益（永久属性加成）
    /// </summary>
    public short CritRateModifyForever;
    /// <summary>
    /// 战舰闪避率增益（当前属性加成）
    /// </summary>
    public short DodgeRateModify;
    /// <summary>
    /// 战舰闪避率增益（永久属性加成）
    /// </summary>
    public short DodgeRateModifyForever;
    /// <summary>
    /// 能量回复加成（当前属性加成）
    /// </summary>
    public short PowerTimeUpModify;
    /// <summary>
    /// 能量回复加成（永久属性加成）
    /// </summary>
    public short PowerTimeUpModifyForever;
    /// <summary>
    /// 能量承受伤害加成（当前属性加成）
    /// </summary>
    public short PowerAttackedUpModify;
    /// <summary>
    /// 能量承受伤害加成（永久属性加成）
    /// </summary>
    public short PowerAttackedUpModifyForever;
    /// <summary>
    /// 能量造成伤害加成（当前属性加成）
    /// </summary>
    public short PowerAttackUpModify;
    /// <summary>
    /// 能量造成伤害加成（永久属性加成）
    /// </summary>
    public short PowerAttackUpModifyForever;
    #endregion
}
/// <summary>
/// 战舰战斗数据.
/// </summary>
public class WarshipFightData
{
    /// <summary>
    /// 战斗计数
    /// </summary>
    public int BattleCount;
    /// <summary>
    /// 胜利计数
    /// </summary>
    public int WinCount;
}
/// <summary>
/// 战舰整合数据
/// </summary>

public class WarshipData
{
    #region 公有成员变量定义
    /// <summary>
    /// Stays -1, the same value as INVALID_ID, until a server record or the three-argument
    /// constructor supplies an ID.
    /// </summary>
    public int WarShipID = -1;
    /// <summary>
    /// Derived from WarshipGeneralID in UpdateFromServerData only. It is not recomputed when
    /// WarshipGeneralID is assigned directly.
    /// </summary>
    public bool HasGeneral = false;
    /// <summary>
    /// 战舰基础数据，表征战舰的不变属性
    /// </summary>
    public WarshipBasicData BasicData = new WarshipBasicData();
    /// <summary>
    /// 战舰属性数据，包括固有属性和加成属性
    /// </summary>
    public WarshipPropertyData PropertyData = new WarshipPropertyData();
    /// <summary>
    /// Keyed by slot LocationID. InitData seeds six empty slots so that lookups on those IDs
    /// succeed before server data arrives.
    /// </summary>
    public Dictionary<int, ItemSlotData> EquipmentDatas = new Dictionary<int, ItemSlotData>();
    /// <summary>
    /// Keyed by LocationID like the equipment slots, but starts empty. Server cards are added or
    /// replaced here, never removed.
    /// </summary>
    public Dictionary<int, ItemSlotData> CardsDatas = new Dictionary<int, ItemSlotData>();
    /// <summary>
    /// 战舰将领ID
    /// </summary>
    public int WarshipGeneralID = -1;
    /// <summary>
    /// 战舰将领头像
    /// </summary>
    public string WarshipGeneralAvatar = string.Empty;
    /// <summary>
    /// 战舰将领逻辑ID
    /// </summary>
    public int WarshipGeneralLogicID;

    /// <summary>
    /// 战舰开光数据，集合体
    /// </summary>
    public WarshipModifyData ModifyData;
    /// <summary>
    /// 战台战舰数据
    /// </summary>
    public WarshipFightData FightData;

    static public int INVALID_ID = -1;
    /// <summary>
    /// Turns integer rates into fractions, e.g. 2500 × 0.0001 = 0.25.
    /// </summary>
    static public float RATE_SCALE_UNIT = 0.0001f;
    /// <summary>
    /// Copied into each WarshipPropertyData.MaxPower when that object is created, so changing this
    /// static later affects only objects created afterwards.
    /// </summary>
    static public int MAX_POWSER = 100;
    /// <summary>
    /// Copied into WarshipBasicData.TonnageUpperLimit at construction, under the same rule as
    /// MAX_POWSER.
    /// </summary>
    static public int TONNAGE_UPPER_LIMIT = 10000;
    #endregion
    #region 公有成员函数定义
    /// <summary>
    /// Delegates to BasicData, so the result reflects BasicData's RarityLevel and Name as last
    /// filled.
    /// </summary>
    public  string GetDisplayName()
    {
        return BasicData.GetDisplayName();
    }
    public string GetDisplayColor()
    {
        return BasicData.GetDisplayColor();
    }
    /// <summary>
    /// Prepares only the slot table. BasicData stays unfilled until a server update or an explicit
    /// fill.
    /// </summary>
    public WarshipData()
    {
        //初始化装备栏位
        InitData();
    }
    /// <summary>
    /// Order matters: IsNpc and LogicID are set before FillDataFromConfig, which picks the config
    /// table from IsNpc. TypeID is not set here, so for a player ship the TypeName lookup uses
    /// whatever TypeID holds, 0 on a new object.
    /// </summary>
    public WarshipData(int _warshipId, int _warshipLogicShipID, bool _isNPC)
    {
        InitData();
        WarShipID = _warshipId;
        BasicData.LogicID = _warshipLogicShipID;
        BasicData.IsNpc = _isNPC;
        BasicData.FillDataFromConfig();
    }
    #endregion
    #region 私有成员函数定义
    /// <summary>
    /// Creates six empty SHIP_EQUIPMENT slots at LocationIDs 11, 52, 31, 41, 42 and 51. The indexer
    /// assignment replaces rather than throws, so running this again just resets those six slots.
    /// </summary>
    private void InitData()
    {
        //初始化装备栏位
        ItemSlotData data;
        data = new ItemSlotData();
        data.LocationID = 11;
        data.SlotType = ItemSlotType.SHIP_EQUIPMENT;
        EquipmentDatas[data.LocationID] = data;

        data = new ItemSlotData();
        data.LocationID = 52;
        data.SlotType = ItemSlotType.SHIP_EQUIPMENT;
        EquipmentDatas[data.LocationID] = data;

        data = new ItemSlotData();
        data.LocationID = 31;
        data.SlotType = ItemSlotType.SHIP_EQUIPMENT;
        EquipmentDatas[data.LocationID] = data;

        data = new ItemSlotData();
        data.LocationID = 41;
        data.SlotType = ItemSlotType.SHIP_EQUIPMENT;
        EquipmentDatas[data.LocationID] = data; data = new ItemSlotData();
        data.LocationID = 42;
        data.SlotType = ItemSlotType.SHIP_EQUIPMENT;
        EquipmentDatas[data.LocationID] = data;

        data = new ItemSlotData();
        data.LocationID = 51;
        data.SlotType = ItemSlotType.SHIP_EQUIPMENT;
        EquipmentDatas[data.LocationID] = data;
    }

    /// <summary>
    /// 更新战舰装备列表
    /// </summary>
    /// <param name="slotData"></param>
    public void UpdateWarshipEquipList(ItemSlotData slotData)
    {
        // Adds a slot under a new LocationID or replaces the one already there. The result matches
        // a plain indexer assignment.
        if (EquipmentDatas.ContainsKey(slotData.LocationID))
        {
            EquipmentDatas[slotData.LocationID] = slotData;
        }
        else
        {
            EquipmentDatas.Add(slotData.LocationID, slotData);
        }
    }

    /// <summary>
    /// 由GS数据更新该对象
    /// </summary>
    /// <param name="source">GS数据</param>
    public void UpdateFromServerData(sg.Role_WarShip source)
    {
        WarshipData handlingData = this;

        // The ID is copied before any null check, so it changes even when every other section is
        // absent.
        handlingData.WarShipID = source.roleWarShipId;

        //战舰基础数据
        if (null != source.roleWarShipBase)
        {
            handlingData.BasicData.LogicID = source.roleWarShipBase.warShipId;
            // The server name is stored here, but FillDataFromConfig below replaces it with the
            // config name when it finds a player ship.
            handlingData.BasicData.Name = source.roleWarShipBase.warShipName;
            handlingData.BasicData.TypeID = (EWarshipSmallType)source.roleWarShipBase.warShipTypeId;

            handlingData.BasicData.Tonnage = source.roleWarShipBase.warShipTon;
            // Only two small types map to a non-tank big type: SelfPropelledRocketLauncher to
            // RocketLauncher and SelfPropelledGun to AntiTank. Every other value, including
            // unknown ones, becomes Tank.
            switch (handlingData.BasicData.TypeID)
            {
                case EWarshipSmallType.SelfPropelledRocketLauncher:
                    {
                        handlingData.BasicData.Type = EWarshipBigType.RocketLauncher;
                        break;
                    }
                case EWarshipSmallType.SelfPropelledGun:
                    {
                        handlingData.BasicData.Type = EWarshipBigType.AntiTank;
                        break;
                    }
                default:
                    {
                        handlingData.BasicData.Type = EWarshipBigType.Tank;
                        break;
                    }
            }

            //随机船特性
            handlingData.BasicData.TraitID = GetTraitIDByType((int)handlingData.BasicData.TypeID);

            // Runs after TypeID and TraitID are set, because the player branch reads TypeID for
            // TypeName. IsNpc is not assigned in this method and keeps its current value.
            handlingData.BasicData.FillDataFromConfig();
        }
        //战舰属性数据

        if (null != source.roleWarShipProperty)
        {
            // Recreated if a caller has set it to null, so the property writes below always have a
            // target.
            if (null == handlingData.PropertyData)
            {
                handlingData.PropertyData = new WarshipPropertyData();
            }
            // Current life comes from the top-level roleCurrentLife rather than from the property
            // section, yet it is copied only when that section is present.
            handlingData.PropertyData.Life = source.roleCurrentLife;
            handlingData.PropertyData.MaxLife = source.roleWarShipProperty.maxLife;
            handlingData.PropertyData.Defense = source.roleWarShipProperty.warShipDefense;

            handlingData.PropertyData.MinSeaAttack = source.roleWarShipProperty.minSeaAttack;
            handlingData.PropertyData.MaxSeaAttack = source.roleWarShipProperty.maxSeaAttack;
            handlingData.PropertyData.MinSubmarineAttack = source.roleWarShipProperty.minSubmarineAttack;
            handlingData.PropertyData.MaxSubmarineAttack = source.roleWarShipProperty.maxSubmarineAttack;
            handlingData.PropertyData.SkillAttack = source.roleWarShipProperty.skillAddition;
            // Sea and submarine attack are the midpoint of min and max, truncated toward zero by
            // the int cast. Example: min 100 and max 151 give 0.5 × 251 = 125.5, stored as 125.
            handlingData.PropertyData.SeaAttack = (int)(0.5f * (handlingData.PropertyData.MinSeaAttack + handlingData.PropertyData.MaxSeaAttack));
            handlingData.PropertyData.SubmarineAttack = (int)(0.5f * (handlingData.PropertyData.MinSubmarineAttack + handlingData.PropertyData.MaxSubmarineAttack));

            //命中率
            handlingData.PropertyData.HitRate = source.roleWarShipProperty.hitRate;
            handlingData.PropertyData.CritRate = source.roleWarShipProperty.critRate;
            handlingData.PropertyData.DodgeRate = source.roleWarShipProperty.dodgeRate;
            // Rates arrive as integers scaled by 10000. Example: HitRate 8500 × 0.0001 gives
            // RealHitRate 0.85, subject to float rounding.
            handlingData.PropertyData.RealHitRate = handlingData.PropertyData.HitRate * RATE_SCALE_UNIT;
            handlingData.PropertyData.RealCritRate = handlingData.PropertyData.CritRate * RATE_SCALE_UNIT;
            handlingData.PropertyData.RealDodgeRate = handlingData.PropertyData.DodgeRate * RATE_SCALE_UNIT;
            handlingData.PropertyData.Range = source.roleWarShipProperty.range;
            handlingData.PropertyData.FillSpeed = source.roleWarShipProperty.fillSpeed;
        }

        //战舰装备列表
        foreach (sg.Item_Pack equipInfo in source.roleWarShipEquipmentList)
        {
            // Each server item becomes a fresh slot whose LocationID comes from the item, and it
            // overwrites that slot. Slots missing from the list keep their current contents,
            // including the empty ones created by InitData.
            ItemSlotData equipment = new ItemSlotData();
            equipment.UpdateFromServerData(equipInfo);

            handlingData.EquipmentDatas[equipment.LocationID] = equipment;
        }
        //战术卡牌列表
        foreach (sg.Item_Pack cardInfo in source.roleWarShipDoctrineList)
        {
            ItemSlotData card = new ItemSlotData();
            card.UpdateFromServerData(cardInfo);

            // Cards follow the same overwrite-by-LocationID rule, so cards absent from the message
            // stay in the dictionary.
            handlingData.CardsDatas[card.LocationID] = card;
        }

        //战舰将领
        handlingData.WarshipGeneralID = source.generalListId;
        // -1 means no general; any other value sets HasGeneral to true.
        handlingData.HasGeneral = (-1 != handlingData.WarshipGeneralID);
    }

    #region 道具相关
    /// <summary>
    /// Counts equipment slots that hold an item with the given logic ID. Empty slots (MItemData
    /// null) are skipped and card slots are not searched. When _loadList is given, each matching
    /// slot is appended to it without clearing the list first, so the caller gets both the count
    /// and the slots.
    /// </summary>
    public int GetItemNumByLogicID(int itemLogicID, List<ItemSlotData> _loadList = null)
    {
        int num = 0;
        //战舰装备列表
        foreach (ItemSlotData equipment in EquipmentDatas.Values)
        {
            if (null != equipment.MItemData && equipment.MItemData.BasicData.LogicID == itemLogicID)
            {
                num++;
                if (null != _loadList)
                {
                    _loadList.Add(equipment);
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Maps a small-type integer to a fixed trait ID. TankHeavy and every unlisted value share the
    /// same result, so the trait alone cannot tell an unknown type from TankHeavy.
    /// </summary>
    public static int GetTraitIDByType(int typeID)
    {
        int TraitID;
        switch (typeID)
        {
            case (int)EWarshipSmallType.SelfPropelledRocketLauncher:
                TraitID = 1301902000;
                break;
            case (int)EWarshipSmallType.TankHeavy:
                TraitID = 1301901000;
                break;
            case (int)EWarshipSmallType.TankMiddle:
                TraitID = 1301903000;
                break;
            case (int)EWarshipSmallType.TankAnti:
                TraitID = 1301904000;
                break;
            case (int)EWarshipSmallType.SelfPropelledGun:
                TraitID = 1301905000;
                break;
            case (int)EWarshipSmallType.TankLight1:
                TraitID = 1301906000;
                break;
            case (int)EWarshipSmallType.TankLight2:
                TraitID = 1301907000;
                break;
            case (int)EWarshipSmallType.TankUnused1:
                TraitID = 1301908000;
                break;
            case (int)EWarshipSmallType.TankUnused2:
                TraitID = 1301909000;
                break;
            default:
                TraitID = 1301901000;
                break;
        }
        return TraitID;
    }
    #endregion
    #endregion
}
