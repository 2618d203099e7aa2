/*
 * Shows the player's warships as a scrolling list of thumbnail avatars, and shows the selected
 * ship's name, type, six equipment slots, trait skill, attribute values and assigned general.
 * Selecting an avatar, by clicking it or by the scroll list snapping to it, sets CurrShipData,
 * which is also pushed to the parent GUIShipInfo, and then redraws everything through
 * UpdateShipGUI. UpdateShipGUI rebuilds equipItemIcons from the ship's slots, and highlighting,
 * slot lookup and item comparison all read that map, so they depend on UpdateShipGUI having run
 * for the current ship. The comparison methods overlay per-attribute gains or losses, from a bag
 * item or a candidate general, onto the ShipPropCompSlot widgets. UpdateGUI builds the avatar list
 * while IsNeedCreate is true and only refreshes it on later calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipMainPanel : RoleBasePanel
{
	/// <summary>
	/// Keys of shipPropSlots, one per attribute widget; HitRate, DodgeRate and CritRate are the
	/// three members that UpdatePropCompData formats as percentages.
	/// </summary>
	public enum ShipPropType
	{
		SeaAttack,			// 海战攻击力
		SubmarineAttack,	// 潜战攻击力
		SkillAttack,		// 技能攻击力
		Life,				// 生命力
		Defense,			// 防御力
		Range,				// 射程
		HitRate,			// 命中率
		DodgeRate,			// 闪避率
		CritRate,			// 暴击率
		Tonnage,			// 吨位
		FillSpeed,			// 填充速度
	};
	
	/// <summary>
	/// Wraps one cloned ThumbAvatarTP instance; the root must carry a UICheckButton and have
	/// children named "WarShipIcon" and "Label_Ship" with PackedSprite components, otherwise the
	/// constructor throws on the null lookup.
	/// </summary>
	public class ShipAvatarSlot
	{
		public UICheckButton eventBtn;
		
		public PackedSprite avatarIcon;
		public PackedSprite labelIcon;
		
		public ShipAvatarSlot(Transform tf)
		{
			eventBtn = tf.GetComponent<UICheckButton>();
			avatarIcon = tf.FindChild("WarShipIcon").GetComponent<PackedSprite>();
			labelIcon = tf.FindChild("Label_Ship").GetComponent<PackedSprite>();
		}
		
		public virtual void UpdateAvatarData(WarshipData data)
		{
			// The button carries the WarshipData itself; SelectTheAvatar reads it back from the
			// button to set CurrShipData.
			eventBtn.Data = data;
			avatarIcon.PlayAnim(data.BasicData.Icon);
			// The "LabelAtWar" label is shown only for ships placed in the formation the player
			// currently has selected, and is hidden for all others.
			if (IsInBattleFormation(data))
			{
				labelIcon.Hide(false);
				labelIcon.PlayAnim("LabelAtWar");
			}
			else
			{
				labelIcon.Hide(true);
			}
		}
		
		/// <summary>
		/// Looks up the formation whose key is currSelectFormationID in MHoldFormationDataList and
		/// scans its position-to-ship map values for this ship's ID; it returns false when that
		/// formation is not in the list.
		/// </summary>
		private bool IsInBattleFormation(WarshipData data)
		{
			bool isHas = false;
			PlayerData actorData =  Globals.Instance.MGameDataManager.MActorData;
			GameData.FormationData dFormation;
			int currSelectFormationID = actorData.currSelectFormationID;
			
			if (actorData.MHoldFormationDataList.TryGetValue(currSelectFormationID, out dFormation))
			{
				foreach (int shipID in dFormation._dictFormationLocationShip.Values)
				{
					if (shipID == data.WarShipID)
					{
						isHas = true;
						break;
					}
				}
			}
			
			return isHas;
		}
	}
	
	/// <summary>
	/// Shows one attribute value through the AttributeIcon component found on the child named
	/// "AttributeIcon".
	/// </summary>
	public class ShipPropSlot
	{
		private PackedSprite propIcon;
		private SpriteText valText;
		private AttributeIcon attrComponent;
		
		public ShipPropSlot(Transform tf)
		{
			attrComponent = tf.FindChild("AttributeIcon").GetComponent<AttributeIcon>();
		}
		
		/// <summary>
		/// The string is parsed with int.Parse, so an empty or non-numeric string throws
		/// FormatException before anything is displayed.
		/// </summary>
		public virtual void UpdatePropData(ShipPropType type, string val)
		{
			attrComponent.SetAttribute(int.Parse(val));
		}
		
		public virtual void UpdatePropData(ShipPropType type, int val)
		{
			attrComponent.SetAttribute(val);
		}
	}
	
	/// <summary>
	/// Adds a change-value text and an up/down icon, used to show how much an attribute would move
	/// if an item or general were swapped in.
	/// </summary>
	public class ShipPropCompSlot : ShipPropSlot
	{
		private SpriteText changeValText;
		private PackedSprite changeIcon;
		
		public ShipPropCompSlot(Transform tf) : base(tf)
		{
			changeValText = tf.FindChild("ChangeValueText").GetComponent<SpriteText>();
			changeIcon = tf.FindChild("ChangeIcon").GetComponent<PackedSprite>();
		}
		
		/// <summary>
		/// The plain updates hide both change widgets, so a redraw through UpdateShipPropGUI also
		/// clears any comparison left over from an earlier selection.
		/// </summary>
		public override void UpdatePropData(ShipPropType type, string val)
		{
			changeValText.Hide(true);
			changeIcon.Hide(true);
			base.UpdatePropData(type, val);
		}
		
		public override void UpdatePropData(ShipPropType type, int val)
		{
			changeValText.Hide(true);
			changeIcon.Hide(true);
			base.UpdatePropData(type, val);
		}
		
		/// <summary>
		/// Draws the base value first; because that call goes through the overridden
		/// UpdatePropData, the change widgets are hidden at that point and are shown again only for
		/// a nonzero change. A change of 0 leaves them hidden.
		/// </summary>
		public void UpdatePropCompData(ShipPropType type, string val, int tChangeVal)
		{
			UpdatePropData(type, val);
			if (tChangeVal == 0)
			{
				changeValText.Hide(true);
				changeIcon.Hide(true);
				return;
			}
			
			changeValText.Hide(false);
			changeIcon.Hide(false);
			
			if (tChangeVal > 0)
			{
				if (type == ShipPropType.HitRate || type == ShipPropType.DodgeRate
					|| type == ShipPropType.CritRate)
				{
					// Rates are divided by 100 and printed with no decimals, so a change of 1540
					// shows "15%" and a change of 40 shows "0%".
					float showVal = (float)tChangeVal / 100;
					changeValText.Text = showVal.ToString("F0") + "%";
				}
				else
				{
					changeValText.Text = tChangeVal.ToString();
				}
				
				// A gain uses this color value and PropUpDownIcons[0]; the negative branch below
				// uses a second color value and PropUpDownIcons[1].
				changeValText.SeaColor = (SeaClientColorType)0x59D200;
				changeIcon.PlayAnim(PropUpDownIcons[0]);
			}
			else if (tChangeVal < 0)
			{
				if (type == ShipPropType.HitRate || type == ShipPropType.DodgeRate
					|| type == ShipPropType.CritRate)
				{
					// Losses are displayed as absolute values, so the sign is carried only by the
					// color and the icon: a change of -300 on CritRate shows "3%" with the
					// decrease icon.
					float showVal = (float)Mathf.Abs(tChangeVal) / 100;
					changeValText.Text = showVal.ToString("F0") + "%";
				}
				else
				{
					changeValText.Text = Mathf.Abs(tChangeVal).ToString();
				}
				changeValText.SeaColor = (SeaClientColorType)0xD20005;
				changeIcon.PlayAnim(PropUpDownIcons[1]);
			}
		}
		
		/// <summary>
		/// The value is turned into a string and then parsed back to an int by the base
		/// UpdatePropData.
		/// </summary>
		public void UpdatePropCompData(ShipPropType type, int val, int tChangeVal)
		{
			UpdatePropCompData(type, val.ToString(), tChangeVal);
		}
	}

	/// <summary>
	/// Animation names for the change icon; index 0 marks an increase and index 1 a decrease.
	/// </summary>
	[HideInInspector]
	public static readonly string[] PropUpDownIcons = new string[]
    {
        "Off_tian_on",
        "Off_tian_under"
    };

	/// <summary>
	/// Prefab cloned once per warship by CreateThumbAvatar; Awake throws MissingReferenceException
	/// when it is not assigned.
	/// </summary>
	public GameObject ThumbAvatarTP;
	public UIScrollList AvatarScrollList;

	public SpriteText ShipNameText;
	public SpriteText ShipTypeText;
	
	/// <summary>
	/// Inspector buttons for the six equipment slots; Awake binds each of them to a location ID in
	/// equipSlots.
	/// </summary>
	public UICheckButton EquipCannon0Btn;
	public UICheckButton EquipCannon1Btn;
	public UICheckButton EquipShipboard0Btn;
	public UICheckButton EquipShipboard1Btn;
	public UICheckButton EquipHullBtn;
	public UICheckButton EquipBingzBtn;

	public PackedSprite SkillIcon;
	public UIButton SkillIconBtn;
	
	public Transform GLRoot;
	public SpriteText GLLevelText;
	public Transform GLCommand;
	public Transform GLValiant;
	public Transform GLIntelligence;
	public Transform GLAvatar;
	public UIButton GLAvatarBtn;
	
	public Transform ShipSeaAttack;
	public Transform ShipSubmarineAttack;
	public Transform ShipSkillAttack;
	public Transform ShipLife;
	public Transform ShipDefense;
	public Transform ShipRange;
	public Transform ShipHitRate;
	public Transform ShipDodgeRate;
	public Transform ShipCritRate;
	public Transform ShipTonnage;
	public Transform ShipFillSpeed;
	
	public UIButton SellBtn;
	public UIButton GLChangeBtn;
	public UIButton EquipChangeBtn;
	
	/// <summary>
	/// Set by UpdatePrevNextData to the ships before and after a given one, in the enumeration
	/// order of the actor's warship dictionary; null at either end.
	/// </summary>
	[HideInInspector]
	public WarshipData PrevShipData;
	[HideInInspector]
	public WarshipData NextShipData;
	
	private WarshipData shipData;
	/// <summary>
	/// The setter also assigns the ship to the parent GUIShipInfo when one is found, so the panel
	/// and its parent hold the same selection.
	/// </summary>
	[HideInInspector]
	public WarshipData CurrShipData
	{
		get { return shipData; }
		set
		{
     		shipData = value;
			if (null != GetGUIParentInst<GUIShipInfo>())
			{
				GetGUIParentInst<GUIShipInfo>().CurrShipData = shipData;
			}
		}
	}
	
	/// <summary>
	/// The general's attribute and avatar widgets reuse the slot types from GeneralMainPanel and
	/// are built in Awake from the GL transforms.
	/// </summary>
	private GeneralMainPanel.GLPropSlot glCommandSlot;
	private GeneralMainPanel.GLPropSlot glValiantSlot;
	private GeneralMainPanel.GLPropSlot glIntelligenceSlot;
	private GeneralMainPanel.GLAvatarSlot glAvatarSlot;
	
	/// <summary>
	/// One comparison slot per ShipPropType, filled in Awake; every attribute update indexes this
	/// map directly.
	/// </summary>
	private Dictionary<ShipPropType, ShipPropCompSlot> shipPropSlots
		= new Dictionary<ShipPropType, ShipPropCompSlot>();
	/// <summary>
	/// Thumbnail wrappers keyed by WarShipID, filled by CreateThumbAvatar. UpdateThumbAvatarList
	/// indexes it for every ship, so a ship missing from the map throws KeyNotFoundException.
	/// </summary>
	private Dictionary<int, ShipAvatarSlot> shipAvatarSlots = new Dictionary<int, ShipAvatarSlot>();
	
	/// <summary>
	/// Location ID to slot button. The same six IDs key nullEquipNames and are what GetEquipIcons
	/// looks up in equipItemIcons.
	/// </summary>
	private Dictionary<int, UICheckButton> equipSlots = new Dictionary<int, UICheckButton>();
	/// <summary>
	/// Sprite shown in an unlocked slot that holds no item; location 11 is handled separately by
	/// SetEquipItemIcon.
	/// </summary>
	private Dictionary<int, string> nullEquipNames = new Dictionary<int, string>();
	/// <summary>
	/// IconData for each slot of the current ship, cleared and rebuilt by UpdateShipGUI through
	/// UpdateEquipIcon.
	/// </summary>
	private Dictionary<int, PackageUnit.IconData> equipItemIcons = new Dictionary<int, PackageUnit.IconData>();
	/// <summary>
	/// Reused by GetEquipIcons, which returns this same instance every time, so a caller's list is
	/// overwritten by the next call.
	/// </summary>
	private List<PackageUnit.IconData> tmpEquipItemIcons = new List<PackageUnit.IconData>();
	
	/// <summary>
	/// The currently checked avatar and equipment buttons; the code unchecks the previous button
	/// before checking a new one, so only one of each is checked at a time.
	/// </summary>
	private UICheckButton selectAvatrBtn;
	private UICheckButton selectEquipBtn;
	
	/// <summary>
	/// base.Awake runs first; then the prefab is checked, the slot wrappers are built from the
	/// inspector transforms, the equipment IDs and empty-slot sprites are registered, and the
	/// button delegates are attached.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		if (null == ThumbAvatarTP)
		{
			throw new MissingReferenceException("No assign a ThumbAvatarTP");
		}
		
		glCommandSlot = new GeneralMainPanel.GLPropSlot(GLCommand);
		glValiantSlot = new GeneralMainPanel.GLPropSlot(GLValiant);
		glIntelligenceSlot = new GeneralMainPanel.GLPropSlot(GLIntelligence);
		glAvatarSlot = new GeneralMainPanel.GLAvatarSlot(GLAvatar);
		
		shipPropSlots.Add(ShipPropType.SeaAttack, new ShipPropCompSlot(ShipSeaAttack));
		shipPropSlots.Add(ShipPropType.SubmarineAttack, new ShipPropCompSlot(ShipSubmarineAttack));
		shipPropSlots.Add(ShipPropType.SkillAttack, new ShipPropCompSlot(ShipSkillAttack));
		shipPropSlots.Add(ShipPropType.Life, new ShipPropCompSlot(ShipLife));
		shipPropSlots.Add(ShipPropType.Defense, new ShipPropCompSlot(ShipDefense));
		shipPropSlots.Add(ShipPropType.Range, new ShipPropCompSlot(ShipRange));
		shipPropSlots.Add(ShipPropType.HitRate, new ShipPropCompSlot(ShipHitRate));
		shipPropSlots.Add(ShipPropType.DodgeRate, new ShipPropCompSlot(ShipDodgeRate));
		shipPropSlots.Add(ShipPropType.CritRate, new ShipPropCompSlot(ShipCritRate));
		shipPropSlots.Add(ShipPropType.Tonnage, new ShipPropCompSlot(ShipTonnage));
		shipPropSlots.Add(ShipPropType.FillSpeed, new ShipPropCompSlot(ShipFillSpeed));
		
		// These location IDs must match the LocationID values in the ship's EquipmentDatas;
		// UpdateEquipIcon logs an error and skips any slot whose ID is not in this map.
		equipSlots.Add(11, EquipCannon0Btn);
		equipSlots.Add(52, EquipCannon1Btn);
		equipSlots.Add(31, EquipHullBtn);
		equipSlots.Add(41, EquipShipboard0Btn);
		equipSlots.Add(42, EquipShipboard1Btn);
		equipSlots.Add(51, EquipBingzBtn);

		foreach (UIButton btn in equipSlots.Values)
		{
			btn.AddDoubleClickDelegate(OnDoubleClick);
			btn.SetValueChangedDelegate(OnClickEquipIcon);
		}
		
		nullEquipNames[11] = "Ite_Huopao";
		nullEquipNames[52] = "Ite_Fuzhu";
		nullEquipNames[31] = "Ite_Jiaban";
		nullEquipNames[41] = "Ite_Xiance";
		nullEquipNames[42] = "Ite_Xiance";
		nullEquipNames[51] = "Ite_Fuzhu";
		
		// Selling is refused with an OK-only message, word text 30000075, when the ship holds any
		// equipment or has a general assigned (WarshipGeneralID not -1). Otherwise an OK/Cancel
		// dialog is shown, and its confirm callback sends the sell request. The 3D tank view is
		// hidden in both cases.
		SellBtn.SetValueChangedDelegate((obj) =>
		{
            if (null == CurrShipData)
            {
                return;
            }

			GUIShipInfo shipInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIShipInfo>();
			if (null != shipInfo)
			{
				shipInfo.Show3DTank(false);
			}

			if (IsHasEquipment(CurrShipData) || CurrShipData.WarshipGeneralID != -1)
			{
				string tips = Globals.Instance.MDataTableManager.GetWordText(30000075);
				Globals.Instance.MGUIManager.CreateGUIDialog((gui) =>
					{
						gui.SetDialogType(EDialogType.FORBID_SELL_SHIP, tips);
						gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
					}, EDialogStyle.DialogOk, null);
			}
			else
			{
				Globals.Instance.MGUIManager.CreateGUIDialog((gui) =>
				{
					gui.SetDialogType(EDialogType.SELL_SHIP, CurrShipData);
				}, EDialogStyle.DialogOkCancel, () =>
					{
						NetSender.Instance.RequestSellWarship(CurrShipData.WarShipID);
					});
       		}
		});
		
		// Acts on RELEASE, TAP and RELEASE_OFF and ignores PRESS; it hides the 3D tank and then
		// opens the general-change child panel.
		GLChangeBtn.AddInputDelegate((ref POINTER_INFO ptr) =>
		{
			switch( ptr.evt )
			{
			case POINTER_INFO.INPUT_EVENT.PRESS:
				break;
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
				GUIShipInfo shipInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIShipInfo>();
				if (null != shipInfo)
				{
					shipInfo.Show3DTank(false);
				}
				GetGUIParentInst<GUIShipInfo>().SetChildPanelVisible(GUIShipInfo.ChildPanelType.GLChange, true);
				break;
			}
		});
		// Same event handling as the general button, but opens the role bag child panel.
		EquipChangeBtn.AddInputDelegate((ref POINTER_INFO ptr) =>
		{
			switch( ptr.evt )
			{
			case POINTER_INFO.INPUT_EVENT.PRESS:
				break;
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
				GUIShipInfo shipInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIShipInfo>();
				if (null != shipInfo)
				{
					shipInfo.Show3DTank(false);
				}
				GetGUIParentInst<GUIShipInfo>().SetChildPanelVisible(GUIShipInfo.ChildPanelType.RoleBag, true);
				break;
			}
		});

		// The button's Data is the SkillData stored by UpdateSkillInfo; when the ship has no trait
		// the Data is null and no tooltip opens.
		SkillIconBtn.SetValueChangedDelegate((obj) =>
		{
			SkillData info = ((IEZDragDrop)obj).Data as SkillData;
			if (null != info)
			{
				Globals.Instance.MGUIManager.CreateWindow<GUIToolTips>((gui) =>
				{
					gui.ShowTips(typeof(SkillTipsContent), SkillIconBtn.transform.position,
						new Vector2(SkillIconBtn.width, SkillIconBtn.height), info);
				});
			}
		});
    	
		// Opens the general-change panel and scrolls it to the general currently assigned to this
		// ship; nothing happens when no general is bound.
		GLAvatarBtn.SetValueChangedDelegate((obj) =>
		{
			GeneralData data = ((IEZDragDrop)obj).Data as GeneralData;
			if (null == data)
			{
				return;
			}

			GUIShipInfo shipInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIShipInfo>();
			if (null != shipInfo)
			{
				shipInfo.Show3DTank(false);
			}

			GetGUIParentInst<GUIShipInfo>().SetChildPanelVisible(GUIShipInfo.ChildPanelType.GLChange, true);
			GetGUIParentInst<GUIShipInfo>().GLChangePanel.ScrollToAvatar(data);
		});
		
		AvatarScrollList.AddItemSnappedDelegate((item) =>
		{
			// We set it's script need inherit from UICheckButton component.
			// But in this scroll list, We just need use it's event deletegate UIEventSoure.	
		    Transform childTransform = item.transform.GetChild(0);
			// The first child is the thumbnail that CreateThumbAvatarList put into each container,
			// so snapping selects the same ship that clicking it would.
			IUIObject obj = childTransform.GetComponent<UIButton>();
			SelectTheAvatar(obj);
		});
	}
	
	/// <summary>
	/// Empties the lookup maps so they stop referencing slot wrappers and buttons once the panel is
	/// destroyed.
	/// </summary>
	private void OnDestroy()
	{
		equipSlots.Clear();
		nullEquipNames.Clear();
		equipItemIcons.Clear();
		shipPropSlots.Clear();
		shipAvatarSlots.Clear();
	}

    /// <summary>
    /// Unchecks and forgets both the avatar and the equipment selection; HideGUI calls it so the
    /// panel reopens with nothing checked.
    /// </summary>
    private void ResetAllSelectState()
    {
        if (null != selectAvatrBtn)
		{
            selectAvatrBtn.Checked = false;
        }
        selectAvatrBtn = null;

        if (null != selectEquipBtn)
		{
			selectEquipBtn.Checked = false;
		}
		selectEquipBtn = null;
    }
	
	public void UpdateScrollList()
	{
		AvatarScrollList.UpdateCamera();
	}
	
	/// <summary>
	/// The first pass only builds the thumbnails and does not choose a ship; later passes refresh
	/// the formation labels and redraw the current ship, which UpdateShipGUI skips while
	/// CurrShipData is null.
	/// </summary>
	public override void UpdateGUI()
	{
		if (IsNeedCreate)
        {
			IsNeedCreate = false;
			CreateThumbAvatarList();
		}
		else
		{
			UpdateThumbAvatarList();
			UpdateShipGUI(CurrShipData);
		}
		
		UpdateActorWealth();
	}
	
	public override void HideGUI()
	{
		ResetAllSelectState();
	}
	
	/// <summary>
	/// A click outside the controls drops the equipment selection and the slot highlights, and
	/// redraws the attributes without any change values.
	/// </summary>
	public override void OnClickNonFunctionalArea(IUIObject obj)
	{
		if (null != selectEquipBtn)
		{
			selectEquipBtn.Checked = false;
		}
		selectEquipBtn = null;
		
		ResetItemSlotsState();
		
		if (null != CurrShipData)
		{
			UpdateShipPropGUI(CurrShipData);
		}
	}
	
	/// <summary>
	/// Returns the slot icons that accept the item's junior type, as the shared list from
	/// GetEquipIcons.
	/// </summary>
	public List<PackageUnit.IconData> FindEquipSlots(ItemSlotData data)
	{
		return GetEquipIcons(data.MItemData.BasicData.ShipEquipJuniorType);
	}
	
	public void ResetItemSlotsState()
	{
		foreach (PackageUnit.IconData data in equipItemIcons.Values)
		{
			data.itemIcon.SetItemHighLight(false, 0);
		}
	}
	
	/// <summary>
	/// Clears all highlights, then sets the highlight on each unlocked slot that fits the type.
	/// When highlighting, the slot at index 0 is also selected and the bag's selected item
	/// description and operation buttons are shown, but only if that first slot is unlocked. For
	/// SHIP_BOARD with both 41 and 42 unlocked, both glow and 41 is selected.
	/// </summary>
	public void HightlightTargetSlots(int juniorType, bool hightlight)
	{
		ResetItemSlotsState();
		
		List<PackageUnit.IconData> iconList = GetEquipIcons((ShipEquipJuniorType)juniorType);
		for (int i=0; i<iconList.Count; i++)
		{
			if (iconList[i].itemData.IsUnLock())
			{
				iconList[i].itemIcon.SetItemHighLight(hightlight, 0);
				if (hightlight && i == 0)
				{
					SelectEquipBtn(iconList[i].checkButton);
					
					PackageUnit.IconData data = GetGUIParentInst<GUIShipInfo>().RoleBagPanel.OwnPackageUnit.GetSelectedIcon();
					if (null != data)
					{
						GetGUIParentInst<GUIShipInfo>().RoleBagPanel.OwnPackageUnit.SetItemDescTips(data.itemData, true);
						GetGUIParentInst<GUIShipInfo>().RoleBagPanel.HidePackageUnitOpBtn(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// True as soon as any slot holds an item; empty slots have a null MItemData.
	/// </summary>
	private bool IsHasEquipment(WarshipData data)
	{
		foreach (ItemSlotData slotData in data.EquipmentDatas.Values)
		{
			if (null != slotData.MItemData)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Maps a junior type to slot IDs: every cannon-like type goes only to 11, hull types to 31,
	/// ship-board types to 41 and 42, and ASSISTANT to 51 and 52. Unlisted types give an empty
	/// list. An ID missing from equipItemIcons throws KeyNotFoundException, so UpdateShipGUI must
	/// have filled the map first.
	/// </summary>
	private List<PackageUnit.IconData> GetEquipIcons(ShipEquipJuniorType type)
	{
		tmpEquipItemIcons.Clear();
		switch (type)
		{
		case ShipEquipJuniorType.WEAPON_CANNON:
		case ShipEquipJuniorType.WEAPON_AIRPLANE:
		case ShipEquipJuniorType.WEAPON_FISH:
		case ShipEquipJuniorType.BIG_WEAPON_CANNON:
			tmpEquipItemIcons.Add(equipItemIcons[11]);
			break;
		case ShipEquipJuniorType.HULL:
		case ShipEquipJuniorType.THICK_HULL:
			tmpEquipItemIcons.Add(equipItemIcons[31]);
			break;
		case ShipEquipJuniorType.SHIP_BOARD:
		case ShipEquipJuniorType.THICK_SHIP_BOARD:
			tmpEquipItemIcons.Add(equipItemIcons[41]);
			tmpEquipItemIcons.Add(equipItemIcons[42]);
			break;
		case ShipEquipJuniorType.ASSISTANT:
			tmpEquipItemIcons.Add(equipItemIcons[51]);
            tmpEquipItemIcons.Add(equipItemIcons[52]);
			break;
		}
		
		return tmpEquipItemIcons;
	}
	
	/// <summary>
	/// Rebuilds the list from scratch: one container per warship in dictionary enumeration order,
	/// each named "Container" plus its index and holding one thumbnail, and the list then scrolls
	/// back to the first item.
	/// </summary>
	private void CreateThumbAvatarList()
	{
		shipAvatarSlots.Clear();
		AvatarScrollList.ClearList(true);
		int i = 0;
		Dictionary<int, WarshipData> warshipDataList = 
			Globals.Instance.MGameDataManager.MActorData.GetWarshipDataList();
		foreach (WarshipData data in warshipDataList.Values)
		{
			GameObject newItem = new GameObject("Container" + i.ToString());
			UIListItemContainer itemContainer = newItem.AddComponent<UIListItemContainer>();

			GameObject gObj = CreateThumbAvatar(data);
			// Renaming the thumbnail to its index replaces the ship name that CreateThumbAvatar
			// gave it.
			gObj.name = i.ToString();

			itemContainer.MakeChild(gObj);
			
			++i;
			AvatarScrollList.AddItem(itemContainer);
		}
		AvatarScrollList.ScrollToItem(0, 0);
	}
	
	/// <summary>
	/// Refreshes the icon and formation label of each existing thumbnail without recreating any
	/// objects.
	/// </summary>
	private void UpdateThumbAvatarList()
	{
        Dictionary<int, WarshipData> warshipDataList = 
			Globals.Instance.MGameDataManager.MActorData.GetWarshipDataList();
		foreach (WarshipData data in warshipDataList.Values)
		{
			shipAvatarSlots[data.WarShipID].UpdateAvatarData(data);
		}
	}

	/// <summary>
	/// Order matters here. Highlights and the equipment selection are cleared before equipItemIcons
	/// is rebuilt, and the slots are filled before the attributes are drawn. SetEquipItemIcon and
	/// UpdateGLGUI read CurrShipData rather than data, so callers pass the current ship.
	/// </summary>
	public void UpdateShipGUI(WarshipData data)
	{
		if (null == data)
		{
			return;
		}

		ShipNameText.Text = data.GetDisplayName();
		// The type text is the type name followed by WarshipLevelRomeChar in parentheses.
		ShipTypeText.Text = data.BasicData.TypeName + "(" + data.BasicData.WarshipLevelRomeChar + ")";
		
		ResetItemSlotsState();
		if (null != selectEquipBtn)
		{
			selectEquipBtn.Checked = false;
		}
		selectEquipBtn = null;
		equipItemIcons.Clear();
		
		foreach (ItemSlotData slot in data.EquipmentDatas.Values)
		{
			UpdateEquipIcon(slot);
		}
		
		UpdateSkillInfo(data.BasicData.TraitID);
		UpdateShipPropGUI(data);
		UpdateGLGUI(data);
	}
	
	/// <summary>
	/// A traitID of -1 hides both skill widgets and clears the button data; any other ID builds a
	/// SkillData from configuration for the icon and the tooltip.
	/// </summary>
	private void UpdateSkillInfo(int traitID)
	{
		if (traitID != -1)
		{
			SkillIconBtn.Hide(false);
			SkillIcon.Hide(false);
			SkillData skillData = new SkillData(traitID);
			skillData.FillDataFromConfig();
			SkillIcon.PlayAnim(skillData.BasicData.SkillIcon);
			SkillIconBtn.Data = skillData;
		}
		else
		{
			SkillIconBtn.Hide(true);
			SkillIcon.Hide(true);
			SkillIconBtn.Data = null;
		}
	}

	public void UpdateActorWealth()
	{
	}
	
	/// <summary>
	/// Uses the plain UpdatePropData, so every change widget is hidden. FillSpeed shows
	/// ActuallyFillSpeed and Tonnage comes from BasicData rather than PropertyData.
	/// </summary>
	public void UpdateShipPropGUI(WarshipData data)
	{
		shipPropSlots[ShipPropType.SeaAttack].UpdatePropData(ShipPropType.SeaAttack, data.PropertyData.SeaAttack);
		shipPropSlots[ShipPropType.SubmarineAttack].UpdatePropData(ShipPropType.SubmarineAttack, data.PropertyData.SubmarineAttack);
		shipPropSlots[ShipPropType.SkillAttack].UpdatePropData(ShipPropType.SkillAttack, data.PropertyData.SkillAttack);
		shipPropSlots[ShipPropType.Life].UpdatePropData(ShipPropType.Life, data.PropertyData.MaxLife);
		shipPropSlots[ShipPropType.Defense].UpdatePropData(ShipPropType.Defense, data.PropertyData.Defense);
		shipPropSlots[ShipPropType.Range].UpdatePropData(ShipPropType.Range, data.PropertyData.Range);
		shipPropSlots[ShipPropType.HitRate].UpdatePropData(ShipPropType.HitRate, data.PropertyData.HitRate);
		shipPropSlots[ShipPropType.DodgeRate].UpdatePropData(ShipPropType.DodgeRate, data.PropertyData.DodgeRate);
		shipPropSlots[ShipPropType.CritRate].UpdatePropData(ShipPropType.CritRate, data.PropertyData.CritRate);
		shipPropSlots[ShipPropType.FillSpeed].UpdatePropData(ShipPropType.FillSpeed, data.PropertyData.ActuallyFillSpeed);
		shipPropSlots[ShipPropType.Tonnage].UpdatePropData(ShipPropType.Tonnage, data.BasicData.Tonnage);
	}

	/// <summary>
	/// Does nothing without a new item. With an empty old slot, the change equals the new item's
	/// full bonus; otherwise it is new minus old, so a new ShipDefense of 120 against an old one of
	/// 80 shows +40. Tonnage and FillSpeed are left as they were drawn.
	/// </summary>
	private void UpdateCompareItemProp(WarshipData shipData, ItemSlotData oldData, ItemSlotData newData)
	{
		if (null == newData.MItemData || null == newData.MItemData.PropertyData)
		{
			return;
		}

		int tChangeVal = 0;

		if (null == oldData.MItemData || null == oldData.MItemData.PropertyData)
		{
			tChangeVal = newData.MItemData.PropertyData.ShipSeaAttack;
			shipPropSlots[ShipPropType.SeaAttack]
				.UpdatePropCompData(ShipPropType.SeaAttack, shipData.PropertyData.SeaAttack, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipSubmarineAttack;
			shipPropSlots[ShipPropType.SubmarineAttack]
				.UpdatePropCompData(ShipPropType.SubmarineAttack, shipData.PropertyData.SubmarineAttack, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipSkillAttack;
			shipPropSlots[ShipPropType.SkillAttack]
				.UpdatePropCompData(ShipPropType.SkillAttack, shipData.PropertyData.SkillAttack, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipLife;
			shipPropSlots[ShipPropType.Life]
				.UpdatePropCompData(ShipPropType.Life, shipData.PropertyData.MaxLife, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipDefense;
			shipPropSlots[ShipPropType.Defense]
				.UpdatePropCompData(ShipPropType.Defense, shipData.PropertyData.Defense, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipRange;
			shipPropSlots[ShipPropType.Range]
				.UpdatePropCompData(ShipPropType.Range, shipData.PropertyData.Range, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipHitRate;
			shipPropSlots[ShipPropType.HitRate]
				.UpdatePropCompData(ShipPropType.HitRate, shipData.PropertyData.HitRate, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipDodgeRate;
			shipPropSlots[ShipPropType.DodgeRate]
				.UpdatePropCompData(ShipPropType.DodgeRate, shipData.PropertyData.DodgeRate, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipCritRate;
			shipPropSlots[ShipPropType.CritRate]
				.UpdatePropCompData(ShipPropType.CritRate, shipData.PropertyData.CritRate, tChangeVal);
		}
		else
		{
			tChangeVal = newData.MItemData.PropertyData.ShipSeaAttack - oldData.MItemData.PropertyData.ShipSeaAttack;
			shipPropSlots[ShipPropType.SeaAttack]
				.UpdatePropCompData(ShipPropType.SeaAttack, shipData.PropertyData.SeaAttack, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipSubmarineAttack - oldData.MItemData.PropertyData.ShipSubmarineAttack;
			shipPropSlots[ShipPropType.SubmarineAttack]
				.UpdatePropCompData(ShipPropType.SubmarineAttack, shipData.PropertyData.SubmarineAttack, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipSkillAttack - oldData.MItemData.PropertyData.ShipSkillAttack;
			shipPropSlots[ShipPropType.SkillAttack]
				.UpdatePropCompData(ShipPropType.SkillAttack, shipData.PropertyData.SkillAttack, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipLife - oldData.MItemData.PropertyData.ShipLife;
			shipPropSlots[ShipPropType.Life]
				.UpdatePropCompData(ShipPropType.Life, shipData.PropertyData.MaxLife, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipDefense - oldData.MItemData.PropertyData.ShipDefense;
			shipPropSlots[ShipPropType.Defense]
				.UpdatePropCompData(ShipPropType.Defense, shipData.PropertyData.Defense, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipRange - oldData.MItemData.PropertyData.ShipRange;
			shipPropSlots[ShipPropType.Range]
				.UpdatePropCompData(ShipPropType.Range, shipData.PropertyData.Range, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipHitRate - oldData.MItemData.PropertyData.ShipHitRate;
			shipPropSlots[ShipPropType.HitRate]
				.UpdatePropCompData(ShipPropType.HitRate, shipData.PropertyData.HitRate, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipDodgeRate - oldData.MItemData.PropertyData.ShipDodgeRate;
			shipPropSlots[ShipPropType.DodgeRate]
				.UpdatePropCompData(ShipPropType.DodgeRate, shipData.PropertyData.DodgeRate, tChangeVal);
			
			tChangeVal = newData.MItemData.PropertyData.ShipCritRate - oldData.MItemData.PropertyData.ShipCritRate;
			shipPropSlots[ShipPropType.CritRate]
				.UpdatePropCompData(ShipPropType.CritRate, shipData.PropertyData.CritRate, tChangeVal);
		}
	}
	
	/// <summary>
	/// Compares by reference: picking the general already assigned to the ship redraws the plain
	/// values instead of showing zero changes.
	/// </summary>
	public void UpdateCompareGL(GeneralData newData)
	{
		if (null == CurrShipData)
		{
			return;
		}

		PlayerData actorData = Globals.Instance.MGameDataManager.MActorData;
		GeneralData oldData = actorData.GetGeneralData(CurrShipData.WarshipGeneralID);
		if (oldData != newData)
		{
			UpdateCompareGLProp(CurrShipData, oldData, newData);
		}
		else
		{
			UpdateShipPropGUI(CurrShipData);
		}
	}
	
	/// <summary>
	/// Only five attributes are compared; the other slots keep whatever they last showed. With no
	/// current general, each change is the candidate's full value, so a SeaAttack of 50 shows +50.
	/// Otherwise the difference is shown, so 50 against 30 shows +20.
	/// </summary>
	private void UpdateCompareGLProp(WarshipData shipData, GeneralData oldData, GeneralData newData)
	{
		if (null == newData || null == newData.PropertyData)
		{
			return;
		}

		int tChangeVal = 0;

		if (null == oldData || null == oldData.PropertyData)
		{
			tChangeVal = newData.PropertyData.SeaAttack;
			shipPropSlots[ShipPropType.SeaAttack]
				.UpdatePropCompData(ShipPropType.SeaAttack, shipData.PropertyData.SeaAttack, tChangeVal);
			
			tChangeVal = newData.PropertyData.SubmarineAttack;
			shipPropSlots[ShipPropType.SubmarineAttack]
				.UpdatePropCompData(ShipPropType.SubmarineAttack, shipData.PropertyData.SubmarineAttack, tChangeVal);
			
			tChangeVal = newData.PropertyData.SkillAttack;
			shipPropSlots[ShipPropType.SkillAttack]
				.UpdatePropCompData(ShipPropType.SkillAttack, shipData.PropertyData.SkillAttack, tChangeVal);
			
			tChangeVal = newData.PropertyData.Life;
			shipPropSlots[ShipPropType.Life]
				.UpdatePropCompData(ShipPropType.Life, shipData.PropertyData.MaxLife, tChangeVal);
			
			tChangeVal = newData.PropertyData.Defense;
			shipPropSlots[ShipPropType.Defense]
				.UpdatePropCompData(ShipPropType.Defense, shipData.PropertyData.Defense, tChangeVal);
		}
		else
		{
			tChangeVal = newData.PropertyData.SeaAttack - oldData.PropertyData.SeaAttack;
			shipPropSlots[ShipPropType.SeaAttack]
				.UpdatePropCompData(ShipPropType.SeaAttack, shipData.PropertyData.SeaAttack, tChangeVal);
			
			tChangeVal = newData.PropertyData.SubmarineAttack - oldData.PropertyData.SubmarineAttack;
			shipPropSlots[ShipPropType.SubmarineAttack]
				.UpdatePropCompData(ShipPropType.SubmarineAttack, shipData.PropertyData.SubmarineAttack, tChangeVal);
			
			tChangeVal = newData.PropertyData.SkillAttack - oldData.PropertyData.SkillAttack;
			shipPropSlots[ShipPropType.SkillAttack]
				.UpdatePropCompData(ShipPropType.SkillAttack, shipData.PropertyData.SkillAttack, tChangeVal);
			
			tChangeVal = newData.PropertyData.Life - oldData.PropertyData.Life;
			shipPropSlots[ShipPropType.Life]
				.UpdatePropCompData(ShipPropType.Life, shipData.PropertyData.MaxLife, tChangeVal);
			
			tChangeVal = newData.PropertyData.Defense - oldData.PropertyData.Defense;
			shipPropSlots[ShipPropType.Defense]
				.UpdatePropCompData(ShipPropType.Defense, shipData.PropertyData.Defense, tChangeVal);
		}
	}
	
	/// <summary>
	/// A general ID of -1 hides the whole general section. If the ID cannot be resolved, the
	/// section stays visible with blank texts, the avatar slot is not refreshed, and the button
	/// data becomes null.
	/// </summary>
	private void UpdateGLGUI(WarshipData data)
	{
		if (data.WarshipGeneralID == -1)
		{
			HideGLGUI(true);
			GLAvatarBtn.Data = null;
		}
		else
		{
			HideGLGUI(false);
			PlayerData actorData = Globals.Instance.MGameDataManager.MActorData;
			GeneralData glData = actorData.GetGeneralData(CurrShipData.WarshipGeneralID);
			if (null != glData)
			{
				glAvatarSlot.UpdateGeneraAvatar(glData);
				// The level number is followed by the localized word text 20700001.
				GLLevelText.Text = glData.BasicData.Level.ToString() + 
					Globals.Instance.MDataTableManager.GetWordText(20700001);
				glCommandSlot.UpdatePropData(GeneralMainPanel.GLPropType.Command, glData.PropertyData.Command.ToString());
				glValiantSlot.UpdatePropData(GeneralMainPanel.GLPropType.Valiant, glData.PropertyData.Valiant.ToString());
				glIntelligenceSlot.UpdatePropData(GeneralMainPanel.GLPropType.Intelligence, glData.PropertyData.Intelligence.ToString());
			}
			else
			{
				GLLevelText.Text = string.Empty;
				glCommandSlot.UpdatePropData(GeneralMainPanel.GLPropType.Command, string.Empty);
				glValiantSlot.UpdatePropData(GeneralMainPanel.GLPropType.Valiant, string.Empty);
				glIntelligenceSlot.UpdatePropData(GeneralMainPanel.GLPropType.Intelligence, string.Empty);
			}

			GLAvatarBtn.Data = glData;
		}
	}
	
	/// <summary>
	/// SetActiveRecursively switches the root and all of its children together.
	/// </summary>
	private void HideGLGUI(bool hide)
	{
		GLRoot.gameObject.SetActiveRecursively(!hide);
	}
	
	/// <summary>
	/// Binds the slot data to its button, where SelectEquipBtn reads it back, and records an
	/// IconData under the slot's location ID, replacing any earlier entry for that ID.
	/// </summary>
	public void UpdateEquipIcon(ItemSlotData slotData)
	{
		if (!equipSlots.ContainsKey(slotData.LocationID))
		{
			Debug.LogError("[SingleGeneralInfo:] Cann't find the equipment slot " + slotData.LocationID + ".");
			return;
		}
		
		UICheckButton checkBtn = equipSlots[slotData.LocationID];
		checkBtn.Data = slotData;
		
		PackedSprite sprite = checkBtn.transform.FindChild("Icon").GetComponent<PackedSprite>();
		SetEquipItemIcon(sprite, slotData);
		
		equipItemIcons[slotData.LocationID] = new PackageUnit.IconData(slotData, checkBtn);
	}
	
	/// <summary>
	/// A locked slot shows the lock sprite and an occupied slot shows its item's icon. An empty
	/// slot 11 picks its sprite from the ship's big type and is left unchanged for a type not
	/// listed; other empty slots take their sprite from nullEquipNames.
	/// </summary>
	private void SetEquipItemIcon(PackedSprite sprite, ItemSlotData slotData)
	{
		if (slotData.IsUnLock())
		{
			if (null == slotData.MItemData)
			{
				if (slotData.LocationID == 11)
				{
					if (CurrShipData.BasicData.Type == EWarshipBigType.RocketLauncher)
					{
						sprite.PlayAnim("Ite_Feiji");
					}
					else if (CurrShipData.BasicData.Type == EWarshipBigType.AntiTank)
					{
						sprite.PlayAnim("Ite_Yulei");
					}
					else if (CurrShipData.BasicData.Type == EWarshipBigType.Tank)
					{
						sprite.PlayAnim("Ite_Huopao");
					}
				}
				else
				{
					sprite.PlayAnim(nullEquipNames[slotData.LocationID]);
				}
			}
			else
			{
				sprite.PlayAnim(slotData.MItemData.BasicData.Icon);
			}
		}
		else
		{
			sprite.PlayAnim("Ite_LockNormal");
		}
	}
	
	/// <summary>
	/// Clones the prefab, places it at local z -1, wraps and fills it, and hooks the click handler.
	/// Registering by WarShipID throws ArgumentException if two ships share an ID.
	/// </summary>
	private GameObject CreateThumbAvatar(WarshipData data)
	{
		GameObject avatarObj = 
			Instantiate(ThumbAvatarTP, Vector3.zero, Quaternion.identity) as GameObject;
        avatarObj.name = data.BasicData.Name;
        avatarObj.transform.localPosition = new Vector3(0f,0f,-1f);
		
		ShipAvatarSlot avatarSlot = new ShipAvatarSlot(avatarObj.transform);
		avatarSlot.UpdateAvatarData(data);

        avatarSlot.eventBtn.SetValueChangedDelegate(OnClickThumbAvatar);

		shipAvatarSlots.Add(data.WarShipID, avatarSlot);

		return avatarObj;
	}
    
	private void OnClickThumbAvatar(IUIObject obj)
	{
		SelectTheAvatar(obj);
	}
	
	/// <summary>
	/// Updates the checked avatar and the current ship, redraws the ship, and reloads the 3D tank
	/// if it is showing. UpdateShipGUI runs before UpdateCompareGL so the general comparison sits
	/// on fresh values. The appoint button reads WordLeave when the candidate general already holds
	/// this ship, and WordAppoint otherwise.
	/// </summary>
	private void SelectTheAvatar(IUIObject obj)
	{
		ResetItemSlotsState();
		if (null != selectAvatrBtn)
		{
			selectAvatrBtn.Checked = false;
		}
		selectAvatrBtn = (UICheckButton)obj;
		selectAvatrBtn.Checked = true;
		
		CurrShipData = selectAvatrBtn.Data as WarshipData;
		UpdateShipGUI(CurrShipData);

		GUIShipInfo shipInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIShipInfo>();
		if (null != shipInfo)
		{
			ShipInfo3DTankControl control = shipInfo.show3DTankControl;
			if (control.Show3DTank)
			{
				control.LoadTank(CurrShipData);
			}
		}
		
		bool isChangePanelShow = GetGUIParentInst<GUIShipInfo>().IsChildPanelVisible(GUIShipInfo.ChildPanelType.GLChange);
		if (isChangePanelShow && null != GetGUIParentInst<GUIShipInfo>().GLChangePanel.CurrGLData)
		{
			UpdateCompareGL(GetGUIParentInst<GUIShipInfo>().GLChangePanel.CurrGLData);
			
			if (CurrShipData.WarShipID == GetGUIParentInst<GUIShipInfo>().GLChangePanel.CurrGLData.HoldWarshipID)
			{
				GetGUIParentInst<GUIShipInfo>().GLChangePanel.AppointBtn.Text = GetGUIParentInst<GUIShipInfo>().GLChangePanel.WordLeave;
			}
			else
			{
				GetGUIParentInst<GUIShipInfo>().GLChangePanel.AppointBtn.Text = GetGUIParentInst<GUIShipInfo>().GLChangePanel.WordAppoint;
			}
		}
	}
	
	/// <summary>
	/// Copies the dictionary values into a list so neighbors can be reached by index. With three
	/// ships and the current one at index 0, Prev is null and Next is the ship at index 1; a ship
	/// not found leaves both null.
	/// </summary>
	private void UpdatePrevNextData(WarshipData data)
	{		
		List<WarshipData> dataList = new List<WarshipData>();
        Dictionary<int, WarshipData> warshipDataList = 
			Globals.Instance.MGameDataManager.MActorData.GetWarshipDataList();
		foreach (WarshipData tData in warshipDataList.Values)
		{
		    dataList.Add(tData);
		}
		
        int currIdx = dataList.FindIndex((obj) => { return data.WarShipID == obj.WarShipID; });
		PrevShipData = null;
		NextShipData = null;
        if (currIdx == -1)
        {
            return;
        }
		if (currIdx-1 >= 0)
		{
			PrevShipData = dataList[currIdx-1];
		}
		if (currIdx+1 < dataList.Count)
		{
			NextShipData = dataList[currIdx+1];
		}
	}
	
	private void OnDoubleClick(IUIObject obj)
	{
	}
	
	private void OnClickEquipIcon(IUIObject obj)
	{
		SelectEquipBtn(obj);
	}
	
	/// <summary>
	/// Checks the clicked slot and publishes its IconData to the parent, or null if the slot is not
	/// in equipItemIcons. When the bag has a selected item, take-off and sell are hidden, the
	/// operation button is shown, and the values are compared only if the item fits this slot. The
	/// slot's Data must be an ItemSlotData, which UpdateEquipIcon sets.
	/// </summary>
	private void SelectEquipBtn(IUIObject obj)
	{
		if (null != selectEquipBtn)
		{
			selectEquipBtn.Checked = false;
		}
		selectEquipBtn = (UICheckButton)obj;
		selectEquipBtn.Checked = true;

		ItemSlotData itemSlotData = ((IEZDragDrop)obj).Data as ItemSlotData;
		GetGUIParentInst<GUIShipInfo>().EquipSideSelected = GetIconData(itemSlotData);
		
		PackageUnit.IconData packageIconData = GetGUIParentInst<GUIShipInfo>().RoleBagPanel.OwnPackageUnit.GetSelectedIcon();
		if (null != packageIconData && null != packageIconData.itemData.MItemData)
		{
			GetGUIParentInst<GUIShipInfo>().RoleBagPanel.TakeOffBtn.Hide(true);
			GetGUIParentInst<GUIShipInfo>().RoleBagPanel.OwnPackageUnit.SellBtn.Hide(true);
			GetGUIParentInst<GUIShipInfo>().RoleBagPanel.OwnPackageUnit.OperationBtn.Hide(false);

			if (IsValideCompare(selectEquipBtn, packageIconData))
			{
				UpdateCompareItemProp(CurrShipData, itemSlotData, packageIconData.itemData);
			}
			else
			{
				UpdateShipPropGUI(CurrShipData);
			}
		}
		else
		{
			GetGUIParentInst<GUIShipInfo>().RoleBagPanel.HidePackageUnitOpBtn(true);
		}

		if (null != itemSlotData.MItemData)
		{
			GetGUIParentInst<GUIShipInfo>().RoleBagPanel.SetItemDescText(itemSlotData);
		}
		else
		{
			GetGUIParentInst<GUIShipInfo>().RoleBagPanel.TakeOffBtn.Hide(true);
		}
	}
	
	/// <summary>
	/// True only when the clicked button is one of the slots returned for the bag item's junior
	/// type; a SHIP_BOARD item is valid on 41 or 42 but not on 31.
	/// </summary>
	private bool IsValideCompare(UIButton equipBtn, PackageUnit.IconData packageIconData)
	{
		if (null == packageIconData || null == packageIconData.itemData.MItemData)
		{
			return false;
		}
		
		List<PackageUnit.IconData> equipIcons = FindEquipSlots(packageIconData.itemData);
		for (int i=0; i<equipIcons.Count; ++i)
		{
			if (equipIcons[i].checkButton == equipBtn)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Linear search by LocationID; it returns null when no slot of the current ship has that
	/// location.
	/// </summary>
	private PackageUnit.IconData GetIconData(ItemSlotData data)
	{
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
