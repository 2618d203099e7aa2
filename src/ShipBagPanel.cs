/*
 * Shows a ship's bag in the ship-info window, with two radio buttons switching between the
 * ship-equipment list and the other-item list. Each button sets the slot type and refreshes the
 * package unit. Tapping an item with data highlights matching equipment slots on the parent's main
 * panel. Tapping an empty icon refreshes the ship's stats instead. The take-off button removes the
 * parent's selected equipment, asking the server to unlock the slot first if it is locked.
 */
using UnityEngine;

/// <summary>
/// 战船背包
/// </summary>
public class ShipBagPanel : RoleBasePanel 
{
	public UIRadioBtn ShipEquipBtn;
	public UIRadioBtn OtherBtn;			//其他装备

	public UIButton TakeOffBtn;			//卸下
	public PackageUnit OwnPackageUnit;	//战船背包
	
	/// <summary>
	/// The radio handlers overwrite this, and UpdateGUI reuses it so a refresh redraws the last
	/// chosen list.
	/// </summary>
	private ItemSlotType currSlotType = ItemSlotType.SHIP_BAG;
	
	protected override void Awake()
	{
		base.Awake();
		
		ShipEquipBtn.SetValueChangedDelegate(
			delegate(IUIObject obj)
			{ 
				// The delegate also fires when the button is switched off, so only a switch on
				// reloads the list.
				if (ShipEquipBtn.Value)
				{
					currSlotType = ItemSlotType.SHIP_BAG;
					OwnPackageUnit.UpdatePackageItem(currSlotType);
				}
			}
		);
		
		OtherBtn.SetValueChangedDelegate(
			delegate(IUIObject obj)
			{ 
				if (OtherBtn.Value)
				{
					currSlotType = ItemSlotType.OTHER_BAG;
					OwnPackageUnit.UpdatePackageItem(currSlotType);
				}
			}
		);
		
		TakeOffBtn.SetValueChangedDelegate(
			delegate(IUIObject obj)
			{ 
				if (this.GetGUIParentInst<GUIShipInfo>().EquipSideSelected == null || 
					this.GetGUIParentInst<GUIShipInfo>().EquipSideSelected.itemData == null)
				{
					return; 
				}
				
				// A press on a locked slot only requests the unlock and returns, so taking off the
				// equipment needs another press.
				if (this.GetGUIParentInst<GUIShipInfo>().EquipSideSelected.itemData.IsUnLock() == false)
				{			
					NetSender.Instance.RequestGLOpenEquipSlot(this.GetGUIParentInst<GUIShipInfo>().CurrShipData.WarShipID,
						this.GetGUIParentInst<GUIShipInfo>().EquipSideSelected.itemData);
					return;
				}
				
				this.GetGUIParentInst<GUIShipInfo>().TakeOffEquip();
			}
		);
		
		OwnPackageUnit.SetItemIconTapDelegate(ItemIconTapDelegate);
		OwnPackageUnit.SetOpBtnDelegate(OpBtnDelegate);
	}
	
	public override void UpdateGUI()
	{
		TakeOffBtn.Hide(true);
		
		// On first display, setting ShipEquipBtn.Value fires its delegate, which loads the ship
		// list, so no direct refresh is needed here.
		if (IsNeedCreate)
		{
			IsNeedCreate = false;
			
			ShipEquipBtn.Value = true;
		}
		else
		{
			OwnPackageUnit.UpdatePackageItem(currSlotType);
		}
	}
	
	/// <summary>
	/// 退出界面发送整理封包
	/// </summary>
	public override void HideGUI()
	{
		ShipEquipBtn.Value = false;
		OtherBtn.Value = false;

		NetSender.Instance.RequestTrimBag(13);
        NetSender.Instance.RequestTrimBag(14);
	}
	
	public override void OnClickNonFunctionalArea(IUIObject obj)
	{
		OwnPackageUnit.ClearSelectedIcon();
		TakeOffBtn.Hide(true);
	}
	
	/// <summary>
	/// 设置是否隐藏卸下按钮
	/// </summary>
	public void HidePackageUnitOpBtn(bool hide)
	{
		// Passing false hides the take-off button and shows the package op button, and passing
		// true does the opposite.
		TakeOffBtn.Hide(!hide);
		OwnPackageUnit.HideOpBtn(hide);
	}
	
	/// <summary>
	/// 设置当前选中的物品数据
	/// </summary>
	public void SetItemDescText(ItemSlotData data)
	{
		OwnPackageUnit.SetItemDescTips(data, true);
	}
	
	private void ItemIconTapDelegate(PackageUnit.IconData iData)
	{
		this.GetGUIParentInst<GUIShipInfo>().CallOnceOpOver();
		HidePackageUnitOpBtn(false);
		
		if (iData.itemData.MItemData != null)
		{
			if (iData.itemData.SlotType == ItemSlotType.SHIP_BAG)
			{
				ActiveShipWorkFlow(iData);
			}
			else
			{
				ActiveOthersWorkFlow(iData);
			}
		}
		else
		{
			if (this.GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData != null)
			{
				this.GetGUIParentInst<GUIShipInfo>().ShipMainPanel.UpdateShipPropGUI(
					this.GetGUIParentInst<GUIShipInfo>().ShipMainPanel.CurrShipData);
			}
			
			TakeOffBtn.Hide(true);
		}
	}
	
	private void OpBtnDelegate(PackageUnit.IconData iData)
	{
		if (iData == null)
		{
			return;
		}
		
		this.GetGUIParentInst<GUIShipInfo>().CallPackageOpBtn();
	}
	
	private void ActiveShipWorkFlow(PackageUnit.IconData data)
	{	
		this.GetGUIParentInst<GUIShipInfo>().ShipMainPanel.HightlightTargetSlots(
			data.itemData.MItemData.BasicData.JuniorType, true);
	}
	
	private void ActiveOthersWorkFlow(PackageUnit.IconData data)
	{
		
	}
}
