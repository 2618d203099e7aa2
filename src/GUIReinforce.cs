/*
 * Drives the equipment reinforce window: one scroll list of warships (plus at most one ship-bag
 * entry), a second list of the chosen source's strengthenable equipment, and a right panel with
 * the selected item's stats and cost. Selection lives in the shared MReinForceManager as
 * mCurrSelectWarshipID (-1 meaning the ship bag) and mCurrSelectItemID (a slot LocationID), so it
 * survives hiding and reshowing. SetVisible(true) rebuilds the ship list, refreshes the button and
 * restores the selection through InitPreScrollListData, which calls UpdateScrollListEquip and then
 * UpdatePanelRightItemData in that order. The reinforce buttons send network requests, and the
 * server callbacks refresh the selected row and the panel. UpdateCDTime is called from outside to
 * drive the cooldown bar and text.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Awake must run InitViewComponent before any other method here, because every other method
/// dereferences the components it looks up.
/// </summary>
public class GUIReinforce : GUIWindowForm
	{
		private Transform _mRootTransform;

		private UIScrollList mListShip = null;
		private UIScrollList mListEquip = null;
		private UIButton mBtnReinForce = null;
		private UIButton mBtnReinForceBatch = null;

		private UIProgressBar mProgressBarCD = null;
		private UIProgressBar mProgressBarCDBang = null;
		/// <summary>
		/// Points at either mProgressBarCD or mProgressBarCDBang, chosen by BtnReinForceUpdate from
		/// isBang. UpdateCDTime writes only to this bar.
		/// </summary>
		private UIProgressBar mCurrOperateProgressBar = null;

		/// <summary>
		/// Visible only while the manager's isTimeGoing is set; BtnReinForceUpdate toggles its
		/// renderer.
		/// </summary>
		private SpriteText mTextTimeCD = null;

		/// <summary>
		/// Right-panel widgets that UpdatePanelRightItemData fills for the selected equipment.
		/// UpdateScrollListEquip hides most of them whenever the equipment list changes.
		/// </summary>
		PackedSprite mRightItemIcon = null;
		SpriteText mRightItemName = null;
		SpriteText mRightItemLevel = null;
		SpriteText mRightAttribute1 = null;
		SpriteText mRightAttribute2 = null;
		SpriteText mRightAttribute3 = null;
		SpriteText mRightCDMoney = null;
		SpriteText mShipName = null;

		/// <summary>
		/// Prefabs cloned for each list row: the ship background doubles as the ship radio button,
		/// and the no-equip prefab is the icon for the ship-bag entry.
		/// </summary>
		public GameObject cSingleShipIconPreb = null;
		public GameObject cShipIconBGPreb = null;
		public GameObject cEquipItemPreb = null;
		public GameObject cShipNoEquipPreb = null;

		/// <summary>
		/// Ship radios in list order. Each Data holds a WarShipID, or -1 for the bag entry.
		/// Exclusivity is kept by hand in ShipItemClick and InitPreScrollListData.
		/// </summary>
		List<UIRadioBtn> listShipIconRadio = new List<UIRadioBtn>();
		/// <summary>
		/// Equipment rows in list order. Each radio's Data holds the slot LocationID, which is the
		/// value later stored as mCurrSelectItemID.
		/// </summary>
		List<RadioText> listEquipRadio = new List<RadioText>();

		/// <summary>
		/// Pairs an equipment row's radio with its level label, so a server response can rewrite
		/// the level text of whichever row is checked without rebuilding the list.
		/// </summary>
		public class RadioText
			{
				public UIRadioBtn radio = null;
				public SpriteText text = null;
				public RadioText(UIRadioBtn radio,SpriteText text)
				{
					this.radio = radio;
					this.text = text;
				}
			}

		public GUIReinforce()
			{
			}

		/// <summary>
		/// Returns early outside play mode or while the GUI manager is missing, and then leaves
		/// every component field null.
		/// </summary>
		protected override void Awake()
			{
				base.Awake();
				if (!Application.isPlaying || null == Singleton<Globals>.Instance.MGUIManager)
					{
						return;
					}
				InitViewComponent();
			}

		/// <summary>
		/// The _mIsLoaded guard makes this run once: the window is parented to the GUI camera at
		/// depth 120 and given GUILevel 9.
		/// </summary>
		public override void InitializeGUI()
			{
				if (_mIsLoaded)
					{
						return;
					}
				_mIsLoaded = true;
				_mRootTransform = this.transform;
				_mRootTransform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
				_mRootTransform.localPosition = new Vector3(0.0f, 0.0f, 120.0f);
				GUILevel = 9;
			}

		/// <summary>
		/// Every path below is a fixed child path under CustomRoot; if one is missing, Find returns
		/// null and the chained GetComponent throws.
		/// </summary>
		private void InitViewComponent()
			{
				Transform customRoot = this.transform.Find("CustomRoot");

				_mCloseBtn.SetValueChangedDelegate(BtnCloseClick);

				mListShip = customRoot.Find("ScrollListShip").GetComponent(typeof(UIScrollList)) as UIScrollList;
				mListEquip = customRoot.Find("ScrollListEquip").GetComponent(typeof(UIScrollList)) as UIScrollList;
			
				mShipName = customRoot.Find("PackedSprite14ShipName/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;

				mBtnReinForce = customRoot.Find("Button1").GetComponent(typeof(UIButton)) as UIButton;
				// Starts disabled; UpdatePanelRightItemData enables it only after a valid item is
				// resolved.
				mBtnReinForce.SetValueChangedDelegate(BtnCDClick);
				mBtnReinForce.SetControlState(UIButton.CONTROL_STATE.DISABLED);

				mBtnReinForceBatch = customRoot.Find("ButtonBatch").GetComponent(typeof(UIButton)) as UIButton;
				// The VIP level is read once here, so a level change after Awake does not show or
				// hide the batch button. Below level 2 the button is hidden by zero scale and gets
				// no delegate.
				if (Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData.Level >= 2)
					{
						mBtnReinForceBatch.SetValueChangedDelegate(BtnCDClickBatch);
					}
				else
					{
						mBtnReinForceBatch.transform.localScale = Vector3.zero;
					}

				mProgressBarCD = customRoot.Find("ProgressBar4").GetComponent(typeof(UIProgressBar)) as UIProgressBar;
				// Both bars start at z 0. BtnReinForceUpdate later pulls only the active bar
				// forward while the timer runs.
				Vector3 pos = mProgressBarCD.transform.localPosition;
				mProgressBarCD.transform.localPosition = new Vector3(pos.x, pos.y, 0.0f);
				mProgressBarCDBang = customRoot.Find("ProgressBar5").GetComponent(typeof(UIProgressBar)) as UIProgressBar;
				pos = mProgressBarCDBang.transform.localPosition;
				mProgressBarCDBang.transform.localPosition = new Vector3(pos.x, pos.y, 0.0f);
				mCurrOperateProgressBar = mProgressBarCD;

				mTextTimeCD = customRoot.Find("TextCDTime").GetComponent(typeof(SpriteText)) as SpriteText;
				mTextTimeCD.renderer.enabled = false;

				mRightItemIcon = customRoot.Find("BackGround22/ItemBasic").GetComponent(typeof(PackedSprite)) as PackedSprite;
				mRightItemIcon.renderer.enabled = false;
				mRightItemName = customRoot.Find("BackGround22/name").GetComponent(typeof(SpriteText)) as SpriteText;
				mRightItemLevel = customRoot.Find("BackGround22/level").GetComponent(typeof(SpriteText)) as SpriteText;
				mRightAttribute1 = customRoot.Find("PackedSprite14A1/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
				mRightAttribute2 = customRoot.Find("PackedSprite14A2/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
				mRightAttribute3 = customRoot.Find("PackedSprite14A3/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
				mRightCDMoney = customRoot.Find("PackedSprite14A4/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
				// Cleared once here. Nothing later in this class assigns it text, so it shows
				// blank when the weapon case enables it.
				if (mRightAttribute2 != null)
					{
						mRightAttribute2.Text = string.Empty;
					}
			}

		/// <summary>
		/// Handles a single reinforce response. It adopts the response's warship id, resolves the
		/// slot for mCurrSelectItemID the same way UpdatePanelRightItemData does, and returns
		/// quietly if the bag item, ship or slot is gone.
		/// </summary>
		public void UpdateDataFromServer(sg.Equipment_Reinforce_Res res)
			{
				Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID = res.roleWarShipId;
				ItemSlotData itemSlot = null;
				if (Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID == -1)
					{
						itemSlot = ItemDataManager.Instance.GetItemData(ItemSlotType.SHIP_BAG, Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID);
						if (itemSlot == null)
							{
								return;
							}
					}
				else
					{
						WarshipData warshipData = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID);
						if (warshipData == null)
							{
								return;
							}
						if (!warshipData.EquipmentDatas.ContainsKey(Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID))
							{
								return;
							}
						itemSlot = warshipData.EquipmentDatas[Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID];
					}

				// Only the first checked row is updated. The level text is taken from the freshly
				// resolved slot, so the list row matches the right panel without a rebuild.
				foreach(RadioText radio in listEquipRadio)
					{
						if (radio.radio.Value)
							{
								radio.text.Text = itemSlot.MItemData.StrengthenData.StrengthenLevelName;
								break;
							}
					}
				UpdatePanelRightItemData (Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID);
				BtnReinForceUpdate();
			}

		/// <summary>
		/// Same refresh as UpdateDataFromServer, reached from the batch reinforce callback in
		/// BtnCDClickBatch.
		/// </summary>
		public void UpdateBatchDataFromServer(sg.Equipment_Batch_Reinforce_Res res)
			{
				Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID = res.roleWarShipId;
				ItemSlotData itemSlot = null;
				if (Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID == -1)
					{
						itemSlot = ItemDataManager.Instance.GetItemData(ItemSlotType.SHIP_BAG, Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID);
						if (itemSlot == null)
							{
								return;
							}
					}
				else
					{
						WarshipData warshipData = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID);
						if (warshipData == null)
							{
								return;
							}
						if (!warshipData.EquipmentDatas.ContainsKey(Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID))
							{
								return;
							}
						itemSlot = warshipData.EquipmentDatas[Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID];
					}

				foreach(RadioText radio in listEquipRadio)
					{
						if (radio.radio.Value)
							{
								radio.text.Text = itemSlot.MItemData.StrengthenData.StrengthenLevelName;
								break;
							}
					}
				UpdatePanelRightItemData (Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID);
				BtnReinForceUpdate();
			}

		/// <summary>
		/// Sets the button caption and the active cooldown bar from isBang, then arranges bar
		/// depths and the timer text from isTimeGoing. SetVisible and both server-update methods
		/// call it.
		/// </summary>
		public void BtnReinForceUpdate ()
			{
				if (Singleton<Globals>.Instance.MReinForceManager.isBang)
					{
						mBtnReinForce.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900046);
						mCurrOperateProgressBar = mProgressBarCDBang;
					}
				else
					{
						mBtnReinForce.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900040);
						mCurrOperateProgressBar = mProgressBarCD;
					}

				// Both bars are reset to z 0 first, so a bar moved forward earlier does not stay
				// in front after isBang flips.
				mProgressBarCD.transform.localPosition = new Vector3(mProgressBarCD.transform.localPosition.x, mProgressBarCD.transform.localPosition.y, 0);
				mProgressBarCDBang.transform.localPosition = new Vector3(mProgressBarCDBang.transform.localPosition.x,mProgressBarCDBang.transform.localPosition.y, 0);

				// While the timer runs, only the current bar is moved to z -4, off the shared z 0
				// of the other bar. With the timer idle both bars stay at 0.
				if (Singleton<Globals>.Instance.MReinForceManager.isTimeGoing)
					{
						mProgressBarCD.transform.localPosition = new Vector3(mProgressBarCD.transform.localPosition.x, mProgressBarCD.transform.localPosition.y, 0);
						mProgressBarCDBang.transform.localPosition = new Vector3(mProgressBarCDBang.transform.localPosition.x,mProgressBarCDBang.transform.localPosition.y, 0);
						mCurrOperateProgressBar.transform.localPosition = new Vector3(mCurrOperateProgressBar.transform.localPosition.x, mCurrOperateProgressBar.transform.localPosition.y, -4);
					}
				mTextTimeCD.renderer.enabled = Singleton<Globals>.Instance.MReinForceManager.isTimeGoing;
			}

		/// <summary>
		/// Rebuilds the ship list from scratch and clears listShipIconRadio with it, so radios from
		/// an earlier build are never reused.
		/// </summary>
		void UpdateScrollListShip()
			{
				Dictionary<int,WarshipData> dataList = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipDataList();
				listShipIconRadio.Clear();
				mListShip.ClearList(true);
				foreach(WarshipData data in dataList.Values)
					{
						// A warship is listed only if at least one of its equipment slots has item
						// data with StrengthenData; ships with nothing strengthenable are skipped.
						bool isNeedContinue = true;
						foreach(ItemSlotData slot in data.EquipmentDatas.Values)
							{
								if (slot.MItemData != null && slot.MItemData.StrengthenData != null) {
									isNeedContinue = false;
									break;
								}
							}
						if (isNeedContinue)
							{
								continue;
							}

						GameObject containerGo = new GameObject("container");
						UIListItemContainer listItemContainer = containerGo.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;

						GameObject bgGo = GameObject.Instantiate(cShipIconBGPreb) as GameObject;
						bgGo.transform.localPosition = Vector3.zero;
						UIRadioBtn bgRadio = bgGo.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
						listShipIconRadio.Add(bgRadio);
						bgRadio.Data = data.WarShipID;
						bgRadio.SetInputDelegate(ShipItemClick);

						GameObject shipGo = GameObject.Instantiate(cSingleShipIconPreb) as GameObject;
						shipGo.transform.parent = bgGo.transform;
						shipGo.transform.localPosition = new Vector3(0.0f,0.0f,-0.1f);

						PackedSprite shipIcon = shipGo.GetComponent(typeof(PackedSprite)) as PackedSprite;
						shipIcon.PlayAnim(data.BasicData.Icon);

						listItemContainer.MakeChild(bgGo);
						mListShip.AddItem(listItemContainer);
					}

				// After the ships comes the ship bag, represented by a single entry whose radio
				// Data is -1.
				List<ItemSlotData> slotDataList = ItemDataManager.Instance.GetItemDataList (ItemSlotType.SHIP_BAG);
				foreach (ItemSlotData slot in slotDataList)
					{
						if (slot.MItemData == null || slot.MItemData.StrengthenData == null)
						{
							continue;
						}
						GameObject containerGo = new GameObject("container");
						UIListItemContainer listItemContainer = containerGo.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
						
						GameObject bgGo = GameObject.Instantiate(cShipIconBGPreb) as GameObject;
						bgGo.transform.localPosition = Vector3.zero;
						UIRadioBtn bgRadio = bgGo.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
						listShipIconRadio.Add(bgRadio);
						// -1 is the ship-bag marker. UpdateScrollListEquip and the click handlers
						// branch on it to read from ItemDataManager's SHIP_BAG instead of a
						// warship.
						bgRadio.Data = -1;
						bgRadio.SetInputDelegate(ShipItemClick);
						
						GameObject shipGo = GameObject.Instantiate(cShipNoEquipPreb) as GameObject;
						shipGo.transform.parent = bgGo.transform;
						shipGo.transform.localPosition = new Vector3(0.0f,0.0f,-0.1f);
						
						listItemContainer.MakeChild(bgGo);
						mListShip.AddItem(listItemContainer);
						// The loop stops at the first bag item with StrengthenData, so the bag
						// gets at most one entry, and none when no bag item qualifies.
						break;
					}
			}

		/// <summary>
		/// Hides the right panel and disables the reinforce button before rebuilding, so nothing
		/// stale shows until an item is picked again.
		/// </summary>
		void UpdateScrollListEquip(int warshipID)
			{
				mRightItemIcon.renderer.enabled = false;
				mRightItemName.renderer.enabled = false;
				mRightItemLevel.renderer.enabled = false;
				mRightAttribute1.renderer.enabled = false;
				mRightAttribute2.renderer.enabled = false;
				mRightAttribute3.renderer.enabled = false;
				mShipName.renderer.enabled = false;

				mBtnReinForce.SetControlState(UIButton.CONTROL_STATE.DISABLED);

				int containerIndex = 0;
				if (warshipID == -1)
					{
						// The bag selection is recorded before the list is built. The warship
						// branch records its id only after the ship lookup succeeds.
						Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID = warshipID;

						List<ItemSlotData> slotDataList = ItemDataManager.Instance.GetItemDataList (ItemSlotType.SHIP_BAG);
						listEquipRadio.Clear();
						mListEquip.ClearList(true);
						containerIndex = 0;
						foreach (ItemSlotData slot in slotDataList)
							{
								if (slot.MItemData == null || slot.MItemData.StrengthenData == null)
									{
										continue;
									}
								// Bag rows use GetDisplayName, while warship rows below use
								// BasicData.Name.
								string itemName = slot.MItemData.GetDisplayName();
								string itemLevel = slot.MItemData.StrengthenData.StrengthenLevelName;
								string itemIcon = slot.MItemData.BasicData.Icon;
								GameObject containerGo = new GameObject("container" + containerIndex);
								UIListItemContainer listItemContainer = containerGo.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;

								GameObject itemGo = GameObject.Instantiate(cEquipItemPreb) as GameObject;
								UIRadioBtn itemRadio = itemGo.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
								// LocationID is the key later passed to UpdatePanelRightItemData
								// and used to index EquipmentDatas or the SHIP_BAG lookup.
								itemRadio.Data = slot.LocationID;
								itemRadio.SetInputDelegate(EquipItemClick);

								PackedSprite itemIconSprite = itemGo.transform.Find("ItemBasic").GetComponent(typeof(PackedSprite)) as PackedSprite;
								itemIconSprite.PlayAnim(itemIcon);

								SpriteText itemNameSprite = itemGo.transform.Find("Name").GetComponent(typeof(SpriteText)) as SpriteText;
								itemNameSprite.Text = itemName;

								SpriteText itemLevelSprite = itemGo.transform.Find("Level").GetComponent(typeof(SpriteText)) as SpriteText;
								itemLevelSprite.Text = itemLevel;

								// The level label is kept with its radio so UpdateDataFromServer
								// can rewrite it in place.
								listEquipRadio.Add(new RadioText(itemRadio,itemLevelSprite));
								listItemContainer.MakeChild(itemGo);
								itemGo.transform.localPosition = Vector3.zero;
								mListEquip.AddItem(listItemContainer);

								containerIndex++;
							}
						// The teaching-manager notification is sent only on the bag branch, after
						// its list is built.
						Singleton<Globals>.Instance.MTeachManager.NewOpenWindowEvent (this.gameObject.name);
						return;
					}

				// If the warship no longer exists, this returns with the panel hidden but the old
				// equipment list and mCurrSelectWarshipID left as they were.
				WarshipData data = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(warshipID);
				if (data == null)
					{
						return;
					}
				Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID = warshipID;

				mShipName.renderer.enabled = true;
				mShipName.Text = data.GetDisplayName();

				listEquipRadio.Clear();
				mListEquip.ClearList(true);
				containerIndex = 0;
				foreach (ItemSlotData slot in data.EquipmentDatas.Values)
					{
						if (slot.MItemData == null || slot.MItemData.StrengthenData == null)
							{
								continue;
							}
						// Same row-building steps as the bag branch, fed from the ship's
						// EquipmentDatas and skipping slots without StrengthenData.
						string itemName = slot.MItemData.BasicData.Name;
						string itemLevel = slot.MItemData.StrengthenData.StrengthenLevelName;
						string itemIcon = slot.MItemData.BasicData.Icon;
						GameObject containerGo = new GameObject("container" + containerIndex);
						UIListItemContainer listItemContainer = containerGo.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
				
						GameObject itemGo = GameObject.Instantiate(cEquipItemPreb) as GameObject;
						UIRadioBtn itemRadio = itemGo.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
						itemRadio.Data = slot.LocationID;
						itemRadio.SetInputDelegate(EquipItemClick);
				
						PackedSprite itemIconSprite = itemGo.transform.Find("ItemBasic").GetComponent(typeof(PackedSprite)) as PackedSprite;
						itemIconSprite.PlayAnim(itemIcon);
				
						SpriteText itemNameSprite = itemGo.transform.Find("Name").GetComponent(typeof(SpriteText)) as SpriteText;
						itemNameSprite.Text = itemName;
				
						SpriteText itemLevelSprite = itemGo.transform.Find("Level").GetComponent(typeof(SpriteText)) as SpriteText;
						itemLevelSprite.Text = itemLevel;
				
						listEquipRadio.Add(new RadioText(itemRadio,itemLevelSprite));
						listItemContainer.MakeChild(itemGo);
						itemGo.transform.localPosition = Vector3.zero;
						mListEquip.AddItem(listItemContainer);
				
						containerIndex++;
					}
			}

		/// <summary>
		/// Reacts only to TAP. It checks the tapped ship, clears the rest, rebuilds the equipment
		/// list, then lets InitPreScrollListData pick the equipment row.
		/// </summary>
		private void ShipItemClick(ref POINTER_INFO ptr)
			{
				switch (ptr.evt)
					{
						case POINTER_INFO.INPUT_EVENT.TAP:
							UIRadioBtn targetBtn = (UIRadioBtn)ptr.targetObj;
							targetBtn.Value = true;
							// Radio exclusivity is enforced here rather than relied on, so exactly
							// the tapped radio stays checked.
							foreach(UIRadioBtn radio in listShipIconRadio)
								{
									if (radio != targetBtn && radio.Value)
										{
											radio.Value = false;
										}
								}
							// UpdateScrollListEquip stores the new warship id first.
							// InitPreScrollListData then finds that radio and builds the equipment
							// list again before choosing the saved or first item.
							UpdateScrollListEquip((int)targetBtn.Data);
							InitPreScrollListData();
							break;
					}
			}

		/// <summary>
		/// Reacts to PRESS rather than TAP. It checks the pressed row, clears the others and shows
		/// that item in the right panel.
		/// </summary>
		private void EquipItemClick(ref POINTER_INFO ptr)
			{
				switch (ptr.evt)
					{
						case POINTER_INFO.INPUT_EVENT.PRESS:
							UIRadioBtn targetBtn = (UIRadioBtn)ptr.targetObj;
							targetBtn.Value = true;
							foreach(RadioText radio in listEquipRadio)
								{
			
									if (radio.radio != targetBtn && radio.radio.Value)
										{
											radio.radio.Value = false;
										}
								}
							UpdatePanelRightItemData((int)targetBtn.Data);
							break;
					}
			}

		/// <summary>
		/// Resolves the slot from mCurrSelectWarshipID: the SHIP_BAG lookup for -1, otherwise the
		/// warship's EquipmentDatas. Any missing piece returns early, leaving mCurrSelectItemID and
		/// the button unchanged.
		/// </summary>
		private void UpdatePanelRightItemData(int shipEquipLocationID)
			{
				ItemSlotData itemSlot = null;
				if (Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID == -1)
					{
						itemSlot = ItemDataManager.Instance.GetItemData(ItemSlotType.SHIP_BAG, shipEquipLocationID);
						if (itemSlot == null)
							{
								return;
							}
					}
				else
					{
						WarshipData warshipData = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID);
						if (warshipData == null)
							{
								return;
							}
						if (!warshipData.EquipmentDatas.ContainsKey(shipEquipLocationID))
							{
								return;
							}
						itemSlot = warshipData.EquipmentDatas[shipEquipLocationID];
					}

				// The item id is stored only after a slot resolved, so the reinforce handlers can
				// always re-resolve it while the data is unchanged.
				Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID = shipEquipLocationID;

				//强化按钮可用
				mBtnReinForce.SetControlState(UIButton.CONTROL_STATE.NORMAL);

				// icon
				mRightItemIcon.renderer.enabled = true;
				mRightItemIcon.PlayAnim(itemSlot.MItemData.BasicData.Icon);
				// name
				mRightItemName.renderer.enabled = true;
				mRightItemName.Text = itemSlot.MItemData.GetDisplayName();
				// level
				mRightItemLevel.renderer.enabled = true;
				mRightItemLevel.Text = itemSlot.MItemData.StrengthenData.StrengthenLevelName;

				// 部件属性
				mRightAttribute1.renderer.enabled = false;
				mRightAttribute2.renderer.enabled = false;
				mRightAttribute3.renderer.enabled = false;
				ItemStrengthenData strengthenData = itemSlot.MItemData.StrengthenData;
				switch(itemSlot.MItemData.BasicData.ShipEquipJuniorType)
					{
					case ShipEquipJuniorType.WEAPON_CANNON:
					case ShipEquipJuniorType.WEAPON_AIRPLANE:
					case ShipEquipJuniorType.WEAPON_FISH:
					case ShipEquipJuniorType.BIG_WEAPON_CANNON:
						// Damage is the integer mean of max and min, and the bracket shows the
						// gain at the next level. Example: max 120 and min 81 give 100; next 130
						// and 90 give 110, so the line reads "+100  (+10)".
						int curDamage = (strengthenData.MaxSeaAttack + strengthenData.MinSeaAttack) / 2;
						int nextDamage = (strengthenData.NextMaxSeaAttack + strengthenData.NextMinSeaAttack) / 2 - curDamage;
						
						int curSubmarineDamage = (strengthenData.MaxSubmarineAttack + strengthenData.MinSubmarineAttack) / 2;
						int nextSubmarineDamage = (strengthenData.NextMaxSubmarineAttack + strengthenData.NextMinSubmarineAttack) / 2 - curSubmarineDamage;
						
						int skillAttack = strengthenData.SkillAttackAddition;
						int nextSkillAttack = strengthenData.NextSkillAttackAddition - skillAttack;
						
						// The bracket is added only for a positive gain, so a zero or negative
						// difference shows just the current value.
						if (nextDamage > 0)
							{
								mRightAttribute1.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600019) + "  +" + curDamage + "  (+" + nextDamage + ")";
							}
						else
							{
								mRightAttribute1.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600019) + "  +" + curDamage;
							}
						
						if (nextSkillAttack > 0)
							{
								mRightAttribute3.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600021) + "  +" + skillAttack + "  (+" + nextSkillAttack + ")";
							}
						else
							{
								mRightAttribute3.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600021) + "  +" + skillAttack;
							}

						mRightAttribute1.renderer.enabled = true;
						mRightAttribute2.renderer.enabled = true;
						mRightAttribute3.renderer.enabled = true;
						break;
					case ShipEquipJuniorType.HULL:
					case ShipEquipJuniorType.THICK_HULL:
						// Hull and board types show one line each: defense or life, with the same
						// current-plus-gain format as above.
						int curWarHull = strengthenData.WarshipDefense;
						int nextWarHull = strengthenData.NextWarshipDefense - curWarHull;
						if (nextWarHull > 0)
							{
								mRightAttribute1.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700026) + "  +" + curWarHull + "  (+" + nextWarHull + ")";
							}
						else
							{
								mRightAttribute1.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700026) + "  +" + curWarHull;
							}

						mRightAttribute1.renderer.enabled = true;
						break;
					case ShipEquipJuniorType.SHIP_BOARD:
					case ShipEquipJuniorType.THICK_SHIP_BOARD:
						int curLife = strengthenData.WarshipLife;
						int nextLife = strengthenData.NextWarshipLife - curLife;
						if (nextLife > 0)
							{
								mRightAttribute1.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700025) + "  +" + curLife + "  (+" + nextLife + ")";
							}
						else
							{
								mRightAttribute1.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700025) + "  +" + curLife;
							}
						
						mRightAttribute1.renderer.enabled = true;
						break;
					}
				// The cost line is formatted from a word-table template with CostPrice and is
				// updated for every item type.
				mRightCDMoney.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900024), strengthenData.CostPrice).ToString();
			}

		/// <summary>
		/// Runs in two round trips. First it asks the server for the batch info, then shows an
		/// OK/Cancel dialog with res.costMoney, and only on OK sends the batch reinforce itself.
		/// </summary>
		private void BtnCDClickBatch(IUIObject obj)
			{
				ItemSlotData itemSlot = null;
				if (Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID == -1)
					{
						itemSlot = ItemDataManager.Instance.GetItemData(ItemSlotType.SHIP_BAG, Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID);
						if (itemSlot == null)
							{
								return;
							}
					}
				else
					{
						WarshipData warshipData = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID);
						if (warshipData == null)
							{
								return;
							}
						if (!warshipData.EquipmentDatas.ContainsKey(Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID))
							{
								return;
							}
						itemSlot = warshipData.EquipmentDatas[Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID];
					}

				// The slot is resolved once and captured by the callbacks, so the request uses
				// this slot's SlotType and LocationID even if the selection changes while the
				// dialog is open.
				NetSender.Instance.RequestBatchReinforceInfo((int)itemSlot.SlotType, Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID, itemSlot.LocationID, () => {
					sg.Equipment_Batch_Reinforce_Info_Res res = GameDataManager.GetServerData<sg.Equipment_Batch_Reinforce_Info_Res>();
					if (res != null)
					{
						// Codes 10000 and 20006 both lead to the confirm dialog; 20006 is also the
						// code BtnCDClick shows when the cost exceeds Money. Any other code goes
						// to ShowErrorTips.
						if (res.errorCode == 10000 || res.errorCode == 20006)
						{
							// The OK callback reads mCurrSelectWarshipID when it runs, not when
							// the dialog was built.
							Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui) => gui.SetDialogType(EDialogType.EQUIPMENT_REINFORCE_BATCH,res.costMoney),
							                                                        EDialogStyle.DialogOkCancel,
							                                                        () => NetSender.Instance.RequestBatchReinforce((int)itemSlot.SlotType, Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID, itemSlot.LocationID, () => {
																						// The list and panel refresh only on errorCode
																						// 10000; any other result is dropped without a
																						// message.
																						sg.Equipment_Batch_Reinforce_Res res2 = GameDataManager.GetServerData<sg.Equipment_Batch_Reinforce_Res>();
																						if (res2 != null && res2.errorCode == 10000)
																							{
																								UpdateBatchDataFromServer(res2);
																							}
																						}));
						}
						else
						{
							Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(res.errorCode);
						}
					}
				});
			}

		/// <summary>
		/// Re-resolves the selected slot the same way UpdatePanelRightItemData does, checks money
		/// locally, then sends the single reinforce request.
		/// </summary>
		private void BtnCDClick(IUIObject obj)
			{
				ItemSlotData itemSlot = null;
				if (Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID == -1)
					{
						itemSlot = ItemDataManager.Instance.GetItemData(ItemSlotType.SHIP_BAG, Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID);
						if (itemSlot == null)
							{
								return;
							}
					}
				else
					{
						WarshipData warshipData = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID);
						if (warshipData == null)
							{
								return;
							}
						if (!warshipData.EquipmentDatas.ContainsKey(Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID))
							{
								return;
							}
						itemSlot = warshipData.EquipmentDatas[Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID];
					}
				// The local check compares CostPrice with the player's Money and shows error 20006
				// without contacting the server.
				if (itemSlot.MItemData.StrengthenData.CostPrice > Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Money)
					{
						Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(20006);
						return;
					}

				// With isBang set, players below VIP level 2 must confirm in a dialog and the
				// request is sent with true. Everyone else falls through and sends false without a
				// dialog.
				if (Singleton<Globals>.Instance.MReinForceManager.isBang && Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData.Level < 2)
					{
						Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui) => gui.SetDialogType(EDialogType.EQUIPMENT_REINFORCE),
						                                                        EDialogStyle.DialogOkCancel,
						    () => NetSender.Instance.RequestEquipmentReinforce(itemSlot, Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID, true));
						return;
					}
				NetSender.Instance.RequestEquipmentReinforce(itemSlot, Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID, false);
			}

		/// <summary>
		/// The flag is cleared before hiding; SetVisible(false) writes the same value again.
		/// </summary>
		private void BtnCloseClick(IUIObject obj)
			{
				Singleton<Globals>.Instance.MReinForceManager.isGUIReinForceVisible = false;
				this.SetVisible(false);
			}

		/// <summary>
		/// The text updates only when ConvertTime returns non-null. The bar value is derived from
		/// coolingEndTime against the full scale 30 * 60 * 1000 = 1,800,000.
		/// </summary>
		public void UpdateCDTime()
			{
				string time = Singleton<Globals>.Instance.MReinForceManager.ConvertTime (true);
				if (time != null)
					{
						mTextTimeCD.Text = time;
					}
				// Inside 0 to 1,800,000 the fraction is rounded up to sixths. Example: 700,000 /
				// 1,800,000 = 0.389, times 6 = 2.33, ceiling 3, value 3/6 = 0.5. So any positive
				// remainder shows at least one sixth, and exactly 0 shows empty.
				if (Singleton<Globals>.Instance.MReinForceManager.coolingEndTime <= 30 * 60 * 1000 && Singleton<Globals>.Instance.MReinForceManager.coolingEndTime >= 0)
					{
						mCurrOperateProgressBar.Value = Mathf.CeilToInt (Singleton<Globals>.Instance.MReinForceManager.coolingEndTime / (30f * 60 * 1000) * 6f) / 6f;
					}
				else if (Singleton<Globals>.Instance.MReinForceManager.coolingEndTime > 30 * 60 * 1000)
					{
						// Above the full scale the bar is pinned at full; below zero it is empty.
						mCurrOperateProgressBar.Value = 1f;
					}
				else if (Singleton<Globals>.Instance.MReinForceManager.coolingEndTime < 0)
					{
						mCurrOperateProgressBar.Value = 0f;
					}
			}

		/// <summary>
		/// Sets the manager's visibility flag before anything else. On show it refreshes worth
		/// data, rebuilds the ship list, updates the button and restores the selection before the
		/// base call shows the window.
		/// </summary>
		public override void SetVisible (bool visible)
			{
				Singleton<Globals>.Instance.MReinForceManager.isGUIReinForceVisible = visible;
				if (visible)
					{
						Singleton<Globals>.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();
						UpdateScrollListShip();
						BtnReinForceUpdate();
						// Must follow UpdateScrollListShip, because it matches the saved selection
						// against the radios that call just created.
						InitPreScrollListData();
					}
				base.SetVisible (visible);
			}

		/// <summary>
		/// Restores the saved selection in two steps: the ship radio whose Data equals
		/// mCurrSelectWarshipID, else the first ship; then the equipment row whose Data equals
		/// mCurrSelectItemID, else the first row. With empty lists it changes nothing.
		/// </summary>
		public void InitPreScrollListData()
			{
				bool findIndex = false;
				foreach (UIRadioBtn radio in listShipIconRadio)
					{
						// Data is boxed as int, so the cast matches both WarShipIDs and the -1 bag
						// entry.
						if (Singleton<Globals>.Instance.MReinForceManager.mCurrSelectWarshipID == (int)radio.Data)
							{
								radio.Value = true;
								findIndex = true;
								UpdateScrollListEquip((int)radio.Data);
								break;
							}
					}
				// The fallback checks the first ship without unchecking others, and
				// UpdateScrollListEquip then replaces mCurrSelectWarshipID when that ship
				// resolves.
				if (!findIndex && listShipIconRadio.Count > 0)
					{
						listShipIconRadio[0].Value = true;
						UpdateScrollListEquip((int)listShipIconRadio[0].Data);
					}

				findIndex = false;
				// This step runs against the equipment list just rebuilt above, so a saved item id
				// from another ship simply fails to match.
				foreach (RadioText radio in listEquipRadio)
					{
						if (Singleton<Globals>.Instance.MReinForceManager.mCurrSelectItemID == (int)radio.radio.Data)
							{
								radio.radio.Value = true;
								findIndex = true;
								UpdatePanelRightItemData((int)radio.radio.Data);
								break;
							}
					}
				// Choosing the first row sends its LocationID through UpdatePanelRightItemData,
				// which also stores it as the new mCurrSelectItemID.
				if (!findIndex && listEquipRadio.Count > 0)
					{
						listEquipRadio[0].radio.Value = true;
						UpdatePanelRightItemData((int)listEquipRadio[0].radio.Data);
					}
			}
	}
