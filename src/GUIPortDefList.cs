/*
 * Lists the ports available for port defense as radio buttons in a scroll list and sends a
 * create-team request for the selected port. InitView runs from Awake only in play mode. It
 * locates child widgets by name under "CustomRoot" and wires the OK button. InitPortsAccessData
 * rebuilds the list from server port info and preselects the first port's id. RadioBtnDeleaget
 * keeps a single radio selected and records its port id. ButtonUpDelegate reads the button's
 * EBtnType and, on OK, requests a team for the recorded port.
 */
using UnityEngine;
using System.Collections.Generic;
using sg;

public class GUIPortDefList : GUIWindow
{
    #region member
    private Transform _mPortDefListUI;

    public GameObject listItemPreb;
    private UIScrollList portScrollList;
    /// <summary>
    /// Port id the OK button sends; it is set from the first listed port and changed by radio
    /// selection.
    /// </summary>
    private int prCreatePortID;


    /// <summary>
    /// All radios currently in the list, used to clear the others when one is selected.
    /// </summary>
    private List<UIRadioBtn>   listRadio      = new List<UIRadioBtn>();
    #endregion

    #region interface func
    protected override void Awake()
    {
        base.Awake();
        // 检测运行环境
        if (!Application.isPlaying)
            return;
        InitView();
    }

    public override void InitializeGUI()
    {
        if (_mIsLoaded)
        {
            return;
        }

        _mIsLoaded = true;
        _mPortDefListUI = gameObject.transform;
        _mPortDefListUI.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mPortDefListUI.localPosition = new Vector3(0, 0, 200.0f);
        GUILevel = 8;
    }
    #endregion

    #region tool func
    /// <summary>
    /// Child object names must match exactly, since each Find result is dereferenced without a null
    /// check.
    /// </summary>
    public void InitView()
    {
        Transform customRoot = transform.Find("CustomRoot");

        SpriteText spPort = customRoot.Find("SpriteTextPort").GetComponent<SpriteText>();
        spPort.Text = GUIFontColor.NewColor6H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400035);

        SpriteText spFlus = customRoot.Find("SpriteTextFlourish").GetComponent<SpriteText>();
        spFlus.Text = GUIFontColor.NewColor6H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400036);

        portScrollList = customRoot.Find("ScrollList").GetComponent<UIScrollList>();

        UIButton btnOK = customRoot.Find("ButtonOK").GetComponent<UIButton>();
        btnOK.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400025);
        // The button's Data holds its EBtnType, which ButtonUpDelegate switches on.
        btnOK.Data = EBtnType.btnOk;
        btnOK.SetValueChangedDelegate(ButtonUpDelegate);
    }

    /// <summary>
    /// Clears the existing rows and radios, then creates one row per port. Each row is a radio
    /// prefab placed inside a new container object, slightly in front at z = -0.1. Port name and
    /// level requirement come from the sea area config for the port id.
    /// </summary>
    public void InitPortsAccessData( List<GS2C_PortDefense_Get_Ports_Res.Port_Info> listPorts)
    {
        portScrollList.ClearList(true);
        listRadio.Clear();

        bool isFirst = true;

        foreach (GS2C_PortDefense_Get_Ports_Res.Port_Info info in listPorts)
        {
            GameObject parent = new GameObject("container");
            UIListItemContainer container = parent.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;

            GameObject go = Object.Instantiate(listItemPreb) as GameObject;
            UIRadioBtn radio = go.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
            
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(0, 0, -0.1f);

            SpriteText names = go.transform.Find("Name").GetComponent(typeof(SpriteText)) as SpriteText;
            SpriteText flourish = go.transform.Find("Flourish").GetComponent(typeof(SpriteText)) as SpriteText;
            SpriteText level = go.transform.Find("Level").GetComponent(typeof(SpriteText)) as SpriteText;

            SeaAreaConfig.SeaAreaObject seaObj;
            Singleton<Globals>.Instance.MDataTableManager.GetConfig<SeaAreaConfig>().GetSeaAreaElement(info.portID, out seaObj);
            names.Text = GUIFontColor.White + Singleton<Globals>.Instance.MDataTableManager.GetWordText(seaObj.PortNameID);
            flourish.Text = GUIFontColor.NewColor9H + info.flourish + "";

            string qItem = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400045), seaObj.LevelRequire);
            level.Text = GUIFontColor.NewColor1H + qItem;

            radio.Data = info.portID;
            radio.SetValueChangedDelegate(RadioBtnDeleaget);
            listRadio.Add(radio);

            portScrollList.AddItem(parent);
            
            /** 一些纠错处理 **/
            if( isFirst )
            {
                isFirst = false;
                prCreatePortID = info.portID;
            }
        }

        portScrollList.ScrollToItem(0, 0);
    }

    /// <summary>
    /// Acts only when a radio turns on. It switches every other radio in listRadio off by hand and
    /// stores the selected radio's port id.
    /// </summary>
    public void RadioBtnDeleaget(IUIObject obj)
    {
        UIRadioBtn btnRadio = obj as UIRadioBtn;

        if( null == btnRadio ) return;

        bool bDown = btnRadio.Value;                    //当前值
        if( false == bDown ) return;

        foreach( UIRadioBtn radio in listRadio )
        {
            if( radio != btnRadio ) radio.Value = false;
        }

        prCreatePortID = (int)(btnRadio.Data);
    }

    public void ButtonUpDelegate(IUIObject obj)
    {
        // The sender's Data must hold an EBtnType; it is read through the IEZDragDrop interface.
        EBtnType eType = (EBtnType)(((IEZDragDrop)obj).Data);

        switch( eType )
        {
            case EBtnType.btnOk:
                {
                    NetSender.Instance.ReqPortDefCreateTeam(prCreatePortID);
                }
                break;
            default:
                break;
        }
    }

    #endregion

    #region enum define
    public enum EBtnType
    { 
        btnOk,
    }
    #endregion
}
