/*
 * Wraps one sea area: its ID and localized name from the sea-area config, the PortData for that
 * area, and copy data. UpdateFromServerData and FillDataFromConfig both look the area up in
 * SeaAreaConfig and change nothing past the ID when the lookup fails. On success they resolve the
 * name and then hand off to the port, whose ID is the same number as SeaAreaID.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 整合海区、港口和副本数据；比sea_port封装了更多信息
/// </summary>
public class SeaAreaData
{
    #region 公有成员变量定义
    /// <summary>
    /// 海域ID
    /// </summary>
    public int SeaAreaID;
    /// <summary>
    /// 海域名称ID
    /// </summary>
    public int SeaAreaNameID;
    /// <summary>
    /// 海域名称
    /// </summary>
    public string SeaAreaName;
    /// <summary>
    /// 港口数据
    /// </summary>
    public PortData MPortData = new PortData();
    /// <summary>
    /// 当前访问副本
    /// </summary>
    public CopyData MCurrentCopyData = new CopyData();
    /// <summary>
    /// 副本数据列表
    /// </summary>
    public Dictionary<int, CopyData> MCopyDataList = new Dictionary<int, CopyData>();
    #endregion

    #region 静态成员变量定义
    static public int INVALID_ID = -1;
    #endregion

    #region 公有成员函数定义
    /// <summary>
    /// 由GS数据更新该对象
    /// </summary>
    /// <param name="source">GS数据</param>

    public void UpdateFromServerData(sg.Sea_Port source)
    {
        SeaAreaConfig mConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SeaAreaConfig>();
        SeaAreaConfig.SeaAreaObject mObj = null;

        SeaAreaData handlingData = this;

        handlingData.SeaAreaID = source.seaId;

        // A failed lookup returns before MPortData is updated, so the port keeps its old data even
        // though SeaAreaID has already changed.
        bool isSuc = mConfig.GetSeaAreaElement(handlingData.SeaAreaID, out mObj);
        if (!isSuc)
        {
            return;
        }
        handlingData.SeaAreaNameID = mObj.SeaAreaNameID;
        handlingData.SeaAreaName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(handlingData.SeaAreaNameID);

        handlingData.MPortData.UpdateFromServerData(source);
    }

    public void FillDataFromConfig()
    {
        SeaAreaConfig mConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SeaAreaConfig>();
        SeaAreaConfig.SeaAreaObject mObj = null;

        bool isSuc = mConfig.GetSeaAreaElement(SeaAreaID, out mObj);
        if (!isSuc)
        {
            return;
        }

        SeaAreaNameID = mObj.SeaAreaNameID;
        SeaAreaName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(SeaAreaNameID);

        // The port is keyed by the sea area's own ID. This assignment must come before
        // MPortData.FillDataFromConfig, which reads PortID.
        MPortData.PortID = SeaAreaID;
        MPortData.FillDataFromConfig();
    }
    #endregion
}
