/*
 * A Unity component that holds the new-player package data, the discount package data and the hint
 * manager, creating all three in Awake.
 */
using UnityEngine;
using System;
using Engine.Utility;
using Object = UnityEngine.Object;

/// <summary>
/// 管理众多数据
/// </summary>
public class GUIDataManager : MonoBehaviour
{

    /// <summary>
    /// 使用新手礼包数据
    /// </summary>
    public NewPalyerPakeageData mNewPalyerPakeageData;

    /// <summary>
    /// Hint管理器
    /// </summary>
    public HintMsgManager HintMsgMgr;

    /// <summary>
    /// 优惠包数据
    /// </summary>
    public IngotExData mIngotExData;

    public GUIDataManager()
    {
    }

    /// <summary>
    /// Unity calls Awake when the component loads, so the three fields stay null until it has run.
    /// </summary>
    void Awake()
    {
        mNewPalyerPakeageData = new NewPalyerPakeageData();

        mIngotExData = new IngotExData();

        HintMsgMgr = new HintMsgManager();
    }
}
