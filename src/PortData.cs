/*
 * Client-side model of one port: basic, flourish, investment, battle-record, personal-investment
 * and building-change data, plus a dictionary of the buildings that the current flourish level
 * unlocks. UpdateFromServerData copies a sg.Sea_Port message section by section, skips null
 * sections, and then rebuilds the building list. FillDataFromConfig builds the same list from
 * config tables alone, keyed by PortID. Both routes end in CalculateHoldBuildingList, which reads
 * FlourishData.FlourishLevel, so the flourish section must be current before that call runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// <Sea_Port>的PortData实现
/// </summary>
public class PortData
{
    #region 公有成员变量定义
    /// <summary>
    /// 港口ID
    /// </summary>
    public int PortID = 1600000001;
    /// <summary>
    /// 基本数据
    /// </summary>
    public PortBasicData BasicData = new PortBasicData();
    /// <summary>
    /// 繁荣数据
    /// </summary>
    public PortFlourishData FlourishData = new PortFlourishData();

    /// <summary>
    /// 投资列表数据
    /// </summary>
    public PortInvestArrayData InvestArrayData = new PortInvestArrayData();
    /// <summary>
    /// 港口争夺战记录数据
    /// </summary>
    public PortFightArrayData FightArrayData = new PortFightArrayData();
    /// <summary>
    /// 个人投资数据
    /// </summary>
    public PortUserInvestData UserInvestData = new PortUserInvestData();

    /// <summary>
    /// 建筑改变数据
    /// </summary>
    public PortBuildingChangeData BuildingChangeData = new PortBuildingChangeData();

    /// <summary>
    /// 可探索建筑列表数据
    /// </summary>
    public Dictionary<int, BuildingData> BuildingDataList = new Dictionary<int, BuildingData>();
    #endregion

    #region 公有成员函数定义
    /// <summary>
    /// 由GS数据更新该对象
    /// </summary>
    /// <param name="source">GS数据</param>
    public void UpdateFromServerData(sg.Sea_Port source)
    {
        PortData handlingData = this;
        // PortID is overwritten even when every sub-section is null, so the building recalculation
        // below always looks up the port named by the new message.
        handlingData.PortID = source.seaId;

        //港口基础数据
        if (null != source.seaPortBase)
        {
            // The logic ID doubles as the elite test: any sea ID at or above
            // GUIWorldMap.EliteCopyEntryBaseId marks the port elite. Both branches assign the
            // flag, so an object reused for a different port never keeps an old value.
            handlingData.BasicData.LogicID = source.seaId;
            if (handlingData.BasicData.LogicID >= GUIWorldMap.EliteCopyEntryBaseId)
            {
                handlingData.BasicData.isElitPort = true;
            }
            else
            {
                handlingData.BasicData.isElitPort = false;
            }
            handlingData.BasicData.PortName = source.seaPortBase.portName;
            handlingData.BasicData.CountryID = source.seaPortBase.countryId;
            handlingData.BasicData.CampID = source.seaPortBase.campId;
            handlingData.BasicData.IsCanContest = source.seaPortBase.campChange;
            handlingData.BasicData.CampRequire = source.seaPortBase.campRequire;
            handlingData.BasicData.LevelRequire = source.seaPortBase.levelRequire;
            handlingData.BasicData.FeatRequire = source.seaPortBase.featRequire;
            handlingData.BasicData.TaskRequire = source.seaPortBase.taskRequire;
            // Called after LogicID is assigned above. FillDataFromConfig makes the same call on
            // the config-only route.
            handlingData.BasicData.FillDataFromConfig();
        }

        //繁荣值信息
        if (null != source.seaPortFlourish)
        {
            // If a caller has set the field to null it is recreated here, so the assignments below
            // always have an object to write to.
            if (null == handlingData.FlourishData)
            {
                handlingData.FlourishData = new PortFlourishData();
            }
            // The flourish level must be stored before the building list is recalculated right
            // after this block, because that list is filtered by it.
            handlingData.FlourishData.FlourishLevel = source.seaPortFlourish.flourishLevel;
            handlingData.FlourishData.FlourishValue = source.seaPortFlourish.flourishValue;
            handlingData.FlourishData.FlourishValueNext = source.seaPortFlourish.nextLevelFlourishValue;
            handlingData.FlourishData.NeutralReputation = source.seaPortFlourish.neutralReputation;
            handlingData.FlourishData.AlliesReputation = source.seaPortFlourish.alliesReputation;
            handlingData.FlourishData.AxisReputation = source.seaPortFlourish.axisReputation;
            handlingData.FlourishData.InvestCount = source.seaPortFlourish.flourishMoneyCount;
        }

        //计算可探索建筑列表
        CalculateHoldBuildingList();

        //建筑变更信息
        if (source.seaPortChangeBuild.changeBuildId != -1)
        {
            // A changeBuildId of -1 means no change. Otherwise the ID goes into the create slot or
            // the destroy slot according to isCreate, and the other slot keeps whatever value it
            // already had.
            handlingData.BuildingChangeData.IsBuildingChange = true;
            if (true == source.seaPortChangeBuild.isCreate)
            {
                handlingData.BuildingChangeData.CreateBuildingLogicID = source.seaPortChangeBuild.changeBuildId;
            }
            else
            {
                handlingData.BuildingChangeData.DestroyBuildingLogicID = source.seaPortChangeBuild.changeBuildId;
            }
            handlingData.BuildingChangeData.BuildingChangeTime = source.seaPortChangeBuild.changeBuildTime;
        }
        //投资列表信息
        if (source.seaPortFlourishMoneyList.Count > 0)
        {
            if (null == handlingData.InvestArrayData)
            {
                handlingData.InvestArrayData = new PortInvestArrayData();
            }
            // The list is cleared only when the server sends at least one entry. An empty server
            // list appends nothing and leaves the earlier entries in place.
            handlingData.InvestArrayData.listPortInfoInvest.Clear();
        }
        // Each server entry becomes a new PortInfoInvest, appended in server order. Entries are
        // not merged by roleID.
        foreach (sg.Sea_Port.Sea_Port_Flourish_Money investLight in source.seaPortFlourishMoneyList)
        {
            PortInvestArrayData.PortInfoInvest InvestData = new PortInvestArrayData.PortInfoInvest();
            InvestData.roleName = investLight.admiralName;
            InvestData.moneyInvest = investLight.flourishMoney;
            InvestData.influence = investLight.contribution;
            InvestData.roleID = investLight.roleId;

            handlingData.InvestArrayData.listPortInfoInvest.Add(InvestData);
        }
        //战斗记录数据
        if (source.seaPortWinnerList.Count > 0)
        {
            if (null == handlingData.FightArrayData)
            {
                handlingData.FightArrayData = new PortFightArrayData();
            }
            // Cleared under the same rule as the investment list: only when the incoming winner
            // list is non-empty.
            handlingData.FightArrayData.listPortInfoFight.Clear();
        }
        foreach (sg.Sea_Port.Sea_Port_Winner fightLight in source.seaPortWinnerList)
        {
            PortFightArrayData.PortInfoFight FightData = new PortFightArrayData.PortInfoFight();
            FightData.roleName = fightLight.winnerPlayerName;
            FightData.portFightTime = fightLight.winnerTime;

            handlingData.FightArrayData.listPortInfoFight.Add(FightData);
        }

        //个人投资数据
        if (null != source.roleFlourishMoney)
        {
            if (null == handlingData.UserInvestData)
            {
                handlingData.UserInvestData = new PortUserInvestData();
            }
            // Influence and Contribution are both set from the server's Contribution value.
            handlingData.UserInvestData.Influence = source.roleFlourishMoney.Contribution;
            handlingData.UserInvestData.Contribution = source.roleFlourishMoney.Contribution;
            handlingData.UserInvestData.InvestMoney = source.roleFlourishMoney.flourishMoney;
            handlingData.UserInvestData.OilOutput = source.roleFlourishMoney.grantOil;
        }

    }
    /// <summary>
    /// 根据当前港口等级填充可探索建筑数据
    /// </summary>
    public void FillDataFromConfig()
    {
        // PortID is copied into BasicData.LogicID first because BasicData.FillDataFromConfig works
        // from LogicID. Unlike UpdateFromServerData, this route leaves the elite flag and the
        // server-only fields unchanged.
        BasicData.LogicID = PortID;
        BasicData.FillDataFromConfig();
        //计算可探索建筑列表
        CalculateHoldBuildingList();
    }

    /// <summary>
    /// Rebuilds BuildingDataList from scratch. It clears the list and returns with it empty if the
    /// ports-building config has no entry for PortID. For each building kind it scans that kind's
    /// elements in list order, takes only the first one whose _flourishRequire is at most
    /// FlourishData.FlourishLevel, and then moves to the next kind. Example: a kind listing
    /// requirements 5, 3, 1 at flourish level 3 yields the element needing 3; at level 0 with no
    /// element needing 0, that kind adds nothing.
    /// </summary>
    public void CalculateHoldBuildingList()
    {
        BuildingDataList.Clear();
        PortsBuildingConfig portsBuildingConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<PortsBuildingConfig>();
        PortBuildingElement portBuildingElement;
        bool isSuc = portsBuildingConfig.GetPortBuildingElement(PortID, out portBuildingElement);
        if (!isSuc)
        {
            return;
        }

        foreach (List<BuildingElement> BuildingElementList in portBuildingElement._buildingListByKind.Values)
        {
            foreach (BuildingElement element in BuildingElementList)
            {
                if (FlourishData.FlourishLevel >= element._flourishRequire)
                {
                    BuildingData mBuildingData = new BuildingData();
                    //数据库相关数据
                    mBuildingData.ID = 0;
                    mBuildingData.LogicID = element._buildingID;
                    mBuildingData.Type = (EBuildingType)(element._buildingType);
                    mBuildingData.NameID = element.buildingNameID;
                    // Building and NPC names are looked up once here from their word IDs and
                    // stored as plain strings.
                    mBuildingData.Name = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mBuildingData.NameID);
                    mBuildingData.NPCNameID = element._buildingNpcNameID;
                    mBuildingData.NPCName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mBuildingData.NPCNameID);

                    mBuildingData.BuildIcon = element._buildIcon;
                    mBuildingData.NPCIcon = element._buildingNpcIcon;
                    mBuildingData.FlourishRequire = element._flourishRequire;
                    mBuildingData.DefenseRequire = element._defenseRequire;
                    mBuildingData.ModelName = element._buildingModelName;
                    mBuildingData.TextureName = element._buildingTextureName;
                    mBuildingData.EffectName = element._buildingParticleName;
                    mBuildingData.FunctionID = element._functionID;
                    mBuildingData.BuffID = element._buffID;
                    mBuildingData.CampRequire = element._campID;

                    // Dictionary.Add throws ArgumentException if two kinds yield a building with
                    // the same LogicID.
                    this.BuildingDataList.Add(mBuildingData.LogicID, mBuildingData);
                    break;
                }
            }
        }
    }
    #endregion
}
