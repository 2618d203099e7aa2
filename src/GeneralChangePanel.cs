/*
 * Lists the player's generals as a scrollable row of thumbnail check buttons and shows the
 * selected general's details, stats, skill and held ship. It also lets the player appoint that
 * general to, or remove them from, the warship shown in the parent GUIShipInfo window. A selection
 * comes from a click or from the list snapping to an item, and both go through SelectTheAvatar,
 * which sets CurrGLData and the appoint button label. The thumbnail slots are stored in the order
 * the general dictionary is enumerated, and updating and scrolling depend on that order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GeneralChangePanel : RoleBasePanel
{
    public UnityEngine.GameObject ThumbAvatarTP;
    public UIScrollList AvatarScrollList;

    public SpriteText NameText;
    public AttributeIcon GLProfession;
    public SpriteText GLDescText;
    public SpriteText LevelText;
    public SpriteText HoldShipNameText;

    public Transform GLCommand;
    public Transform GLValiant;
    public Transform GLIntelligence;
    public Transform GLSkill;
    public UIButton AppointBtn;

    /// 任命将领
    [HideInInspector]
    public string WordAppoint = string.Empty;
    /// 离开
    [HideInInspector]
    public string WordLeave = string.Empty;

    [HideInInspector]
    public GeneralData CurrGLData;

    /// <summary>
    /// One entry per thumbnail, in the enumeration order of the general list at the time the list
    /// was built.
    /// </summary>
    private List<GeneralMainPanel.GLAvatarSlot> glAvatarSlots = new List<GeneralMainPanel.GLAvatarSlot>();
    private GeneralMainPanel.GLPropSlot glCommandSlot;
    private GeneralMainPanel.GLPropSlot glValiantSlot;
    private GeneralMainPanel.GLPropSlot glIntelligenceSlot;
    private GeneralMainPanel.GLSkillSlot glSkillSlot;

    /// <summary>
    /// The thumbnail that is checked now, or null when none is selected; UpdateGeneralGUI skips the
    /// compare and label step while it is null.
    /// </summary>
    private UICheckButton selectAvatrBtn;

    protected override void Awake()
    {
        base.Awake();

        // The thumbnail template is needed to build the list, so a missing one fails at startup.
        if (null == ThumbAvatarTP)
        {
            throw new MissingReferenceException("No assign a ThumbAvatarTP");
        }
        glCommandSlot = new GeneralMainPanel.GLPropSlot(GLCommand);
        glValiantSlot = new GeneralMainPanel.GLPropSlot(GLValiant);
        glIntelligenceSlot = new GeneralMainPanel.GLPropSlot(GLIntelligence);
        glSkillSlot = new GeneralMainPanel.GLSkillSlot(GLSkill);

        // 任命将领
        AppointBtn.SetValueChangedDelegate((IUIObject obj) => 
        {
			// The mode is read from the button's current label, which SelectTheAvatar and
			// UpdateGeneralGUI set to WordAppoint or WordLeave.
			if(AppointBtn.Text.Equals(WordAppoint))
			{
				if(null != GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData && CurrGLData != null)
				{
					int wid = GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData.WarShipID;
	                // -1 means the general holds no ship, so one request assigns them. Otherwise
	                // they are first removed from their old ship with -1 and then assigned, in
	                // that order. Example: a general on ship 7 appointed to ship 9 sends (7, -1)
	                // then (9, id).
	                if (CurrGLData.HoldWarshipID == -1)
	                {
	                    NetSender.Instance.RequestChangeWarshipGeneral(wid, CurrGLData.GeneralID);
	                }
	                else
	                {
	                    NetSender.Instance.RequestChangeWarshipGeneral(CurrGLData.HoldWarshipID, -1);
	                    NetSender.Instance.RequestChangeWarshipGeneral(wid, CurrGLData.GeneralID);
	                }
				}
            }
			else if(AppointBtn.Text.Equals(WordLeave))
			{
				if(null != GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData && CurrGLData != null)
				{
					// Passing -1 as the general empties the general post of the shown ship.
					int wid = GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData.WarShipID;
					/// -1 辞官
                    NetSender.Instance.RequestChangeWarshipGeneral(wid, -1);
				}
			}
        });
        AvatarScrollList.AddItemSnappedDelegate(((IUIListObject item) =>
        {
            // The snapped container's first child is the thumbnail made by CreateThumbAvatar, so
            // snapping selects it the same way a click does.
            Transform tr = item.transform.GetChild(0);
            IUIObject selectObj = tr.GetComponent<UICheckButton>() as IUIObject;
            SelectTheAvatar(selectObj);
        }));

		// 初始化文本
		if(null != Singleton<Globals>.Instance.MDataTableManager)
		{
			// The labels are loaded last; if the table manager is null, both stay empty strings.
			WordAppoint = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600033);
			WordLeave = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600034);
		}
    }

    private void OnDestroy()
    {
        CurrGLData = null;
    }

    public override void UpdateGUI()
    {
        // The first show builds the list. Later shows refresh the thumbnails and redraw
        // CurrGLData, which must be set by then because UpdateGeneralGUI reads it without a null
        // check.
        if (IsNeedCreate)
        {
            IsNeedCreate = false;
            CreateThumbAvatarList();
        }
        else
        {
            UpdateThumbAvatarList();
            UpdateGeneralGUI(CurrGLData);
		}
	}

    public override void HideGUI()
    {
        // Unchecking and clearing the selection makes the next UpdateGeneralGUI skip the compare
        // and label step until a thumbnail is picked again.
        if (null != selectAvatrBtn)
        {
            selectAvatrBtn.Checked = false;
        }
        selectAvatrBtn = null;
    }

    /// <summary>
    /// 外部调用  滚动滚动条到指定的具体对象
    /// </summary>
    /// <param name="glData"></param>
    public void ScrollToAvatar(GeneralData glData)
    {
        // The index is the general's position in dictionary enumeration order, the order
        // CreateThumbAvatarList added items in. If no ID matches, it ends at the number of
        // generals.
        int itemIndex = 0;
        Dictionary<int, GeneralData> list = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetGeneralDataList();
        foreach (GeneralData data in list.Values)
        {
            if (data.GeneralID == glData.GeneralID)
            {
                break;
            }
            ++itemIndex;
        }

        AvatarScrollList.ScrollToItem(itemIndex, 0.3f);
    }

    private void UpdateGeneralGUI(GeneralData data)
    {
		NameText.Text = data.GetDisplayName();
        LevelText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600032) + ":" + data.BasicData.Level;
        // A ship is looked up only when one is held; -1 hides the ship name.
        if (data.HoldWarshipID != -1)
        {
			HoldShipNameText.Hide(false);
            WarshipData wshipdata = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(data.HoldWarshipID);
            HoldShipNameText.Text = wshipdata.BasicData.Name.ToString();
        }
        else
        {
            HoldShipNameText.Hide(true);
        }

        /// 将领职业
        GLProfession.AttributeName = data.BasicData.ProfessionName;
        GLProfession.UpdateAttributeName();
        if (data.BasicData.Profession == EGeneralProfession.ALL_ADAPTED)
        {
            GLProfession.AttriType = AttributeIcon.AttributeType.AllGeneral;
        }
        else if (data.BasicData.Profession == EGeneralProfession.CARRIER_GENERAL)
        {
            GLProfession.AttriType = AttributeIcon.AttributeType.CVGeneral;
        }
        else if (data.BasicData.Profession == EGeneralProfession.SURFACE_SHIP_GENERAL)
        {
            GLProfession.AttriType = AttributeIcon.AttributeType.FireGeneral;
        }
        else if (data.BasicData.Profession == EGeneralProfession.SUBMARINE_GENERAL)
        {
            GLProfession.AttriType = AttributeIcon.AttributeType.SSGeneral;
        }
        GLProfession.UpdateAttributeTypeIcon();
        // 判断是否是主角将领
        if (data.BasicData.IsAdmiral)
        {
            PlayerData mActorData = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            string desc = String.Format(data.BasicData.Biography, data.BasicData.Name, string.Empty);
            GLDescText.Text = desc;
        }
        else
        {
            GLDescText.Text = data.BasicData.Biography;
        }

        glCommandSlot.UpdatePropData(GeneralMainPanel.GLPropType.Command, data.PropertyData.Command.ToString());
        glValiantSlot.UpdatePropData(GeneralMainPanel.GLPropType.Valiant, data.PropertyData.Valiant.ToString());
        glIntelligenceSlot.UpdatePropData(GeneralMainPanel.GLPropType.Intelligence, data.PropertyData.Intelligence.ToString());

        UpdateGLSkill(data);

        // 比较
        if (null != selectAvatrBtn)
        {
            bool visible = GetGUIParentInst<GUIShipInfo>().IsChildPanelVisible(GUIShipInfo.ChildPanelType.ShipMain);
            if (visible)
            {
                GetGUIParentInst<GUIShipInfo>().ShipMainPanel.UpdateCompareGL(CurrGLData);
            }
            if (GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData == null || GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData.WarShipID != CurrGLData.HoldWarshipID)
            {
                AppointBtn.Text = WordAppoint;
            }
            else
            {
                AppointBtn.Text = WordLeave;
            }
        }
    }

    private void CreateThumbAvatarList()
    {
        // Both the slot list and the scroll list are emptied so that glAvatarSlots indices again
        // match the list items.
        glAvatarSlots.Clear();
        AvatarScrollList.ClearList(true);

        int itemIndex = 0;
        Dictionary<int, GeneralData> list = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetGeneralDataList();
        foreach (GeneralData data in list.Values)
        {
            // Each thumbnail is wrapped in a container named by its index before it is added to
            // the scroll list.
            UnityEngine.GameObject containerGO = new UnityEngine.GameObject("Container" + itemIndex);
            UIListItemContainer container = containerGO.AddComponent<UIListItemContainer>();

            UnityEngine.GameObject obj = CreateThumbAvatar(data);
            obj.name = itemIndex.ToString();
            container.MakeChild(obj);
            ++itemIndex;

            AvatarScrollList.AddItem(container);
        }

        AvatarScrollList.ScrollToItem(0, 0f);
    }

    private void UpdateThumbAvatarList()
    {
        int itemIndex = 0;
        Dictionary<int, GeneralData> list = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetGeneralDataList();
        foreach (GeneralData data in list.Values)
        {
            // Slots are matched to generals by position. Generals beyond the built slots are not
            // shown until the list is built again.
            if (itemIndex >= glAvatarSlots.Count)
            {
                break;
            }
            glAvatarSlots[itemIndex].UpdateGeneraAvatar(data);
            ++itemIndex;
        }
    }

    private void UpdateGLSkill(GeneralData data)
    {
        glSkillSlot.UpdateSkillData(data);
    }

    #region ThumbAvatar...........................
    private UnityEngine.GameObject CreateThumbAvatar(GeneralData data)
    {
        UnityEngine.GameObject obj = Instantiate(ThumbAvatarTP, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
        obj.name = data.BasicData.Name;
        obj.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -1f);
        UICheckButton button = obj.GetComponent<UICheckButton>();
        // The GeneralData is stored on the button so SelectTheAvatar can read it back as
        // CurrGLData.
        button.Data = data;
        button.SetValueChangedDelegate(OnClickThumbAvatar);

        GeneralMainPanel.GLAvatarSlot avatar = new GeneralMainPanel.GLChangeAvatarSlot(obj.transform);
        avatar.UpdateGeneraAvatar(data);
        glAvatarSlots.Add(avatar);

        return obj;
    }

    private void OnClickThumbAvatar(IUIObject obj)
    {
        SelectTheAvatar(obj);
    }

    private void SelectTheAvatar(IUIObject obj)
    {
        // Only one thumbnail stays checked: the previous one is unchecked before the new one is
        // checked.
        if (null != selectAvatrBtn)
        {
            selectAvatrBtn.Checked = false;
        }
        selectAvatrBtn = (UICheckButton)obj;
        selectAvatrBtn.Checked = true;
        CurrGLData = selectAvatrBtn.Data as GeneralData;
        UpdateGeneralGUI(CurrGLData);
        GetGUIParentInst<GUIShipInfo>().ShipMainPanel.UpdateCompareGL(CurrGLData);

        // Leave is offered only when a ship is shown and it is the one this general already holds;
        // in every other case the label is Appoint.
        if (GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData != null && GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData.WarShipID == CurrGLData.HoldWarshipID)
        {
            AppointBtn.Text = WordLeave;
        }
        else
        {
            AppointBtn.Text = WordAppoint;
        }
    }
    #endregion
}
