/*
 * Runs the warship info window, which holds a bag panel, a ship main panel and a general-change
 * panel, plus an optional 3D tank view switched by a two-state toggle. Awake wires the panels and
 * the toggle. The first InitializeGUI call subscribes the network and wealth handlers, which
 * refresh visible panels, and OnDestroy unsubscribes them. Scene fog is turned off while the
 * window is open and turned back on by OnClose. EquipSideSelected holds the picked ship equipment
 * slot for equip and unequip requests and is cleared by CallOnceOpOver.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIShipInfo : GUIWindowForm
{
    /// <summary>
    /// Right panels RoleBag 21 and GLChange 22 lie strictly between 20 and 23, which is what
    /// SetChildPanelVisible checks.
    /// </summary>
    public enum ChildPanelType
    {
        None = 0,
        LeftBegin = 10,
        ShipMain = 11, 
        LeftEnd = 12,
        RightBegin = 20,
        RoleBag = 21,
        GLChange = 22,
        RightEnd = 23
    }

    /// <summary>
    /// Filled in Awake with three panels. The 3D tank view is not a child panel, so it is not in
    /// this map.
    /// </summary>
    private Dictionary<ChildPanelType, RoleBasePanel> childPanels 
        = new Dictionary<ChildPanelType, RoleBasePanel>();

    [HideInInspector]
    public ShipBagPanel RoleBagPanel;
    [HideInInspector]
    public ShipMainPanel ShipMainPanel;
    [HideInInspector]
    public GeneralChangePanel GLChangePanel;

    /// <summary>
    /// Its Show3DTank flag is driven only through Show3DTank, which also moves the bag and general
    /// panels.
    /// </summary>
    [HideInInspector]
    public ShipInfo3DTankControl show3DTankControl;

    [HideInInspector]
    public WarshipData CurrShipData = null;
    [HideInInspector]
    public PackageUnit.IconData EquipSideSelected = null;   //当前选择要装备的目标

    /// <summary>
    /// The state name "one" means the normal view and "two" means the 3D view.
    /// </summary>
    [HideInInspector]
    public UIStateToggleBtn toggleTank;

    private ChildPanelType lastLeft;
    private ChildPanelType lastRight;
    ISubscriber netSwapItemSub;
    ISubscriber netChangeEquipItemSub;
    ISubscriber netUpdatePackageItemSub;
    ISubscriber netOpenPackageSlotSub;
    ISubscriber netChangeGeneralSub;
    ISubscriber netSellShipSub;
    ISubscriber netGLLeaveSub;
    ISubscriber actorWealthUpdate;
    protected override void Awake()
    {
        base.Awake();
        Transform parent = _CustomRoot;
        RoleBagPanel = parent.FindChild("RoleBagPanel").GetComponent<ShipBagPanel>();
        ShipMainPanel = parent.FindChild("ShipMainPanel").GetComponent<ShipMainPanel>();
        GLChangePanel = parent.FindChild("GLChangePanel").GetComponent<GeneralChangePanel>();

        //add 3dtank 
        toggleTank = parent.FindChild("ToggleShipInfoTank").GetComponent(typeof(UIStateToggleBtn)) as UIStateToggleBtn;
        // Maps the toggle state name to Show3DTank; any other state name does nothing.
        toggleTank.SetValueChangedDelegate((iuiobject) =>
        {
            UIStateToggleBtn btn = iuiobject as UIStateToggleBtn;
            if (btn.StateName == "one")
            {
                Debug.Log("one");
                Show3DTank(false);
            }
            else if (btn.StateName == "two")
            {
                Debug.Log("two");
                Show3DTank(true);
            }
        }
        );

        // The window starts with the 3D view off.
        show3DTankControl = parent.FindChild("Show3DTank").GetComponent<ShipInfo3DTankControl>();
        show3DTankControl.Show3DTank = false;
        childPanels.Add(ChildPanelType.RoleBag, RoleBagPanel);
        childPanels.Add(ChildPanelType.ShipMain, ShipMainPanel);
        childPanels.Add(ChildPanelType.GLChange, GLChangePanel);
    }

    /// <summary>
    /// 配置3DTank 属性
    /// </summary>
    public void Show3DTank(bool show)
    {
        // Keeps the 3D control, the toggle state and the panel positions in line. Index 1 is the
        // 3D state and index 0 the normal one.
        show3DTankControl.Show3DTank = show;
        if (show)
        {
            toggleTank.curStateIndex = 1;
            toggleTank.SetState(1);
            //背包 武将 隐藏
            Vector3 temp = RoleBagPanel.transform.localPosition;
            // The panels are moved far up to y 5000 instead of being deactivated, so their
            // GameObjects stay active and IsChildPanelVisible still reports them visible.
            RoleBagPanel.transform.localPosition = new Vector3(temp.x, 5000, temp.z);
            temp = GLChangePanel.transform.localPosition;
            GLChangePanel.transform.localPosition = new Vector3(temp.x, 5000, temp.z);
        }
        else
        {
            toggleTank.curStateIndex = 0;
            toggleTank.SetState(0);
            //背包 武将 显示
            Vector3 temp = RoleBagPanel.transform.localPosition;
            // Moving the panels back to y 0 restores their view, and every child scroll list then
            // updates its camera after the move.
            RoleBagPanel.transform.localPosition = new Vector3(temp.x, 0, temp.z);
            temp = GLChangePanel.transform.localPosition;
            GLChangePanel.transform.localPosition = new Vector3(temp.x, 0, temp.z);
            UIScrollList[] scrollLists = this.gameObject.GetComponentsInChildren<UIScrollList>();
            foreach (UIScrollList scrollList in scrollLists)
            {
                scrollList.UpdateCamera();
            }
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnregisterSubscribers();
        childPanels.Clear();
    }

    public override void InitializeGUI()
    {
        if (_mIsLoaded)
            return;
        _mIsLoaded = true;
        RegisterSubscribers();
        GUILevel = 8;

        // Turns scene fog off only on the first initialisation; UpdateData turns it off again on
        // each later open.
        UnityEngine.RenderSettings.fog = false;
    }

    protected override void OnClose(IUIObject obj)
    {
        // Restores fog before hiding, then marks each panel for a rebuild on the next open.
        UnityEngine.RenderSettings.fog = true;
        base.SetVisible(false);
        foreach (RoleBasePanel childPanel in childPanels.Values)
        {
            childPanel.HideGUI();
            childPanel.IsNeedCreate = true;
        }
    }

    protected override void OnClickNonFunctionalArea(IUIObject obj)
    {
        // Clears the equip selection before forwarding the click to all three panels.
        CallOnceOpOver();
        ShipMainPanel.OnClickNonFunctionalArea(obj);
        GLChangePanel.OnClickNonFunctionalArea(obj);
        RoleBagPanel.OnClickNonFunctionalArea(obj);
    }

    /// <summary>
    /// Subscription keys are built as in the general window, and each subscriber is stored for
    /// UnregisterSubscribers.
    /// </summary>
    private void RegisterSubscribers()
    {
        netChangeEquipItemSub =
            EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_CHANGE_EQUIPMENT);
        netChangeEquipItemSub.Handler = delegate(object[] args)
        {
            // The args are result code, previous slot, then new slot. Only SUCCESS with both slots
            // present refreshes anything.
            int resultCode = (int)args[0];
            ItemSlotData lastSlotData = (ItemSlotData)args[1];
            ItemSlotData currSlotData = (ItemSlotData)args[2];
            PacketErrorCode error = (PacketErrorCode)resultCode;
            switch (error)
            {
                case PacketErrorCode.SUCCESS:
                    {
                        if (lastSlotData == null || currSlotData == null)
                        {
                            Debug.Log("[GUIRoleRelInfo]: Change equip is error...");
                            break;
                        }

                        bool isVisible = IsChildPanelVisible(ChildPanelType.RoleBag);
                        if(isVisible)
                            RoleBagPanel.UpdateGUI();

                        // The ship main panel is redrawn only when the item landed in a ship
                        // equipment slot.
                        if (currSlotData.SlotType == ItemSlotType.SHIP_EQUIPMENT)
                        {
                            isVisible = IsChildPanelVisible(ChildPanelType.ShipMain);
                            if (isVisible)
                                ShipMainPanel.UpdateGUI();
                        }
                        break;
                    }
            }
        };

        netUpdatePackageItemSub = 
            EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_UPDATE_PACKAGE_ITEM);
        netUpdatePackageItemSub.Handler = delegate(object[] args)
        {
            int resultCode = (int)args[0];
            ItemSlotData slotData = (ItemSlotData)args[1];
            PacketErrorCode error = (PacketErrorCode)resultCode;
            switch (error)
            {
                case PacketErrorCode.SUCCESS:
                    {
                        // Package changes here affect only the bag panel.
                        bool isVisible = IsChildPanelVisible(ChildPanelType.RoleBag);
                        if(isVisible)
                            RoleBagPanel.UpdateGUI();
                        break;
                    }
            }
        };

        netOpenPackageSlotSub =
            EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_OPEN_PACKAGE_SLOT);
        netOpenPackageSlotSub.Handler = delegate(object[] args)
        {
            int resultCode = (int)args[0];
            if (resultCode == 10000)
            {
                bool isVisible = IsChildPanelVisible(ChildPanelType.RoleBag);
                if (isVisible)
                    RoleBagPanel.UpdateGUI();
            }
        };

        netChangeGeneralSub =
            EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_CHANGE_GENERAL);
        netChangeGeneralSub.Handler = delegate(object[] args)
        {
            int resultCode = (int)args[0];
            PacketErrorCode error = (PacketErrorCode)resultCode;
            switch (error)
            {
                case PacketErrorCode.SUCCESS:
                    {
                        // A general change on the ship can alter both the ship view and the
                        // general list, so each visible one is redrawn.
                        bool isVisible = IsChildPanelVisible(ChildPanelType.ShipMain);
                        if (isVisible)
                            ShipMainPanel.UpdateGUI();
                        isVisible = IsChildPanelVisible(ChildPanelType.GLChange);
                        if (isVisible)
                            GLChangePanel.UpdateGUI();
                        break;
                    }
            }
        };

        netSellShipSub =
            EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_SELL_SHIP);
        netSellShipSub.Handler = delegate(object[] args)
        {
            int resultCode = (int)args[0];
            // Only result code 10000 acts. Selling a ship rebuilds both the main and
            // general-change panels even while they are hidden.
            if (resultCode == 10000)
            {
                childPanels[ChildPanelType.ShipMain].IsNeedCreate = true;
                childPanels[ChildPanelType.ShipMain].UpdateGUI();
                childPanels[ChildPanelType.GLChange].IsNeedCreate = true;
                childPanels[ChildPanelType.GLChange].UpdateGUI();
            }
        };

        netGLLeaveSub =
            EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_GENERAL_LIST_CHANGE);
        netGLLeaveSub.Handler = delegate(object[] args)
        {
            int resultCode = (int)args[0];
            // Only result code 10000 acts, and it rebuilds the general-change panel whatever its
            // visibility.
            if (resultCode == 10000)
            {
                childPanels[ChildPanelType.GLChange].IsNeedCreate = true;
                childPanels[ChildPanelType.GLChange].UpdateGUI();
            }
        };

        actorWealthUpdate =
            EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_WORTH_UPDATE);
        actorWealthUpdate.Handler = delegate(object[] args)
        {
            ShipMainPanel.UpdateActorWealth();
        };
    }

    /// <summary>
    /// Releases and nulls each subscriber that is set, so a second call does nothing.
    /// </summary>
    private void UnregisterSubscribers()
    {
        if(netSwapItemSub != null)
            netSwapItemSub.Unsubscribe();
        netSwapItemSub = null;
        if(netChangeEquipItemSub != null)
            netChangeEquipItemSub.Unsubscribe();
        netChangeEquipItemSub = null;
        if (netUpdatePackageItemSub != null)
            netUpdatePackageItemSub.Unsubscribe();
        netUpdatePackageItemSub = null;
        if(netOpenPackageSlotSub != null)
            netOpenPackageSlotSub.Unsubscribe();
        netOpenPackageSlotSub = null;
        if (netChangeGeneralSub != null)
            netChangeGeneralSub.Unsubscribe();
        netChangeGeneralSub = null;
        if(netSellShipSub != null)
            netSellShipSub.Unsubscribe();
        netSellShipSub = null;
        if (netGLLeaveSub != null)
            netGLLeaveSub.Unsubscribe();
        netGLLeaveSub = null;
        if (actorWealthUpdate != null)
            actorWealthUpdate.Unsubscribe();
        actorWealthUpdate = null;
    }

    public void UpdateData()
    {
        // Fog is turned off on every open to match OnClose turning it back on.
        RenderSettings.fog = false;

        SetVisible(true);
        // Forces a rebuild of the ship main panel before showing it. SetChildPanelVisible then
        // calls UpdateGUI a second time.
        childPanels[ChildPanelType.ShipMain].IsNeedCreate = true;
        childPanels[ChildPanelType.ShipMain].UpdateGUI();
        SetChildPanelVisible(ChildPanelType.ShipMain, true);
        SetChildPanelVisible(ChildPanelType.RoleBag, true);
    }

    public bool IsChildPanelVisible(ChildPanelType type)
    {
        // Types with no panel, such as None or the range markers, report false instead of
        // throwing.
        if (!childPanels.ContainsKey(type)) return false;
        return childPanels[type].gameObject.active;
    }

    public void SetChildPanelVisible(ChildPanelType type, bool visible)
    {
        // None hides every panel without HideGUI and returns before the teach manager is notified.
        if (type == ChildPanelType.None)
        {
            foreach (KeyValuePair<ChildPanelType, RoleBasePanel> pair in childPanels)
            {
                pair.Value.SetVisible(false);
            }
            return;
        }
        // For example, showing RoleBag (21) first hides both the bag and the general-change panel,
        // then shows the bag again, so only one right panel is visible at a time.
        if (visible && type > ChildPanelType.RightBegin && type < ChildPanelType.RightEnd)
        {
            RoleBagPanel.SetVisible(false);
            GLChangePanel.SetVisible(false);
        }
        childPanels[type].SetVisible(visible);
        if (visible)
        {
            childPanels[type].UpdateGUI();
        }
        else
        {
            childPanels[type].HideGUI();
        }
        // Every call other than None reports the window name to the teach manager, whether it
        // shows or hides a panel.
        Singleton<Globals>.Instance.MTeachManager.NewOpenWindowEvent(this.name);
    }

    //显示点击装备包裹中道具操作菜单
    public void CallPackageOpBtn()
    {
        // Works on the bag's selected icon; a null or locked selection goes straight to clearing
        // the equip selection.
        PackageUnit.IconData data = RoleBagPanel.OwnPackageUnit.GetSelectedIcon();
        if (data != null)
        {
            if (data.itemData.IsUnLock())
            {
                switch (data.itemData.SlotType)
                {
                    case ItemSlotType.OTHER_BAG:
                        {
                            // Gift packs, consumables and chests are used directly, with -1 as the
                            // target id.
                            if (data.itemData.MItemData.BasicData.MajorType == ItemMajorType.GIFT_PACKAGE       //礼包类
                                || data.itemData.MItemData.BasicData.MajorType == ItemMajorType.EXPENDABLE        //消耗品类
                                || data.itemData.MItemData.BasicData.MajorType == ItemMajorType.TREASURE_CHEST)   //宝箱类
                            {
                                NetSender.Instance.RequestUseItem(-1, data.itemData);
                            }
                            break;
                        }

                    // A ship bag item can only be equipped onto an already selected ship equipment
                    // slot, using the current ship's id. With no target picked it returns before
                    // CallOnceOpOver, leaving the selection untouched.
                    case ItemSlotType.SHIP_BAG:
                        {
                            //如果已选择了装备目标，则完成身上当前装备的替换操作
                            if (EquipSideSelected == null || EquipSideSelected.itemData == null) return;
                            //可以装备，则装备操作
                            switch (data.itemData.SlotType)
                            {
                                case ItemSlotType.SHIP_BAG:
                                    PutOnEquip(CurrShipData.WarShipID, data, EquipSideSelected);
                                    break;
                            }
                            break;
                        }
                }
            }
        }
        CallOnceOpOver();
    }

    //武将操作结束
    public void CallOnceOpOver()
    {
        // Unchecks and unhighlights the selected icon, then drops the reference.
        if (EquipSideSelected != null)
        {
            EquipSideSelected.checkButton.Checked = false;
            EquipSideSelected.itemIcon.SetItemHighLight(false, 0);
        }
        EquipSideSelected = null;
    }

    //脱下装备
    public void TakeOffEquip()
    {
        // Requires EquipSideSelected. Only a ship equipment slot sends the request, with null as
        // the replacement, and the selection is cleared either way.
        switch (EquipSideSelected.itemData.SlotType)
        {
            case ItemSlotType.SHIP_EQUIPMENT:
                {
                    NetSender.Instance.RequestChangeWarshipEquipment(
                        CurrShipData.WarShipID, EquipSideSelected.itemData, null);
                    break;
                }
        }
        CallOnceOpOver();
    }

    /// <summary>
    /// 装备装备
    /// </summary>
    private void PutOnEquip(int id, PackageUnit.IconData srcData, PackageUnit.IconData targetData)
    {
        // Only a ship equipment target sends a request, with the bag item as the source and the
        // equipped item as the target.
        switch (targetData.itemData.SlotType)
        {
            case ItemSlotType.SHIP_EQUIPMENT:
                {
                    NetSender.Instance.RequestChangeWarshipEquipment(id, srcData.itemData, targetData.itemData);
                    break;
                }
        }
    }
}
