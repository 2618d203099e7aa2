/*
 * Drives the general's bag tab. Two radio tabs switch the shared PackageUnit between the equipment
 * bag and the other-items bag. Taps on bag icons are routed to the parent GUIGeneralInfo window.
 * The take-off button acts on whichever equipped slot that window holds in EquipSideSelected, and
 * it is shown in turn with the package operation button through HidePackageUnitOpBtn.
 */
using UnityEngine;

public class GeneralBagPanel : RoleBasePanel
{
    public UIRadioBtn GLEquipBtn;
	public UIRadioBtn OtherBtn;
    public UIButton TakeOffBtn;
    public PackageUnit OwnPackageUnit;
    /// <summary>
    /// Remembered so later UpdateGUI calls refill the bag for the tab last chosen.
    /// </summary>
    private ItemSlotType currSlotType = ItemSlotType.GENERAL_BAG;

    protected override void Awake()
    {
        base.Awake();

        // 装备背包按钮
        GLEquipBtn.SetValueChangedDelegate((IUIObject obj) => 
        {
            // Only the tab turning on reloads the bag; turning it off, as HideGUI does, does
            // nothing here.
            if (GLEquipBtn.Value)
            {
                currSlotType = ItemSlotType.GENERAL_BAG;
				OwnPackageUnit.UpdatePackageItem(currSlotType);
            }
        });
        // 物品背包按钮
        OtherBtn.SetValueChangedDelegate((IUIObject obj) =>
        {
            if (OtherBtn.Value)
            {
                currSlotType = ItemSlotType.OTHER_BAG;
				OwnPackageUnit.UpdatePackageItem(currSlotType);
            }
        });
        // 脱下装备
        TakeOffBtn.SetValueChangedDelegate((IUIObject obj) =>
        {
			// Nothing to act on unless an equipped slot is selected and holds slot data.
			if(null == GetGUIParentInst<GUIGeneralInfo>().EquipSideSelected || null == GetGUIParentInst<GUIGeneralInfo>().EquipSideSelected.itemData)
			{
				return;	
			}
			// A locked slot makes the button send an unlock request for the current general; only
			// an unlocked slot is taken off.
			if(!GetGUIParentInst<GUIGeneralInfo>().EquipSideSelected.itemData.IsUnLock())
			{
				NetSender.Instance.RequestGLOpenEquipSlot(GetGUIParentInst<GUIGeneralInfo>().CurrGeneralData.GeneralID,GetGUIParentInst<GUIGeneralInfo>().EquipSideSelected.itemData);
			}
			else
			{
	            GetGUIParentInst<GUIGeneralInfo>().TakeOffEquip();
				TakeOffBtn.Hide(true);
			}
        });
        // 选中Icon
        OwnPackageUnit.SetItemIconTapDelegate(ItemIconTapDelegate);
        // 处理按钮
        OwnPackageUnit.SetOpBtnDelegate(OpBtnDelegate);
    }

    public override void UpdateGUI()
    {
        TakeOffBtn.Hide(true);

        // On first show the equipment tab is checked, and its delegate sets currSlotType and loads
        // the bag; later shows reuse the stored slot type.
        if (IsNeedCreate)
        {
            IsNeedCreate = false;
			GLEquipBtn.Value = true;
        }
        else
        {
			OwnPackageUnit.UpdatePackageItem(currSlotType);
		}
	}

    public override void HideGUI()
    {
		GLEquipBtn.Value = false;
		OtherBtn.Value = false;
		// 发包通知处理服务器背包表
		NetSender.Instance.RequestTrimBag(12);
		NetSender.Instance.RequestTrimBag(14);
    }

    public override void OnClickNonFunctionalArea(IUIObject obj)
    {
        OwnPackageUnit.ClearSelectedIcon();
        TakeOffBtn.Hide(true);
    }

    public void HidePackageUnitOpBtn(bool hide)
    {
		// The two buttons are kept opposite: hide=false shows the operation button and hides
		// take-off, hide=true does the reverse.
		TakeOffBtn.Hide(!hide);
        OwnPackageUnit.HideOpBtn(hide);
    }

    /// <summary>
    /// 背包显示放大镜 并且根据装备或物品类型显示对应的物品信息
    /// </summary>
    /// <param name="data"></param>
    public void SetItemDescText(ItemSlotData data)
    {
        OwnPackageUnit.SetItemDescTips(data, true);
    }

    private void ItemIconTapDelegate(PackageUnit.IconData iData)
    {
        GetGUIParentInst<GUIGeneralInfo>().CallOnceOpOver();
        HidePackageUnitOpBtn(false);

        // An icon with no item is an empty bag cell: the general's properties are redrawn from
        // CurrGLData, which drops any comparison, and take-off is hidden.
        if (iData.itemData.MItemData != null)
        {
            // Equipment-bag items highlight the equipped slot of the same junior type on the main
            // panel.
            if (iData.itemData.SlotType == ItemSlotType.GENERAL_BAG)
            {
                ActiveGeneralWorkFlow(iData);
            }
            else
            {
                ActiveOthersWorkFlow(iData);
            }
        }
        else
        {
            if (GetGUIParentInst<GUIGeneralInfo>().GLMainPanel.CurrGLData != null)
            {
                GetGUIParentInst<GUIGeneralInfo>().GLMainPanel.UpdateGLProperty(GetGUIParentInst<GUIGeneralInfo>().GLMainPanel.CurrGLData);
            }
            TakeOffBtn.Hide(true);
        }
    }

    private void OpBtnDelegate(PackageUnit.IconData iData)
    {
        // A null icon is ignored; any other is handed to the parent window.
        if (iData == null) return;

        GetGUIParentInst<GUIGeneralInfo>().CallPackageOpBtn();
    }

    private void ActiveGeneralWorkFlow(PackageUnit.IconData data)
    {
        GetGUIParentInst<GUIGeneralInfo>().GLMainPanel.HightlightTargetSlots(data.itemData.MItemData.BasicData.JuniorType, true);
    }

    private void ActiveOthersWorkFlow(PackageUnit.IconData data)
    {            
    }
}
