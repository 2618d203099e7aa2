/*
 * Shows one general's sheet: name, level, profession icon, stats, experience bar, skill and six
 * equipment slots. It lets the player pick an equipped slot to compare against the item selected
 * in the bag. Slots are keyed by location IDs 1 to 6 in three dictionaries: buttons, icon data
 * rebuilt on each UpdateGUI, and the sprite names for empty slots. Selecting a slot writes
 * EquipSideSelected on the GUIGeneralInfo window, which the bag panel's take-off button reads, and
 * it sets the bag panel's buttons and tips. UpdateGUI must run before any slot lookup, since it
 * fills the icon dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralInfoUnit : MonoBehaviour
{
	public AttributeIcon ProfessionIcon;
    public SpriteText NameText;
    public SpriteText LevelText;
    public SpriteText JunHunText;

    public UnityEngine.Transform GLCommand;
    public UnityEngine.Transform GLValiant;
    public UnityEngine.Transform GLIntelligence;

    public UICheckButton WeaponIconBtn;
    public UICheckButton UniformIconBtn;
    public UICheckButton SwordIconBtn;
    public UICheckButton MedalIconBtn;
    public UICheckButton CapIconBtn;
    public UICheckButton BookIconBtn;

    public Transform GLSkill;
    public UIProgressBar ExpProgressBar;
    public SpriteText ExpProgressText;

    private PackedSprite StarIcon1;
    private PackedSprite StarIcon2;
    private PackedSprite StarIcon3;
    private PackedSprite StarIcon4;
    private PackedSprite StarIcon5;


    private List<PackedSprite> starIcons = new List<PackedSprite>();
    /// <summary>
    /// Filled by UpdateEquipIcon for each of the general's equipment slots and cleared on every
    /// UpdateGUI.
    /// </summary>
    private Dictionary<int, PackageUnit.IconData> equipItemIcons = new Dictionary<int, PackageUnit.IconData>();
    /// <summary>
    /// Maps a location ID to its slot button; filled once in InitializeGUI.
    /// </summary>
    private Dictionary<int, UICheckButton> equipSlots = new Dictionary<int, UICheckButton>();
    /// <summary>
    /// Sprite animation played on a slot that holds no item, keyed by the same location IDs.
    /// </summary>
    private Dictionary<int, string> nullEquipNames = new Dictionary<int, string>();

    private GeneralMainPanel.GLPropCompSlot glCommandSlot;
    private GeneralMainPanel.GLPropCompSlot glValiantSlot;
    private GeneralMainPanel.GLPropCompSlot glIntelligenceSlot;
    private GeneralMainPanel.GLSkillSlot glSkillSlot;

    /// <summary>
    /// At most one slot button is checked at a time; null when none is.
    /// </summary>
    private UICheckButton selectEquipBtn;
    private GeneralData currGLData;
    private SkillData skillData;
    private ItemSlotData selectItemData;

    private void Awake()
    {
        InitializeGUI();
    }

    private void OnDestroy()
    {
        currGLData = null;
        skillData = null;
        equipSlots.Clear();
        starIcons.Clear();
    }

    private void InitializeGUI()
    {
        glCommandSlot = new GeneralMainPanel.GLPropCompSlot(GLCommand);
        glValiantSlot = new GeneralMainPanel.GLPropCompSlot(GLValiant);
        glIntelligenceSlot = new GeneralMainPanel.GLPropCompSlot(GLIntelligence);
        glSkillSlot = new GeneralMainPanel.GLSkillSlot(GLSkill);

        // Keys are the slots' location IDs: weapon 1, sword 2, cap 3, uniform 4, medal 5, book 6.
        // GetEquipIcons uses the same numbers.
        equipSlots.Add(1, WeaponIconBtn);
        equipSlots.Add(4, UniformIconBtn);
        equipSlots.Add(2, SwordIconBtn);
        equipSlots.Add(5, MedalIconBtn);
        equipSlots.Add(3, CapIconBtn);
        equipSlots.Add(6, BookIconBtn);

        // Every slot gets the same handlers, and a value change is what selects the slot.
        foreach (UIButton btn in equipSlots.Values)
        {
            // 设计此处是一选中的就能作为双击对象
            btn.AddInputDelegate(OnClickIcon);
            btn.AddDoubleClickDelegate(OnDoubleClick);
            btn.SetValueChangedDelegate(OnBtnValueChanged);
        }
        nullEquipNames[1] = "Dress1_Weapon_Disable";
        nullEquipNames[2] = "Dress2_Sword_Disable";
        nullEquipNames[3] = "Dress3_Cap_Disable";
        nullEquipNames[4] = "Dress4_Uniform_Disable";
        nullEquipNames[5] = "Dress5_Modal_Disable";
        nullEquipNames[6] = "Dress6_Book_Disable";
    }

    public void UpdateProperty(GeneralData data)
    {
		// The soul-point label is a table text prefix followed by the raw number.
		string junHuntxt = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20700002);
		JunHunText.Text = junHuntxt + data.ArmySoulPoint;
        glCommandSlot.UpdatePropData(GeneralMainPanel.GLPropType.Command, data.PropertyData.Command.ToString());
        glValiantSlot.UpdatePropData(GeneralMainPanel.GLPropType.Valiant, data.PropertyData.Valiant.ToString());
        glIntelligenceSlot.UpdatePropData(GeneralMainPanel.GLPropType.Intelligence, data.PropertyData.Intelligence.ToString());
    }

    public void UpdateCompareItemProp(GeneralData glData, ItemSlotData oldData, ItemSlotData newData)
    {
        // 如果是空物品 则直接 //返回
        // 不是装备的物品 //返回
        if (newData.MItemData == null || newData.MItemData.PropertyData == null)
        {
            return;
        }
        int propValue = 0;

        // With no old item, the new item's full value is the difference, as if compared with 0;
        // otherwise the difference is new minus old. Example: Command 5 equipped and 8 in the bag
        // shows +3, while an empty slot shows +8. A new item without item data or properties
        // leaves the display unchanged.
        if (oldData.MItemData == null || oldData.MItemData.PropertyData == null)
        {
            // 比较时候没有可比较对象 则默认与0比较得到的数值
            propValue = newData.MItemData.PropertyData.Command;
            glCommandSlot.UpdatePropCompData(GeneralMainPanel.GLPropType.Command, glData.PropertyData.Command.ToString(), propValue);
            propValue = newData.MItemData.PropertyData.Valiant;
            glValiantSlot.UpdatePropCompData(GeneralMainPanel.GLPropType.Valiant, glData.PropertyData.Valiant.ToString(), propValue);
            propValue = newData.MItemData.PropertyData.Intelligence;
            glIntelligenceSlot.UpdatePropCompData(GeneralMainPanel.GLPropType.Intelligence, glData.PropertyData.Intelligence.ToString(), propValue);
        }
        else
        {
            // 有可比较物品
            propValue = newData.MItemData.PropertyData.Command - oldData.MItemData.PropertyData.Command;
            glCommandSlot.UpdatePropCompData(GeneralMainPanel.GLPropType.Command, glData.PropertyData.Command.ToString(), propValue);
            propValue = newData.MItemData.PropertyData.Valiant - oldData.MItemData.PropertyData.Valiant;
            glValiantSlot.UpdatePropCompData(GeneralMainPanel.GLPropType.Valiant, glData.PropertyData.Valiant.ToString(), propValue);
            propValue = newData.MItemData.PropertyData.Intelligence - oldData.MItemData.PropertyData.Intelligence;
            glIntelligenceSlot.UpdatePropCompData(GeneralMainPanel.GLPropType.Intelligence, glData.PropertyData.Intelligence.ToString(), propValue);
        }
    }

    public void UpdateGUI(GeneralData data)
    {
        // Kept for the comparison and property reset that slot selection does later.
        currGLData = data;

        NameText.Text = data.GetDisplayName();
		string lvTxt = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20700001);
		LevelText.Text = data.BasicData.Level + lvTxt;
		// The profession icon shows only the type sprite; its name text is cleared.
		ProfessionIcon.AttributeName = string.Empty;
		if(data.BasicData.Profession == EGeneralProfession.ALL_ADAPTED)
		{
			ProfessionIcon.AttriType = AttributeIcon.AttributeType.AllGeneral;
		}else if(data.BasicData.Profession == EGeneralProfession.CARRIER_GENERAL)
		{
			ProfessionIcon.AttriType = AttributeIcon.AttributeType.CVGeneral;
		}else if(data.BasicData.Profession == EGeneralProfession.SURFACE_SHIP_GENERAL)
		{
			ProfessionIcon.AttriType = AttributeIcon.AttributeType.FireGeneral;
		}else if(data.BasicData.Profession == EGeneralProfession.SUBMARINE_GENERAL)
		{
			ProfessionIcon.AttriType = AttributeIcon.AttributeType.SSGeneral;
		}
		ProfessionIcon.UpdateAttributeTypeIcon();
        UpdateProperty(data);

        // Fraction for the bar; for example, 150 of 300 exp gives 0.5.
        float value = (float)data.BasicData.CurrentExp / (float)data.BasicData.NextLevelExp;
        ExpProgressBar.Value = value;
		string expTxt = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20700011);
        ExpProgressText.Text = expTxt + data.BasicData.CurrentExp + "/" + data.BasicData.NextLevelExp;
        // Highlights, selection and the icon dictionary are reset before the slots are redrawn
        // from the general's equipment.
        ResetItemSlotsState();
        if(null != selectEquipBtn)
        {
            selectEquipBtn.Checked = false;
        }
        selectEquipBtn = null;

        equipItemIcons.Clear();
        foreach (ItemSlotData slotData in data.EquipmentDatas.Values)
        {
            UpdateEquipIcon(slotData);
        }

        UpdateSkillInfo(data);

    }

    public void HideGUI()
    {
        ResetSelectState();
    }

    public void ResetSelectState()
    {
        if (null != selectEquipBtn)
        {
            selectEquipBtn.Checked = false;
        }
        selectEquipBtn = null;
    }

    public void ResetItemSlotsState()
    {
        // Turns off the highlight on every slot filled by the last UpdateGUI.
        foreach (PackageUnit.IconData iconitem in equipItemIcons.Values)
        {
            iconitem.itemIcon.SetItemHighLight(false, 0);
        }
    }

    public void HightlightTargetSlots(int juniorType, bool hightlight)
    {
        // Earlier highlights are cleared first, so only the slot of this junior type stays lit.
        ResetItemSlotsState();
        // 获取对应的
        List<PackageUnit.IconData> iconDataList = FindEquipSlots(juniorType);

        for(int i = 0 ; i < iconDataList.Count ; i ++)
        {
            iconDataList[i].itemIcon.SetItemHighLight(hightlight, 0);

            /// 高亮第一个图标
            if (hightlight && i == 0)
            {
                // The first matched slot is also selected. If a bag icon is selected, its tips are
                // shown and the operation button replaces take-off.
                SelectEquipBtn(iconDataList[i].checkButton);
                GUIGeneralInfo guiGeneralInfo = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIGeneralInfo>();
                PackageUnit.IconData selInfo = guiGeneralInfo.RoleBagPanel.OwnPackageUnit.GetSelectedIcon();
                if (null != selInfo)
                {
                    guiGeneralInfo.RoleBagPanel.OwnPackageUnit.SetItemDescTips(selInfo.itemData, true);
                    guiGeneralInfo.RoleBagPanel.HidePackageUnitOpBtn(false);
                }
            }
        }
    }

    public List<PackageUnit.IconData> FindEquipSlots(int juniorType)
    {
        // The int is cast straight to GLEquipJuniorType.
        return GetEquipIcons((GLEquipJuniorType)juniorType);
    }

    private List<PackageUnit.IconData> GetEquipIcons(GLEquipJuniorType type)
    {
        List<PackageUnit.IconData> resultList = new List<PackageUnit.IconData>();
        // Each junior type maps to one location ID, and a type outside the switch returns an empty
        // list. The matching slot must already be in equipItemIcons, or the dictionary indexer
        // throws KeyNotFoundException.
        switch (type)
        {
            case GLEquipJuniorType.WEAPON:// 武器1
                resultList.Add(equipItemIcons[1]);
                break;
            case GLEquipJuniorType.UNIFORM: // 军服4
                resultList.Add(equipItemIcons[4]);
                break;
            case GLEquipJuniorType.SWORD: // 剑2
                resultList.Add(equipItemIcons[2]);
                break;
            case GLEquipJuniorType.MEDAL: // 勋章5
                resultList.Add(equipItemIcons[5]);
                break;
            case GLEquipJuniorType.CAP: // 军帽3
                resultList.Add(equipItemIcons[3]);
                break;
            case GLEquipJuniorType.BOOK: // 兵书6
                resultList.Add(equipItemIcons[6]);
                break;
        }

        return resultList;
    }

    public void UpdateEquipIcon(ItemSlotData slotData)
    {
        // Slot data whose location ID has no slot button is logged and skipped.
        if(!equipSlots.ContainsKey(slotData.LocationID))
        {
            Debug.Log("[SingleGeneralInfo:] Cann't find the equipment slot " + slotData.LocationID + ".");
            return;
        }

        UICheckButton target = equipSlots[slotData.LocationID];
        target.Data = slotData;
        PackedSprite bg = target.transform.FindChild("Icon").GetComponent<PackedSprite>();
        // The icon is reactivated only when its parent is active.
        if (null != bg.transform.parent && bg.transform.parent.gameObject.active)
        {
            bg.gameObject.SetActiveRecursively(true);
        }
        if (null == slotData.MItemData)
        {
            // An empty slot shows its disabled sprite; a filled one plays the icon name from the
            // item's basic data.
            bg.PlayAnim(nullEquipNames[slotData.LocationID]);
        }
        else
        {
            bg.PlayAnim(slotData.MItemData.BasicData.Icon); /// 改为通过配置表获取图标名称
        }

        // Replaces any earlier entry for this location, so each slot has one icon data.
        equipItemIcons[slotData.LocationID] = new PackageUnit.IconData(slotData, target);

    }

    private void UpdateSkillInfo(GeneralData data)
    {
        glSkillSlot.UpdateSkillData(data);
    }


    private void OnClickIcon(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS: break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
            case POINTER_INFO.INPUT_EVENT.DRAG: break;
            case POINTER_INFO.INPUT_EVENT.MOVE:
            case POINTER_INFO.INPUT_EVENT.MOVE_OFF: break;
            case POINTER_INFO.INPUT_EVENT.NO_CHANGE: break;
        }
    }

    private void OnDoubleClick(IUIObject obj)
    {

    }
    private void OnBtnValueChanged(IUIObject obj)
    {
        SelectEquipBtn(obj);
    }

    private void SelectEquipBtn(IUIObject obj)
    {
        // The previous slot is unchecked so only one stays checked.
        if (null != selectEquipBtn)
        {
            selectEquipBtn.Checked = false;
        }
        selectEquipBtn = (UICheckButton)obj;
        selectEquipBtn.Checked = true;

        ItemSlotData seldata = selectEquipBtn.Data as ItemSlotData;
        GUIGeneralInfo guiGeneralInfo = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIGeneralInfo>();
        // Stored on the window so the bag panel's take-off button knows which slot to act on.
        guiGeneralInfo.EquipSideSelected = GetIconData(seldata);
        PackageUnit.IconData imgItemData = guiGeneralInfo.RoleBagPanel.OwnPackageUnit.GetSelectedIcon();

        // 判断是不是有效的对比
        if (null != imgItemData && imgItemData.itemData.MItemData != null)
        {
            guiGeneralInfo.RoleBagPanel.TakeOffBtn.Hide(true);
            guiGeneralInfo.RoleBagPanel.OwnPackageUnit.SellBtn.Hide(true);
            guiGeneralInfo.RoleBagPanel.OwnPackageUnit.OperationBtn.Hide(false);
            if (IsValideCompare(selectEquipBtn, imgItemData))
            {
                UpdateCompareItemProp(currGLData, seldata, imgItemData.itemData);
            }
            else
            {
                UpdateProperty(currGLData);
            }
        }
        else
        {
            guiGeneralInfo.RoleBagPanel.HidePackageUnitOpBtn(true);
        }
        // An empty slot has nothing to describe or take off, so take-off is hidden again.
        if (seldata.MItemData != null)
        {
            guiGeneralInfo.RoleBagPanel.SetItemDescText(seldata);
        }
        else
        {
            guiGeneralInfo.RoleBagPanel.TakeOffBtn.Hide(true);
        }
    }

    private bool IsValideCompare(UIButton equipBtn, PackageUnit.IconData packageIconData)
    {
        // 判断选中物品和当前装备是否一个类型的物品 如果不是则不能进行比较
        if(null == packageIconData || null == packageIconData.itemData.MItemData) return false;
        // Example: a bag item of junior type CAP maps to slot 3, so the comparison is valid only
        // while CapIconBtn is the selected slot.
        int targetType = (int)packageIconData.itemData.MItemData.BasicData.GLEquipJuniorType;
        List<PackageUnit.IconData> icondata = FindEquipSlots(targetType);

        for(int i = 0 ; i < icondata.Count ; i ++)
        {
            if(icondata[i].checkButton == equipBtn)
            {
                return true;
            }
        }
        return false;
    }

    private PackageUnit.IconData GetIconData(ItemSlotData data)
    {
        // Linear search by location ID; returns null when no slot matches.
        foreach (PackageUnit.IconData iconData in equipItemIcons.Values)
        {
            if (data.LocationID == iconData.itemData.LocationID)
            {
                return iconData;
            }
        }
        return null;
    }



}
