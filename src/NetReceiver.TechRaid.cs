/*
 * Handles server responses for the arena reward, world map, technology tree, card reinforcement,
 * daily grant and sweep features, one handler method per opcode as declared in each PacketHandler
 * attribute. Each handler casts pak.m_object to its response type and does its success work only
 * when errorCode is 10000. Shared state lives in the Globals singleton's managers. Check handlers
 * queue pending reward markers in canReceiveRewardPackages, receive handlers later remove them,
 * and both kinds report every outcome through _mRewardPublisher. The sweep handlers fill one
 * shared SortedDictionary of per-level drops in MCopySweepManager and start, refresh or end its
 * timer as the server reports start, progress and stop.
 */
using sg;
using System.Collections.Generic;
using UnityEngine;

public partial class NetReceiver : Singleton<NetReceiver>
{
    #region 领取警备队军功奖励

    /// <summary>
    /// 领取警备队军功奖励返回
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_ARENA_RANKING_REWARD_REQ, typeof(GS2C_Arena_Ranking_Reward_Res))]
    public void ReceivArenaRankingReward(Packet pak)
    {
        // The payload is cast to the response type named in the handler attribute; if the payload
        // has a different type, this cast throws an InvalidCastException before any state changes.
        GS2C_Arena_Ranking_Reward_Res package = (GS2C_Arena_Ranking_Reward_Res)pak.m_object;

        // Only error code 10000 runs the success work here. Any other code skips it but still
        // reaches the publisher call at the end, so listeners hear the outcome either way.
        if (package.errorCode == 10000)
        {
            int textID1 = 21900043;
            // The text ID is looked up in the word table and used as a format string, with the
            // reward money as the first argument and the reward feat as the second; the result is
            // shown centered for 1.5 seconds.
            string tips1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(textID1);

            string tips = string.Format(tips1, package.rewardMoney, package.rewardFeat);
            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips, 1.5f);

            // Removes the first pending ArenaReward marker, the kind ReceivArenaRewardReceiveCheck
            // queues. The exact-type comparison ignores subclasses, and the break ends the loop
            // right after Remove, so enumeration does not continue over the changed collection and
            // at most one marker goes.
            foreach (RewardPackageData data in Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages)
            {

                if (data.GetType() == typeof(ArenaReward))
                {
                    Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Remove(data);
                    break;
                }
            }

            //update activity gui
            GUIActivity activityGUI = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
            // The activity window may not be open; when it is, its jingjijiangli button is set to
            // DISABLED, matching the removed pending marker.
            if (activityGUI != null)
            {
                activityGUI.DictBtn[GUIActivity.BtnType.jingjijiangli].btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
        }

        // NotifyRewardReceive gets the raw error code, so success and failure both reach the
        // publisher.
        _mRewardPublisher.NotifyRewardReceive(package.errorCode);
    }

    #endregion

    #region 建立警备队时 校检是否有可领取的军功
    /// <summary>
    /// 校验可领警备队军功奖励返回
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_ARENA_REWARD_RECEIVE_CHECK_REQ, typeof(GS2C_Arena_Reward_Receive_Check_Res))]
    public void ReceivArenaRewardReceiveCheck(Packet pak)
    {
        // Same cast pattern as the other handlers; the response type comes from the attribute
        // above.
        GS2C_Arena_Reward_Receive_Check_Res package = (GS2C_Arena_Reward_Receive_Check_Res)pak.m_object;

        // A marker with two empty strings is queued only when the call succeeded and isCanReceive
        // is true. The receive handler later finds it by its type alone, so the strings play no
        // part in that match.
        if (package.errorCode == 10000 && package.isCanReceive)
            Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Add(
                new ArenaReward(string.Empty, string.Empty));

        // NotifyRewardCheck runs for every error code, including failures and the case where
        // nothing can be received.
        _mRewardPublisher.NotifyRewardCheck(package.errorCode);
    }
    #endregion

    #region 地图信息HTTP协议

    /// <summary>
    /// 获取世界地图信息
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_MAP_PORT_INFO_REQ, typeof(GS2C_Map_Port_Info_Res))]
    public void ReceiveWorldMapInfo(Packet pak)
    {
        // GUIRadarScan is hidden before the result is examined, so it goes away whether or not the
        // request succeeded.
        GUIRadarScan.Hide();
        GS2C_Map_Port_Info_Res param = (GS2C_Map_Port_Info_Res)pak.m_object;

        if(param.errorCode == 10000)
        {
            // The sea area collection is cleared and rebuilt from this response alone, so areas
            // missing from it are dropped and a repeated fetch does not add entries on top of old
            // ones.
            Singleton<Globals>.Instance.MGameDataManager.MSeaAreaDataList.Clear();
            foreach(var item in param.portInfo)
            {
                SeaAreaData mSeaAreaData = new SeaAreaData();
                mSeaAreaData.SeaAreaID = item.seaId;
                mSeaAreaData.MPortData.BasicData.IsCanEnter = item.isCanEnter;
                mSeaAreaData.MPortData.BasicData.IsCanContest = item.campChange;
                mSeaAreaData.MPortData.BasicData.CampID = item.campId;
                // FillDataFromConfig runs after the sea ID and the first three port fields are set
                // and before the rest. If the config fill writes any of the later fields, the
                // server values assigned below replace them.
                mSeaAreaData.FillDataFromConfig();
                // CampRequire is given the same campId as CampID; the response carries no separate
                // requirement value for it.
                mSeaAreaData.MPortData.BasicData.CampRequire = item.campId;
                mSeaAreaData.MPortData.BasicData.LevelRequire = item.levelRequire;
                mSeaAreaData.MPortData.BasicData.FeatRequire = item.featRequire;
                mSeaAreaData.MPortData.BasicData.TaskRequire = item.taskRequire;
                mSeaAreaData.MPortData.BasicData.HighestInvestorName = item.maxFlourishMoneyName;
                mSeaAreaData.MPortData.BasicData.OccupierName = item.winnerPlayerName;
                mSeaAreaData.MPortData.FlourishData.FlourishLevel = item.flourishLevel;
                mSeaAreaData.MPortData.FlourishData.FlourishValue = item.flourishValue;

                // Entries are keyed by SeaAreaID, which was copied from item.seaId at the start of
                // this iteration.
                Singleton<Globals>.Instance.MGameDataManager.MSeaAreaDataList.Add(mSeaAreaData.SeaAreaID, mSeaAreaData);
            }

            // GUINewCardRetreiveBtnRequest chooses the path. When it is false, the world map
            // window is created, then refreshed, and the copy select and sweep windows are closed.
            // When it is true, the open GUINewCard window moves to the map through
            // GotoDesignerBuildingWorldMap and the same two windows are closed directly.
            if (GUIWorldMap.GUINewCardRetreiveBtnRequest == false)
            {
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIWorldMap>(delegate(GUIWorldMap gui)
                    {
                        // These steps run in the creation callback, after the window exists, so
                        // UpdateGUI reads the sea area data rebuilt above.
                        gui.UpdateGUI();

                        GUICopySelect gUI = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUICopySelect>();
                        if (gUI != null)
                        {
                            gUI.Close();                            
                        }
                        GUICopySweep gUICopySweep = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUICopySweep>();
                        if (gUICopySweep != null)
                        {
                            gUICopySweep.Close();
                        }

                    });
            }
            else
            {
                // The card window may already be closed; in that case only the copy select and
                // sweep windows are closed.
                GUINewCard mNewCardGUI = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUINewCard>();
                if (mNewCardGUI != null)
                {
                    mNewCardGUI.GotoDesignerBuildingWorldMap();
                }
                
                GUICopySelect copySelectWin = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUICopySelect>();
                if (null != copySelectWin)
                {
                    copySelectWin.Close();
                }

                GUICopySweep copySweepWin = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUICopySweep>();
                if (null != copySweepWin)
                {
                    copySweepWin.Close();
                }
            }
        }
        // The flag is cleared after every response, success or not, so setting it affects only the
        // one map response that follows.
        GUIWorldMap.GUINewCardRetreiveBtnRequest = false;
    }
    #endregion

    #region 收到重复登录通知
    /// <summary>
    /// 获取重复登录返回
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.GS2C_REQUEST_REPEATE_RES, typeof(GS2C_Error_Repeat_Request_Res))]
    public void ReceiveRequestRepeate(Packet pak)
    {
        GS2C_Error_Repeat_Request_Res response = (GS2C_Error_Repeat_Request_Res)pak.m_object;

        if (response.errorCode == 10000)
        {
        }
    }
    #endregion

    #region 快速养成信息HTTP协议
    /// <summary>
    /// 获取开发树信息
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_TECHNOLOGY_GETTECHNOLOGY_REQ, typeof(GS2C_Technology_GetTechnology_Res))]
    public void ReceiveTechnologyGetTechnology(Packet pak)
    {
        GS2C_Technology_GetTechnology_Res param = (GS2C_Technology_GetTechnology_Res)pak.m_object;

        // On failure nothing is cleared, so the previously stored tech lists and study speed stay
        // as they were.
        if (param.errorCode == 10000)
        {
            #region 数据清除
            // All three tech lists are emptied before refilling, so the client holds exactly the
            // server's current set.
            Singleton<Globals>.Instance.MGameDataManager.produceTeches.Clear();
            Singleton<Globals>.Instance.MGameDataManager.warTeches.Clear();
            Singleton<Globals>.Instance.MGameDataManager.formationTeches.Clear();
            #endregion

            // Study speed is points per second, for example 30 points over 60 seconds gives 0.5.
            // The casts make this a float division, so a studySpeedSecond of zero yields infinity,
            // or NaN when both values are zero, instead of throwing.
            Singleton<Globals>.Instance.MGameDataManager.techStudySpeed = ((float)param.studySpeedPoint) / ((float)param.studySpeedSecond);
            #region 数据拷贝

            // Each produce, war and formation entry is wrapped in a TechInfo for its own list and
            // also reported to MTeachManager with its type ID and degree, in the order the server
            // lists them.
            foreach (var item in param.produces)
            {
                GameData.TechInfo tech = new GameData.TechInfo(item);
                Singleton<Globals>.Instance.MGameDataManager.produceTeches.Add(tech);
                Singleton<Globals>.Instance.MTeachManager.NewTechnologyEvent(item.technologyTypeId, item.technologyDegree);
            }

            foreach (var item in param.wars)
            {
                GameData.TechInfo tech = new GameData.TechInfo(item);
                Singleton<Globals>.Instance.MGameDataManager.warTeches.Add(tech);
                Singleton<Globals>.Instance.MTeachManager.NewTechnologyEvent(item.technologyTypeId, item.technologyDegree);
            }

            foreach (var item in param.formations)
            {
                GameData.TechInfo tech = new GameData.TechInfo(item);
                Singleton<Globals>.Instance.MGameDataManager.formationTeches.Add(tech);
                Singleton<Globals>.Instance.MTeachManager.NewTechnologyEvent(item.technologyTypeId, item.technologyDegree);
            }

            // hasSendTechnology is cleared only inside the creation callback, so it stays set
            // until the technology window exists and has run UpdateData; the error branch below
            // clears it at once.
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUITechnology>(delegate(GUITechnology gui)
            {
                gui.UpdateData();
                NetSender.Instance.hasSendTechnology =false;
            });
            #endregion
        }
        else
        {
            NetSender.Instance.hasSendTechnology = false;
        }
    }
    #endregion

    #region 快速养成操作HTTP协议
    /// <summary>
    /// 开发树操作
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_TECHNOLOGY_OPERATE_REQ, typeof(GS2C_Technology_Operate_Res))]
    public void ReceiveTechnologyOperate(Packet pak)
    {
        GS2C_Technology_Operate_Res param = (GS2C_Technology_Operate_Res)pak.m_object;
        // On success the response fields are copied into a GameData.Operate_Res for the open
        // technology window. If that window is not open, nothing is applied and NewTechnologyEvent
        // is not raised.
        if (param.errorCode == 10000)
        {        
            GUITechnology mWindow = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITechnology>();
            if (null != mWindow)
            {
                GameData.Operate_Res GameDataRes = new GameData.Operate_Res();
                GameDataRes.technologyTypeId = param.technologyTypeId;
                GameDataRes.technologyDegree = param.technologyDegree;
                GameDataRes.operateType = param.operateType;
                GameDataRes.isMaxDegree = param.isMaxDegree;
                GameDataRes.studyStart = param.studyStart;
                GameDataRes.studySpeedPoint = param.studySpeedPoint;
                GameDataRes.studySpeedSecond = param.studySpeedSecond;
                GameDataRes.studyPoints = param.studyPoints;

                mWindow.ServerOperateResponse(GameDataRes);
                // The tech manager hears about the new degree only after the window has handled
                // the response.
                Singleton<Globals>.Instance.MTeachManager.NewTechnologyEvent(param.technologyTypeId, param.technologyDegree);
            }
        }
        else
        {
            // Any non-success code goes as the raw error code to the open technology window; with
            // no window the failure is dropped.
            GUITechnology mWindow = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITechnology>();
            if (null != mWindow)
            {
                mWindow.ServerOperateResponseFailed(param.errorCode);
            }
        }
    }

    /// <summary>
    /// 开发树加速
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_TECHNOLOGY_ACCELERATE_REQ, typeof(GS2C_Technology_Accelerate_Res))]
    public void ReceiveTechnologyAccelerate(Packet pak)
    {
        GS2C_Technology_Accelerate_Res param = (GS2C_Technology_Accelerate_Res)pak.m_object;
        // Follows the operate handler's pattern for the GUITechAccele window, also carrying
        // consumeData, getData and technologyCurrentDegree. Both the window update and
        // NewTechnologyEvent happen only while that window is open.
        if (param.errorCode == 10000)
        {
            GUITechAccele mWindow = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITechAccele>();
            if (null != mWindow)
            {
                GameData.Accelerate_Res accelerate_res = new GameData.Accelerate_Res();
                accelerate_res.technologyTypeId = param.technologyTypeId;
                accelerate_res.technologyDegree = param.technologyDegree;
                accelerate_res.accelerateType = param.accelerateType;
                accelerate_res.consumeData = param.consumeData;
                accelerate_res.getData = param.getData;
                accelerate_res.isMaxDegree = param.isMaxDegree;
                accelerate_res.studyStart = param.studyStart;
                accelerate_res.studySpeedPoint = param.studySpeedPoint;
                accelerate_res.studySpeedSecond = param.studySpeedSecond;
                accelerate_res.studyPoints = param.studyPoints;
                accelerate_res.technologyCurrentDegree = param.technologyCurrentDegree;
                mWindow.serverAccelerateResponse(accelerate_res);

                Singleton<Globals>.Instance.MTeachManager.NewTechnologyEvent(param.technologyTypeId, param.technologyDegree);
            }
        }
        else
        {
            // Failure codes reach only an open acceleration window; nothing happens without one.
            GUITechAccele mWindow = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITechAccele>();
            if (null != mWindow)
            {
                mWindow.serverAccelerateResponseFailed(param.errorCode);
            }
        }
    }

    /// <summary>
    /// 研发重算
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_TECHNOLOGY_RECOUNT_REQ, typeof(GS2C_Technology_Recount_Res))]
    public void ReceiveTechnologyRecount(Packet pak)
    {
        GS2C_Technology_Recount_Res param = (GS2C_Technology_Recount_Res)pak.m_object;
        // Non-success codes are ignored entirely here, with no window call and no speed change.
        if (param.errorCode == 10000)
        {
            GUITechnology mWindow = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITechnology>();
            // Study speed is refreshed even when the technology window is closed, using the same
            // points-per-second division as ReceiveTechnologyGetTechnology, with the same result
            // on a zero divisor.
            Singleton<Globals>.Instance.MGameDataManager.techStudySpeed = ((float)param.studySpeedPoint) / ((float)param.studySpeedSecond);
            // Each study info entry is passed to the window in order; with no window the loop
            // still walks the list but does nothing.
            foreach (var item in param.studyInfos)
            {
                if (null != mWindow)
                {
                    mWindow.ServerRecountResponse(item);
                }
            }
        }
    }
    #endregion


    #region 卡片强化HTTP协议
    /// <summary>
    /// 强化卡片
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_DOCTRINE_REINFORCE_REQ, typeof(GS2C_Doctrine_Reinforce_Res))]
    public void ReceiveCardReinforce(Packet pak)
    {
        GS2C_Doctrine_Reinforce_Res param = (GS2C_Doctrine_Reinforce_Res)pak.m_object;
        if (param.errorCode == 10000)
        {
            // A request can succeed while the reinforcement itself fails: isSuccessful chooses
            // which of two word-table texts is shown for 3 seconds, and any other error code goes
            // to ShowErrorTips instead.
            if (param.isSuccessful)
            {
                Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(21600012, 3);
            }
            else
            {
                Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(21600043, 3);
            }
        }
        else
        {
            Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(param.errorCode);
        }
        // GUIRadarScan is hidden after every outcome, once the tips have been shown.
        GUIRadarScan.Hide();
    }
    #endregion


    #region 每日奉禄HTTP协议

    /// <summary>
    /// 每日发奉禄, 领取每日奉禄返回
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.GS2C_GRANT_SEND_RES, typeof(GS2C_Grant_Send_Res))]
    public void ReceiveGrantSend(Packet pak)
    {
        GS2C_Grant_Send_Res param = (GS2C_Grant_Send_Res)pak.m_object;
        if (param.errorCode == 10000)
        {
            int money = param.money;
            int oil = param.oil;
            // Money and oil are checked separately, so one response can queue a DailyMoneyReward,
            // a DailyOilReward, both or neither. An amount of zero or less adds nothing.
            if (money > 0)
                Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Add(
                new DailyMoneyReward(string.Empty, string.Empty));
            if (oil > 0)
                Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Add(
                    new DailyOilReward(string.Empty, string.Empty));
        }
        // NotifyRewardCheck runs for every error code, as in the arena check handler.
        _mRewardPublisher.NotifyRewardCheck(param.errorCode);
    }

    /// <summary>
    /// 领取每日金钱（待检）
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_GRANT_GET_MONEY_REQ, typeof(GS2C_Grant_GetMoney_Res))]
    public void ReceiveGrantGetMoney(Packet pak)
    {
        GS2C_Grant_GetMoney_Res param = (GS2C_Grant_GetMoney_Res)pak.m_object;

        if (param.errorCode == 10000)
        {
            int money = param.money;
            Debug.Log("ReceiveGrantGetMoney: money: " + money);
            // A DailyMoneyReward marker is queued only when the reported money is positive;
            // ReceiveGrantReceiveMoney removes one such marker when the money is actually
            // received.
            if (money > 0)
                Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Add(
                new DailyMoneyReward(string.Empty, string.Empty));
        }

        // The check notification goes out for every error code, whether or not a marker was
        // queued.
        _mRewardPublisher.NotifyRewardCheck(param.errorCode);
    }

    /// <summary>
    /// 领取每日原油（待检）
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_GRANT_GET_OIL_REQ, typeof(GS2C_Grant_GetOil_Res))]
    public void ReceiveGrantGetOil(Packet pak)
    {
        GS2C_Grant_GetOil_Res param = (GS2C_Grant_GetOil_Res)pak.m_object;

        if (param.errorCode == 10000)
        {
            // The oil amount is held in a local named money; only whether it is above zero decides
            // if a DailyOilReward marker is queued.
            int money = param.oil;
            Debug.Log("ReceiveGrantGetOil: money: " + money);
            if (money > 0)
                Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Add(
                new DailyOilReward(string.Empty, string.Empty));
        }

        _mRewardPublisher.NotifyRewardCheck(param.errorCode);
    }

    /// <summary>
    /// 领取奉禄返回
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_GRANT_RECEIVE_MONEY_REQ, typeof(GS2C_Grant_ReceiveMoney_Res))]
    public void ReceiveGrantReceiveMoney(Packet pak)
    {
        GS2C_Grant_ReceiveMoney_Res param = (GS2C_Grant_ReceiveMoney_Res)pak.m_object;

        if (param.errorCode == 10000)
        {
            int money = param.money;

            // Word text 22200020 is used as a format string filled with the received money and
            // shown for one second.
            string tipWordtext = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22200020);
            string tip = string.Format(tipWordtext, money);

            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tip, 1f);

            // Removes only the first DailyMoneyReward marker, matched by exact type, then breaks
            // so the changed collection is not enumerated further.
            foreach (RewardPackageData data in Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages)
            {

                if (data.GetType() == typeof(DailyMoneyReward))
                {
                    Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Remove(data);
                    break;
                }
            }

            //update activity gui
            GUIActivity activityGUI = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
            // When the activity window is open, its meirijinqian button is disabled to match the
            // removed marker.
            if (activityGUI != null)
            {
                activityGUI.DictBtn[GUIActivity.BtnType.meirijinqian].btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
        }

        // NotifyRewardReceive runs for every error code, matching the arena reward receive
        // handler.
        _mRewardPublisher.NotifyRewardReceive(param.errorCode);
    }

    /// <summary>
    /// 领取赏金返回
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.C2GS_GRANT_RECEIVE_OIL_REQ, typeof(GS2C_Grant_ReceiveOil_Res))]
    public void ReceiveGrantReceiveOil(Packet pak)
    {
        GS2C_Grant_ReceiveOil_Res param = (GS2C_Grant_ReceiveOil_Res)pak.m_object;

        // Same flow as the money receive handler, but with word text 22200021, the oil amount, the
        // DailyOilReward marker and the meiriyouliao button.
        if (param.errorCode == 10000)
        {
            int money = param.oil;

            string tipWordtext = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22200021);
            string tip = string.Format(tipWordtext, money);

            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tip, 1f);

            foreach (RewardPackageData data in Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages)
            {

                if (data.GetType() == typeof(DailyOilReward))
                {
                    Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Remove(data);
                    break;
                }
            }

            //update activity gui
            GUIActivity activityGUI = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
            if (activityGUI != null)
            {
                activityGUI.DictBtn[GUIActivity.BtnType.meiriyouliao].btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
        }

        _mRewardPublisher.NotifyRewardReceive(param.errorCode);
    }
    #endregion


    #region 经验赏金HTTP协议

    /// <summary>
    /// 经验赏金补充原油HTTP协议返回
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.GS2C_OFTEN_ADD_OIL_RES, typeof(GS2C_Add_Role_Oil_Res))]
    public void ReceiveOftenAddOil(Packet pak)
    {
        GS2C_Add_Role_Oil_Res response = (GS2C_Add_Role_Oil_Res)pak.m_object;

        if (response.errorCode == 10000)
        {
        }
    }
    #endregion


    #region 扫荡HTTP协议
    /// <summary>
    /// 扫荡立即完成
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.RAID_IMMEDIATELY_REQ, typeof(GS2C_Raid_Immediately_Res))]
    public void ReceiveRaidImmediately(Packet pak)
    {
        GS2C_Raid_Immediately_Res response = (GS2C_Raid_Immediately_Res)pak.m_object;

        // Failure codes change nothing here: the copy ID, the drop dictionary and the sweep window
        // are all left alone.
        if (response.errorCode == 10000)
        {
                /* "copyFalls" : [
    {
      "raidNO" : 0,//关卡下标
      "isFinished" : true,//是否通关
      "baseInfo" : {
        "basicContribution" : 0,//基本经验奖励
        "basicMoney" : 0,//基本金钱奖励
        "technology" : 0//获得研究点
      },
      "npcFalls" : [
        {
          "npcNO" : 0,//NPC下标
          "baseInfo" : {
            "basicExp" : 0//基本经验奖励
          },
          "items" : [//掉落的卡片
            {
              "itemId" : 0,//物品ID
              "packType" : 0,//packType
              "serialNumber" : 0,//packId
              "isSale" : false,//是否已卖
              "amount" : 0//数量
            }
          ]
        }
      ]
    }
  ]} */

            Singleton<Globals>.Instance.MCopySweepManager.CopyID = response.copyId;
            // The shared sweep dictionary is updated in place and not cleared, so entries for raid
            // indexes absent from this response stay as they were, while listed indexes are
            // replaced whole.
            System.Collections.Generic.SortedDictionary<int, CopySweepData.SingleCopyData> copyFalls =
                Singleton<Globals>.Instance.MCopySweepManager._copySweepData.DictSingleCopyData;
            // Each raid level becomes a SingleCopyData keyed by raidNO, holding its base info and
            // a dictionary of battles keyed by npcNO, each with its list of dropped items.
            foreach (var item in response.copyFalls)
            {
                CopySweepData.SingleCopyData data = new CopySweepData.SingleCopyData();
                data.isFinished = item.isFinished;
                data.copyIndex = item.raidNO;
                data.CopyBaseInfo = new CopySweepData.BaseInfo();
                data.CopyBaseInfo.basicContribution = item.baseInfo.basicContribution;
                data.CopyBaseInfo.basicMoney = item.baseInfo.basicMoney;
                data.CopyBaseInfo.teachnology = item.baseInfo.technology;
                foreach (var item1 in item.npcFalls)
                {
                    CopySweepData.SingleBattleData data1 = new CopySweepData.SingleBattleData();
                    data1.battleIndex = item1.npcNO;
                    data1.battleBaseInfo = new CopySweepData.BaseInfo();
                    data1.battleBaseInfo.basicExp = item1.baseInfo.basicExp;
                    foreach (var item2 in item1.items)
                    {
                        CopySweepData.ItemInfo data2 = new CopySweepData.ItemInfo();
                        data2.amount = item2.amount;
                        data2.itemId = item2.itemId;
                        data2.packType = item2.packType;
                        data2.serialNumber = item2.serialNumber;
                        data2.isSale = item2.isSale;
                        // Unsold items are looked up in the inventory by pack type, cast to
                        // ItemSlotType, and serial number. Sold ones get a fresh ItemData built
                        // from config: an item with isSale true and itemId 5 gets a new
                        // ItemBasicData whose LogicID is 5 before FillDataFromConfig runs.
                        if (!data2.isSale)
                            data2.mItemData = ItemDataManager.Instance.GetItemData((ItemSlotType)data2.packType, data2.serialNumber).MItemData;
                        else
                        {
                            data2.mItemData = new ItemData();
                            data2.mItemData.BasicData = new ItemBasicData();
                            data2.mItemData.BasicData.LogicID = data2.itemId;
                            data2.mItemData.BasicData.FillDataFromConfig();
                        }
                        data1.listBattleItemInfo.Add(data2);
                    }
                    data.dictSingleBattleData[data1.battleIndex] = data1;
                }
                // The SortedDictionary indexer overwrites an existing key, so a repeated raidNO
                // replaces the earlier level instead of throwing, and levels stay ordered by
                // index.
                copyFalls[data.copyIndex] = data;
            }
            // The sweep window, if open, is told only after the dictionary is filled, so it reads
            // the complete data.
            GUICopySweep sweepWin = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUICopySweep>();
            if (null != sweepWin)
            {
                sweepWin.ResponseSweepImmediate();
            }
        }
    }

    /// <summary>
    /// 请求扫荡
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler( PacketOpcode.C2GS_RAID_START_REQ, typeof( GS2C_Raid_Start_Res ) )]
    public void ReceiveRaidStart(Packet pak)
    {
        GS2C_Raid_Start_Res response = ( GS2C_Raid_Start_Res )pak.m_object;

        if ( response.errorCode == 10000 )
        {
            // Copy ID, remaining seconds and begin time are stored before TimerStart, so the timer
            // begins from the server's values; a failure code leaves the timer untouched.
            Singleton<Globals>.Instance.MCopySweepManager.CopyID = response.copyId;
            Singleton<Globals>.Instance.MCopySweepManager.TimeLeft = response.overageSecond;
            Singleton<Globals>.Instance.MCopySweepManager.BeginTime = response.beginTime;

            Singleton<Globals>.Instance.MCopySweepManager.TimerStart();
        }
    }

    /// <summary>
    /// 扫荡结束
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler( PacketOpcode.C2GS_RAID_STOP_REQ, typeof( GS2C_Raid_Stop_Res ) )]
    public void ReceiveRaidEnd(Packet pak)
    {
        GS2C_Raid_Stop_Res response = ( GS2C_Raid_Stop_Res )pak.m_object;

        if ( response.errorCode == 10000 )
        {
            Debug.Log( "收到 ReceiveRaidEnd 协议" );
            // The finished count, begin time, copy ID, remaining seconds and finish flag are
            // stored before the drops are merged.
            Singleton<Globals>.Instance.MCopySweepManager.AlreadyNumber = response.alreadyNumber;
            Singleton<Globals>.Instance.MCopySweepManager.BeginTime = response.beginTime;
            Singleton<Globals>.Instance.MCopySweepManager.CopyID = response.copyId;
            Singleton<Globals>.Instance.MCopySweepManager.TimeLeft = response.overageSecond;
            Singleton<Globals>.Instance.MCopySweepManager.IsSweepNormalFinish = response.isFinished;

            /* "copyFalls" : [
    {
      "raidNO" : 0,//关卡下标
      "isFinished" : true,//是否通关
      "baseInfo" : {
        "basicContribution" : 0,//基本经验奖励
        "basicMoney" : 0,//基本金钱奖励
        "technology" : 0//获得研究点
      },
      "npcFalls" : [
        {
          "npcNO" : 0,//NPC下标
          "baseInfo" : {
            "basicExp" : 0//基本经验奖励
          },
          "items" : [//掉落的卡片
            {
              "itemId" : 0,//物品ID
              "packType" : 0,//packType
              "serialNumber" : 0,//packId
              "isSale" : false,//是否已卖
              "amount" : 0//数量
            }
          ]
        }
      ]
    }
  ]} */

            System.Collections.Generic.SortedDictionary<int, CopySweepData.SingleCopyData> copyFalls =
                Singleton<Globals>.Instance.MCopySweepManager._copySweepData.DictSingleCopyData;
            // Same merge as in ReceiveRaidImmediately: listed raid indexes are replaced with new
            // objects, other indexes are kept.
            foreach(var item in response.copyFalls)
            {
                CopySweepData.SingleCopyData data = new CopySweepData.SingleCopyData();
                data.isFinished = item.isFinished;
                data.copyIndex = item.raidNO;
                data.CopyBaseInfo = new CopySweepData.BaseInfo();
                data.CopyBaseInfo.basicContribution = item.baseInfo.basicContribution;
                data.CopyBaseInfo.basicMoney = item.baseInfo.basicMoney;
                data.CopyBaseInfo.teachnology = item.baseInfo.technology;
                foreach(var item1 in item.npcFalls)
                {
                    CopySweepData.SingleBattleData data1 = new CopySweepData.SingleBattleData();
                    data1.battleIndex = item1.npcNO;
                    data1.battleBaseInfo = new CopySweepData.BaseInfo();
                    data1.battleBaseInfo.basicExp = item1.baseInfo.basicExp;
                    foreach(var item2 in item1.items)
                    {
                        CopySweepData.ItemInfo data2 = new CopySweepData.ItemInfo();
                        data2.amount = item2.amount;
                        data2.itemId = item2.itemId;
                        data2.packType = item2.packType;
                        data2.serialNumber = item2.serialNumber;
                        data2.isSale = item2.isSale;
                        if(!data2.isSale)
                            data2.mItemData = ItemDataManager.Instance.GetItemData((ItemSlotType)data2.packType, data2.serialNumber).MItemData;
                        else
                        {
                            data2.mItemData = new ItemData();
                            data2.mItemData.BasicData = new ItemBasicData();
                            data2.mItemData.BasicData.LogicID = data2.itemId;
                            data2.mItemData.BasicData.FillDataFromConfig();
                        }
                        data1.listBattleItemInfo.Add(data2);
                    }
                    data.dictSingleBattleData[data1.battleIndex] = data1;
                }
                copyFalls[data.copyIndex] = data;
            }

            // TimerEnd runs on both branches, so the sweep timer stops whatever the error code.
            Singleton<Globals>.Instance.MCopySweepManager.TimerEnd();
        }
        else
        {
            Singleton<Globals>.Instance.MCopySweepManager.TimerEnd();
        }
    }

    /// <summary>
    /// 获取扫荡
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler( PacketOpcode.C2GS_RAID_GETRAID_REQ, typeof( GS2C_Raid_GetRaid_Res ) )]
    public void ReceiveGetRaid(Packet pak)
    {
        GS2C_Raid_GetRaid_Res response = ( GS2C_Raid_GetRaid_Res )pak.m_object;
        // The error code is logged through LogError on every response, success or not.
        Debug.LogError( "GS2C_Raid_GetRaid_Res 协议返回， 错误码为 ： " + response.errorCode );
        if ( response.errorCode == 10000 )
        {
            Singleton<Globals>.Instance.MCopySweepManager.CopyID = response.copyId;

            // Status picks the action: 1 leaves state as it is, 3 only stops the timer, and 2
            // merges progress, then ends or refreshes the timer; any other value does nothing. The
            // window block after the switch runs for every status.
            switch ( response.status )
            {
                case 1:
                    /*1.没在扫荡
                        应该在请求之前检查是否正在扫荡 防止该情况出现*/
                    break;
                case 3:
                    Singleton<Globals>.Instance.MCopySweepManager.TimerEnd();
                    break;
                case 2:
                    Singleton<Globals>.Instance.MCopySweepManager.AlreadyNumber = response.alreadyNumber;
                    // Server and client remaining seconds are logged side by side, and the server
                    // value replaces TimeLeft only when ShowSweepUI is set. For example, server
                    // 120 and client 118 log as 120:118, and TimeLeft stays 118 unless the window
                    // is about to open.
                    int serverT = response.overageSecond;
                    int clientT = Singleton<Globals>.Instance.MCopySweepManager.TimeLeft;
                    Debug.LogError( "服务器时间： " + serverT + ":" + clientT );
                    if (Singleton<Globals>.Instance.MCopySweepManager.ShowSweepUI)
                    {
                        Singleton<Globals>.Instance.MCopySweepManager.TimeLeft = response.overageSecond;
                    }
                    Singleton<Globals>.Instance.MCopySweepManager.IsSweepNormalFinish = response.isFinished;

                    System.Collections.Generic.SortedDictionary<int, CopySweepData.SingleCopyData> copyFalls =
                        Singleton<Globals>.Instance.MCopySweepManager._copySweepData.DictSingleCopyData;
                    foreach(var item in response.copyFalls)
                    {
                        CopySweepData.SingleCopyData data = null;
                        // Unlike the start and end handlers, an existing SingleCopyData is reused:
                        // a raidNO seen before keeps its object and earlier battles, and only the
                        // battles listed now are overwritten by npcNO. A new raidNO gets a fresh
                        // entry first.
                        if ( !copyFalls.ContainsKey( item.raidNO ) )
                        {
                            copyFalls[ item.raidNO ] = new CopySweepData.SingleCopyData();
                            data = copyFalls[ item.raidNO ];
                        }
                        else
                        {
                            data = copyFalls[ item.raidNO ];
                        }
                        data.isFinished = item.isFinished;
                        data.copyIndex = item.raidNO;
                        Debug.LogError( "副本 index : " + item.raidNO );
                        // Base info is replaced with a new object each time, so it reflects only
                        // the latest response for that level.
                        data.CopyBaseInfo = new CopySweepData.BaseInfo();
                        data.CopyBaseInfo.basicContribution = item.baseInfo.basicContribution;
                        data.CopyBaseInfo.basicMoney = item.baseInfo.basicMoney;
                        data.CopyBaseInfo.teachnology = item.baseInfo.technology;

                        if ( null != item.npcFalls && item.npcFalls.Count > 0 )
                        {
                            Debug.LogError( "本次有战斗数据返回 " );
                        }

                        foreach ( var item1 in item.npcFalls )
                        {
                            CopySweepData.SingleBattleData data1 = new CopySweepData.SingleBattleData();
                            data1.battleIndex = item1.npcNO;
                            Debug.LogError( "战斗 index : " + item1.npcNO );
                            data1.battleBaseInfo = new CopySweepData.BaseInfo();
                            data1.battleBaseInfo.basicExp = item1.baseInfo.basicExp;
                            foreach(var item2 in item1.items)
                            {
                                CopySweepData.ItemInfo data2 = new CopySweepData.ItemInfo();
                                data2.amount = item2.amount;
                                data2.itemId = item2.itemId;
                                data2.packType = item2.packType;
                                data2.serialNumber = item2.serialNumber;
                                data2.isSale = item2.isSale;
                                // Items are resolved the same way as in the other sweep handlers:
                                // inventory lookup when unsold, a config-filled ItemData by itemId
                                // when sold.
                                if(!data2.isSale)
                                    data2.mItemData = ItemDataManager.Instance.GetItemData((ItemSlotType)data2.packType, data2.serialNumber).MItemData;
                                else
                                {
                                    data2.mItemData = new ItemData();
                                    data2.mItemData.BasicData = new ItemBasicData();
                                    data2.mItemData.BasicData.LogicID = data2.itemId;
                                    data2.mItemData.BasicData.FillDataFromConfig();
                                }
                                data1.listBattleItemInfo.Add(data2);
                            }

                            data.dictSingleBattleData[data1.battleIndex] = data1;
                        }
                    }
                    // A finished sweep stops the timer; an unfinished one calls TimerRefresh
                    // instead.
                    if(response.isFinished)
                    {
                        Singleton<Globals>.Instance.MCopySweepManager.TimerEnd();
                    }
                    else
                    {
                        Singleton<Globals>.Instance.MCopySweepManager.TimerRefresh();
                    }
                    break;
                default:
                    break;

            }

            if (Singleton<Globals>.Instance.MCopySweepManager.ShowSweepUI)
            {
                // ShowSweepUI is cleared before the window is created, so only this response opens
                // it. TimerStart runs in the callback once the window exists, and this also
                // happens after a status 3 TimerEnd if the flag was set.
                Singleton<Globals>.Instance.MCopySweepManager.ShowSweepUI =false;
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUICopySweep>(delegate(GUICopySweep gui)
                {
                    Singleton<Globals>.Instance.MCopySweepManager.TimerStart();
                });
            }
        }
        else
        {
            // Any non-success code stops the timer without opening the window, and ShowSweepUI
            // stays set.
            Singleton<Globals>.Instance.MCopySweepManager.TimerEnd();
        }
    }
    #endregion
}
