/*
 * Shows the items waiting in the temporary bag as rows the player can pick into a regular bag or
 * sell, with the target bag shown beside them. InitializeGUI builds one PickItem per assigned
 * transform and wires the row, type, pick/sell and close buttons to the handlers. UpdateItem fills
 * the rows from unlocked, filled TEMP_BAG slots and selects the first row. That selection goes
 * through PickItemEvent, which switches OwnPackageUnit to the bag that matches the item's major
 * type. For soul (JUNHUN) items the side package lets the player choose two icons, stored in
 * mFormerJunHunItem, before a swallow dialog can be opened. While the bag still holds items,
 * closing refreshes the window and shows a dialog instead; otherwise Close drops the TEMP_BAG list
 * and fires onCloseEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUITempPack : GUIWindowForm
{
    // 临时背包拾取物游戏对象
    public Transform[] PickItemTransform = null;
	
    // 临时背包里拥有的物品放的物品包，用于显示要拾取的物品在哪个包里的
    public PackageUnit OwnPackageUnit = null;
    // 该包里各类型物品的标示按钮
    public UIRadioBtn[] PackageTypeBtn = null;

    // 拾取到包裹的按钮和卖出按钮
    public UIButton PickBtn = null;
    public UIButton SellBtn = null;

    // 拾取物的对象数组
    private PickItem[] mPickItems = null;
    /// <summary>
    /// Parallel to PackageTypeBtn by index: button i shows bag OwnPackageType[i], so PackageTypeBtn
    /// must have no more than three entries.
    /// </summary>
    private ItemSlotType[] OwnPackageType = { ItemSlotType.SHIP_BAG, ItemSlotType.GENERAL_BAG, ItemSlotType.OTHER_BAG };

    // 当前选中的拾取物
    private PickItem mCurrSelectedItem = null;

    // 当前选中的两个魂魄
    private PackageUnit.IconData[] mFormerJunHunItem = new PackageUnit.IconData[2];
    /// <summary>
    /// Static, so it is shared by every instance; Close calls it and then clears it, so a handler
    /// runs for one close only.
    /// </summary>
    public static OnCloseEvent onCloseEvent = null;

    //************************************ 外面删除临时背包用的委托 *******************************************//
    public delegate void OnCloseEvent();

    //************************************************************* 公开方法 *******************************************************************//
    #region 界面公开方法

    public override void InitializeGUI()
    {
        // Guards against a second initialization building rows again and adding every delegate
        // twice.
        if (_mIsLoaded) return;
        _mIsLoaded = true;

        GUILevel = (int)EGUILevel.WINDOW;
        // 创建多个拾取物
        mPickItems = new PickItem[PickItemTransform.Length];
        for (int i = 0; i < PickItemTransform.Length; i++ )
        {
            // Each row finds its widgets under its transform, routes its check button to
            // PickItemEvent and stays hidden until UpdateItem fills it.
            mPickItems[i] = new PickItem(PickItemTransform[i]);
            mPickItems[i].ItemSelectedBtn.SetValueChangedDelegate(PickItemEvent);
            mPickItems[i].Hide(true);
        }

        // 为物品类型按钮添加事件
        foreach (var btn in PackageTypeBtn)
            btn.SetValueChangedDelegate(PackageTypeBtnEvent);

        // Checks the first type button so one bag type is marked from the start.
        PackageTypeBtn[0].Value = true;

        // 添加按钮事件
        PickBtn.SetValueChangedDelegate(OpBtnEvent);
        // Both buttons share OpBtnEvent, which tells them apart by reference.
        SellBtn.SetValueChangedDelegate(OpBtnEvent);

        // 添加物品提示框按钮回调函数
        OwnPackageUnit.SetItemIconTapDelegate(ItemTapEvent);
        OwnPackageUnit.AddPackageItemDataChangedDelegate(delegate(PackageUnit unit)
        {
            // 魂魄被刷新，意味着魂魄被外部操作改变了，故要重置替所存储的魂魄结果
            mFormerJunHunItem[0] = null;
            mFormerJunHunItem[1] = null;
        });
        // The package's operation button goes to JunHunOpBtnEvent, which only acts once two souls
        // are chosen.
        OwnPackageUnit.SetOpBtnDelegate(JunHunOpBtnEvent);

        // 为关闭按钮添加事件
        _mCloseBtn.SetValueChangedDelegate(OnClose);
    }

    /// <summary>
    /// Only an empty temporary bag reaches base.OnClose. If any slot still holds an item,
    /// CheckTempPackToPopup requests and refreshes this window, and an OK/Cancel TEMP_BAG dialog is
    /// shown instead.
    /// </summary>
    protected override void OnClose(IUIObject obj)
    {
        // 临时背包里还有物品时弹出提示框
        if (CheckTempPackToPopup())
        {
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
                {
                    gui.SetDialogType(EDialogType.TEMP_BAG);
                }
            , EDialogStyle.DialogOkCancel, null);
        }
        else
        {
            base.OnClose(obj);
        }
    }

    // 关闭
    public override void Close()
    {
        base.Close(true);

        // The TEMP_BAG slot list is removed from ItemDataManager after the window closes.
        ItemDataManager.Instance.RemoveItemDataList(ItemSlotType.TEMP_BAG);

        if( GUITempPack.onCloseEvent != null )
        {
            GUITempPack.onCloseEvent();
            // Cleared right after the call, so each registered callback runs once.
            GUITempPack.onCloseEvent = null;
        }
    }

    // 更新显示
    public void UpdateItem()
    {
        List<ItemSlotData> datas = ItemDataManager.Instance.GetItemDataList(ItemSlotType.TEMP_BAG);

        // Filters out locked and empty slots, so row i shows the i-th filled unlocked slot rather
        // than slot i.
        List<ItemSlotData> modifyDatas = new List<ItemSlotData>();
        foreach( ItemSlotData slot in datas )
        {
            // 只有未锁格子，里面有物品才显示
            if( slot.SlotState == ItemSlotState.UNLOCK && slot.MItemData != null )
                modifyDatas.Add(slot);
        }

        // Number of rows to show. For example, 5 filled slots with 3 rows shows slots 0 to 2, and
        // 2 filled slots with 3 rows hides row 2.
        int Lenth = Mathf.Min(modifyDatas.Count, mPickItems.Length);
		// Every row is unchecked first, so the selection is rebuilt from scratch below.
		for( int i = 0; i < mPickItems.Length; i++ )
        {
            // 取消所有单选按钮的选中
            mPickItems[i].ItemSelectedBtn.Checked = false;

            // 用对应格子里面的物品的数据进行刷新
            if (  i < Lenth )
            {
                mPickItems[i].Hide(false);
                mPickItems[i].UpdateItem(modifyDatas[i]);
            }
            else
            {
                // 若当前选中对象被隐藏，在这里置当前选中对象为空
                if (mCurrSelectedItem == mPickItems[i])
                {
                    // Dropping a selection that points at a hidden row keeps OpBtnEvent from
                    // sending the stale slot that row last held.
                    mCurrSelectedItem.ItemSelectedBtn.Checked = false;
                    mCurrSelectedItem = null;
                }
                mPickItems[i].Hide(true);
            }
        }

        // 第一个默认一起始的选中对象
        if (modifyDatas.Count > 0)
        {
            // After each refresh the first row is selected again, which also clears any chosen
            // souls and switches the side package to that item's bag.
            mPickItems[0].ItemSelectedBtn.Checked = true;
            PickItemEvent(mPickItems[0].ItemSelectedBtn);
        }
    }

    #endregion

    #region 界面内部方法
    // 物品提示框按钮回调函数
    private void ItemTapEvent(PackageUnit.IconData data)
    {
        // 魂魄的处理
        if (data.itemData.SlotType == ItemSlotType.JUNHUN_BAG)
        {
            // 界面功能按钮的设置
            if (data.itemData.MItemData != null)
                OwnPackageUnit.OperationBtn.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21600004);

            // Tapping an empty soul slot stops here. Tapping a soul already chosen re-checks both
            // chosen icons and returns, so a tap never deselects a chosen soul.
            if (data.itemData.MItemData != null)
            {
                if (mFormerJunHunItem[0] == data || mFormerJunHunItem[1] == data)
                {
                    if (mFormerJunHunItem[0] != null)
                        mFormerJunHunItem[0].checkButton.Checked = true;
                    if (mFormerJunHunItem[1] != null)
                        mFormerJunHunItem[1].checkButton.Checked = true;
                    return;
                }
            }
            else return;

            // With two souls already chosen, a new tap starts over: both are unchecked and
            // cleared, and the tapped soul becomes the first.
            if (mFormerJunHunItem[0] != null && mFormerJunHunItem[1] != null)
            {
                mFormerJunHunItem[0].checkButton.Checked = false;
                mFormerJunHunItem[1].checkButton.Checked = false;
                mFormerJunHunItem[0] = null;
                mFormerJunHunItem[1] = null;
            }

            if (mFormerJunHunItem[0] == null)
            {
                // First soul: the operation button is hidden, and non-empty slots are highlighted
                // as candidates for the second soul.
                OwnPackageUnit.OperationBtn.Hide(true);
                mFormerJunHunItem[0] = data;

                OwnPackageUnit.SetPackageHighLight(PackageUnit.HighLightRule.HIGHLIGHT_NOTNULL, 0, ItemSlotType.NUM);
            }
            else if (mFormerJunHunItem[1] == null)
            {
                // Second soul: the operation button appears, highlighting is removed and the first
                // icon is kept checked.
                OwnPackageUnit.OperationBtn.Hide(false);
                mFormerJunHunItem[0].checkButton.Checked = true;
                mFormerJunHunItem[1] = data;

                OwnPackageUnit.SetPackageHighLight(PackageUnit.HighLightRule.HIGHLIGHT_NONE, 0, ItemSlotType.NUM);
            }
        }
    }
    // 魂魄操作按钮事件
    private void JunHunOpBtnEvent(PackageUnit.IconData data)
    {
        // Acts only on soul slots with both souls set; the dialog gets the first and second soul's
        // slot data in that order.
        if (data.itemData.SlotType == ItemSlotType.JUNHUN_BAG && mFormerJunHunItem[0] != null && mFormerJunHunItem[1] != null)
        {
            // 创建提示框
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
            {
                gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
                gui.SetDialogType(EDialogType.JUNHUN_SWALLOW, -1, mFormerJunHunItem[0].itemData, mFormerJunHunItem[1].itemData);
            }
                , EDialogStyle.DialogOkCancel, null);
        }
    }

    // 操作按钮事件
    private void OpBtnEvent( IUIObject btn )
    {
        // Without a selected row neither button does anything; both only send a request carrying
        // the selected row's slot data.
        if(mCurrSelectedItem != null )
        {
            if( btn == PickBtn )
            {
                // 拾取包裹
                NetSender.Instance.RequestPickItemFromTempBag(mCurrSelectedItem.ItemData);
            }
            else if( btn == SellBtn )
            {
                // 出售包裹
                NetSender.Instance.RequestSellItem(mCurrSelectedItem.ItemData);
            }
        }
    }

    // 物品类型按钮发生事件
	private void PackageTypeBtnEvent( IUIObject btn )
    {
        // Finds the pressed button's index and shows the bag at the same index in OwnPackageType.
        for (int i = 0; i < PackageTypeBtn.Length; i++)
        {
            if (PackageTypeBtn[i] == btn)
            {
                OwnPackageUnit.UpdatePackageItem(OwnPackageType[i]);
                break;
            }
        }
    }

    /// <summary>
    /// 拾取物选择按钮事件
    /// </summary>
    /// <param name="_btn"></param>
    private void PickItemEvent(IUIObject _btn)
    {
        foreach (var pick in mPickItems)
        {
            if (_btn == pick.ItemSelectedBtn)
            {
                // 改变当前选中对象
                if (mCurrSelectedItem != null)
                    mCurrSelectedItem.ItemSelectedBtn.Checked = false;
                // The previous row is unchecked before the new one is checked, so only one row
                // stays checked.
                mCurrSelectedItem = pick;
                mCurrSelectedItem.ItemSelectedBtn.Checked = true;

                // 清除魂魄缓存
                mFormerJunHunItem[0] = null;
                // Choosing another row discards any soul pair that was being built.
                mFormerJunHunItem[1] = null;

                // 根据新的拾取物来改变当前显示
                SellBtn.Hide(mCurrSelectedItem.ItemData.MItemData.BasicData.MajorType == ItemMajorType.JUNHUN);

                // The item's major type picks the side bag and the text id for the first type
                // button; for example SHIP_EQUIP gives SHIP_BAG and 20600040.
                ItemSlotType type = ItemSlotType.NUM;
                int wordConfig = 0;
                GetPackageTypeBtnTextByItemType(mCurrSelectedItem.ItemData.MItemData.BasicData.MajorType, out type, out wordConfig);
                // Soul items hide the sell button and the package's right operation button and
                // show its left one; other items do the reverse.
                OwnPackageUnit.HideLeftOperationBtn = mCurrSelectedItem.ItemData.MItemData.BasicData.MajorType != ItemMajorType.JUNHUN;
                OwnPackageUnit.HideRightOperationBtn = mCurrSelectedItem.ItemData.MItemData.BasicData.MajorType == ItemMajorType.JUNHUN;
                OwnPackageUnit.UpdatePackageItem(type);
                // Only the first type button is relabelled, so it names the bag shown for the
                // current item.
                PackageTypeBtn[0].Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(wordConfig);
                break;
            }
        }
    }
    #endregion

    #region 界面外部方法
    /// <summary>
    /// Types not listed fall back to OTHER_BAG with 20600041. GENERAL_EQUIP and EXPENDABLE share
    /// GENERAL_BAG.
    /// </summary>
    public static void GetPackageTypeBtnTextByItemType(ItemMajorType type, out ItemSlotType slotType, out int wordConfig)
    {
        // 根据物品类型获得对应的包裹类型和按钮文本
        wordConfig = 20600041; slotType = ItemSlotType.OTHER_BAG;
        switch (type)
        {
            case ItemMajorType.SHIP_EQUIP:
                slotType = ItemSlotType.SHIP_BAG;
                wordConfig = 20600040;
                break;
            case ItemMajorType.GENERAL_EQUIP:
            case ItemMajorType.EXPENDABLE:
                slotType = ItemSlotType.GENERAL_BAG;
                wordConfig = 20600039;
                break;
            case ItemMajorType.SHIP_CARD:
                slotType = ItemSlotType.SHIP_CARD_BAG;
                wordConfig = 21600066;
                break;
            case ItemMajorType.EQUIPMENT_CARD:
                slotType = ItemSlotType.EQU_CARD_BAG;
                wordConfig = 21600067;
                break;
            case ItemMajorType.FEMULAR_CARD:
                slotType = ItemSlotType.PILL_CARD_BAG;
                wordConfig = 21600068;
                break;
            case ItemMajorType.JUNHUN:
                slotType = ItemSlotType.JUNHUN_BAG;
                wordConfig = 23700010;
                break;
        }
    }

    // 判断是否需要弹出临时背包
    public static bool CheckTempPackToPopup()
    {
        List<ItemSlotData> tempDatas = ItemDataManager.Instance.GetItemDataList(ItemSlotType.TEMP_BAG);
        // Every slot is checked for an item, so the temporary bag counts as non-empty
        // when any slot is filled.
        if (tempDatas.Exists(delegate(ItemSlotData slot) { return slot.MItemData != null; }))
        {
            // Besides testing, a non-empty bag causes the window to be requested and its rows
            // refreshed. This is why OnClose only needs to show the dialog when this returns true.
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUITempPack>(delegate(GUITempPack gui)
            {
                gui.UpdateItem();
            }
            );
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// One row of the pick list, wrapping child objects found by fixed names under its transform.
    /// </summary>
    class PickItem
    {
        public GameObject ItemPickGameObj;
        public PackageItemIcon ItemIcon;
        public SpriteText ItemName;
        public SpriteText ItemDesc;
        public SpriteText ItemPrice;
        public UICheckButton ItemSelectedBtn;
        /// <summary>
        /// Set by UpdateItem to the slot last shown, which OpBtnEvent sends for pick or sell.
        /// </summary>
        public ItemSlotData ItemData;

        public PickItem(Transform itemTrans)
        {
            ItemPickGameObj = itemTrans.gameObject;
            ItemIcon = itemTrans.GetComponentInChildren<PackageItemIcon>();
            ItemName = itemTrans.Find("ItemPickName0").GetComponent<SpriteText>();
            ItemDesc = itemTrans.Find("ItemPickDesc0").GetComponent<SpriteText>();
            ItemPrice = itemTrans.Find("ItemPickPrice0").GetComponent<SpriteText>();
            ItemSelectedBtn = itemTrans.Find("TempPackItemPickBtn").GetComponent<UICheckButton>();
        }

        public void UpdateItem(ItemSlotData itemData)
        {
            ItemIcon.SetItemIcon(itemData, false);
            ItemData = itemData;

            ItemName.Text = PackageUnit.GetItemDataNameColor(itemData.MItemData) + itemData.MItemData.BasicData.Name;
            ItemDesc.Text = itemData.MItemData.BasicData.Description;
            // Soul slots show "--" instead of a price, matching the hidden sell button for souls.
            ItemPrice.Text = itemData.SlotType == ItemSlotType.JUNHUN_BAG ? "--" : HelpUtil.GetMoneyFormattedText(itemData.MItemData.BasicData.SellPrice);
        }

        public void Hide(bool hide)
        {
            // Toggles the whole row, including its check button.
            ItemPickGameObj.SetActiveRecursively(!hide);
        }
    }
}
