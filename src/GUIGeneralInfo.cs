/*
 * Runs the general info window, which holds four child panels, keeps them in step with network and
 * player-data events, and turns bag clicks into item-use or equip requests. Awake finds the panels
 * under _CustomRoot and keys them in childPanels. The first InitializeGUI call subscribes the
 * event handlers, and OnDestroy removes them. Each handler refreshes only the panels that are
 * currently visible. EquipSideSelected is shared state: it holds the equipped slot the player
 * picked, is read by CallPackageOpBtn and TakeOffEquip, and is cleared by CallOnceOpOver.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIGeneralInfo : GUIWindowForm
{
    /// <summary>
    /// Values come in ranges with Begin and End markers: left panels lie in 10 to 12 and right
    /// panels in 20 to 24. SetChildPanelVisible tests strictly between the markers, so the markers
    /// themselves are never real panels.
    /// </summary>
    public enum ChildPanelType
    {
        None = 0,

        LeftBegin = 10,
        GLMain = 11,  //武将主面板
        LeftEnd = 12,

        RightBegin = 20,
        GLTrain = 21, // 武将培养
        GLPotion = 22,// 武将灵药
        RoleBag = 23,  //身上背包
        RightEnd = 24
    }

    /// <summary>
    /// Holds exactly the four panels added in Awake; None and the range markers have no entry.
    /// </summary>
    public Dictionary<ChildPanelType, RoleBasePanel> childPanels =
        new Dictionary<ChildPanelType, RoleBasePanel>();

    [HideInInspector]
    public GeneralBagPanel RoleBagPanel;
    [HideInInspector]
    public GeneralMainPanel GLMainPanel;
    [HideInInspector]
    public GeneralTrainPanel GLTrainPanel;
    [HideInInspector]
    public GeneralPotionPanel GLPotionPanel;
    [HideInInspector]
    public GeneralData CurrGeneralData = null;
    /// <summary>
    /// Read as the target slot when equipping from the bag, and as the slot to empty in
    /// TakeOffEquip.
    /// </summary>
    [HideInInspector]
    public PackageUnit.IconData EquipSideSelected = null;   //当前选择要装备的目标

    private ChildPanelType lastLeft;
    private ChildPanelType lastRight;
    ISubscriber netSwapItemSub;
    ISubscriber netChangeEquipItemSub;
    ISubscriber netUpdatePackageItemSub;
    ISubscriber netOpenEquipSlotSub;
    ISubscriber netOpenPackageSlotSub;
    ISubscriber netGLLeaveSub;
    ISubscriber playerVipDataSub;
    ISubscriber actorWealthUpdate;
    /// <summary>
    /// Each panel is found by its child object name under _CustomRoot. If a name is missing,
    /// FindChild returns null and GetComponent then throws, so the scene objects must keep these
    /// names.
    /// </summary>
    protected override void Awake()
    {
        Debug.Log("LoadLeve GUIRoleRelInfo Awake......" + Time.realtimeSinceStartup);
        base.Awake();
        Transform parent = _CustomRoot;
        RoleBagPanel = parent.FindChild("RoleBagPanel").GetComponent<GeneralBagPanel>();
        GLMainPanel = parent.FindChild("GLMainPanel").GetComponent<GeneralMainPanel>();
        GLTrainPanel = parent.FindChild("GLTrainPanel").GetComponent<GeneralTrainPanel>();
        GLPotionPanel = parent.FindChild("GLPotionPanel").GetComponent<GeneralPotionPanel>();
        childPanels.Add(ChildPanelType.RoleBag, RoleBagPanel);
        childPanels.Add(ChildPanelType.GLMain, GLMainPanel);
        childPanels.Add(ChildPanelType.GLTrain, GLTrainPanel);
        childPanels.Add(ChildPanelType.GLPotion, GLPotionPanel);
    }

    /// <summary>
    /// Unsubscribes before clearing the dictionary, so no handler can run against the emptied panel
    /// map.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnregisterSubscribers();
        childPanels.Clear();
    }

    /// <summary>
    /// The _mIsLoaded guard makes every call after the first do nothing, so handlers are registered
    /// only once per window.
    /// </summary>
    public override void InitializeGUI()
    {
        if (_mIsLoaded)
            return;
        _mIsLoaded = true;
        RegisterSubscribers();
        GUILevel = 8;
    }

    /// <summary>
    /// Marking each panel IsNeedCreate makes it rebuild from scratch the next time the window is
    /// shown.
    /// </summary>
    protected override void OnClose(IUIObject obj)
    {
        foreach (RoleBasePanel childPanel in childPanels.Values)
        {
            childPanel.HideGUI();
            childPanel.IsNeedCreate = true;
        }
        SetVisible(false);
    }

    /// <summary>
    /// Clears the equip selection first, then lets every panel react to the same click.
    /// </summary>
    protected override void OnClickNonFunctionalArea(IUIObject obj)
    {
        CallOnceOpOver();
        RoleBagPanel.OnClickNonFunctionalArea(obj);
        GLMainPanel.OnClickNonFunctionalArea(obj);
        GLTrainPanel.OnClickNonFunctionalArea(obj);
        GLPotionPanel.OnClickNonFunctionalArea(obj);
    }

    /// <summary>
    /// Each subscription key is the publisher name and event name joined by a colon, and its
    /// handler is attached right after subscribing. The returned subscribers are stored in fields
    /// so UnregisterSubscribers can release them.
    /// </summary>
    private void RegisterSubscribers()
    {
        netChangeEquipItemSub =
            EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_CHANGE_EQUIPMENT);
        netChangeEquipItemSub.Handler = delegate(object[] args)
        {
            // The args layout is result code, then the previous slot, then the new slot. Codes
            // other than SUCCESS fall through the switch and change nothing.
            int resultCode = (int)args[0];
            ItemSlotData lastSlotData = (ItemSlotData)args[1];
            ItemSlotData currSlotData = (ItemSlotData)args[2];
            PacketErrorCode error = (PacketErrorCode)resultCode;
            switch (error)
            {
                case PacketErrorCode.SUCCESS:
                    {
                        // Both slots are required, so a successful packet with a missing slot only
                        // logs and refreshes nothing.
                        if (lastSlotData == null || currSlotData == null)
                        {
                            Debug.Log("[GUIRoleRelInfo]: Change equip is error...");
                            break;
                        }

                        bool isVisible = IsChildPanelVisible(ChildPanelType.RoleBag);
                        if (isVisible)
                            RoleBagPanel.UpdateGUI();

                        // The main panel is redrawn only when the item landed in a general
                        // equipment slot; moves that stay inside the bag only touch the bag panel.
                        if (currSlotData.SlotType == ItemSlotType.GENERAL_EQUIPMENT)
                        {
                            isVisible = IsChildPanelVisible(ChildPanelType.GLMain);
                            if (isVisible)
                                GLMainPanel.UpdateGUI();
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
                        // Any successful package change may affect the bag, the potion panel and
                        // the main panel, so each visible one among them is redrawn.
                        bool isVisible = IsChildPanelVisible(ChildPanelType.RoleBag);
                        if (isVisible)
                            RoleBagPanel.UpdateGUI();
                        isVisible = IsChildPanelVisible(ChildPanelType.GLPotion);
                        if (isVisible)
                            GLPotionPanel.UpdateGUI();
                        isVisible = IsChildPanelVisible(ChildPanelType.GLMain);
                        if (isVisible)
                            GLMainPanel.UpdateGUI();
                        break;
                    }
            }
        };

        netOpenEquipSlotSub =
            EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_OPEN_EQUIP_SLOT);
        netOpenEquipSlotSub.Handler = delegate(object[] args)
        {
            int resultCode = (int)args[0];
            // Only result code 10000 triggers a refresh; any other code is ignored.
            if (resultCode == 10000)
            {
                bool isVisible = IsChildPanelVisible(ChildPanelType.GLMain);
                if (isVisible)
                    GLMainPanel.UpdateGUI();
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

        netGLLeaveSub =
            EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_GENERAL_LIST_CHANGE);
        netGLLeaveSub.Handler = delegate(object[] args)
        {
            int resultCode = (int)args[0];
            if (resultCode == 10000)
            {
                // Unlike the other handlers, this one skips the visibility check: it forces a
                // rebuild and refresh of the main panel even while hidden.
                childPanels[ChildPanelType.GLMain].IsNeedCreate = true;
                childPanels[ChildPanelType.GLMain].UpdateGUI();
            }
        };

        playerVipDataSub = 
            EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_VIP_UPDATE);
        // VIP changes can alter limits on both the potion and training panels, so both are told
        // without checking visibility.
        playerVipDataSub.Handler = delegate(object[] args)
        {
            // update player potion refresh times
            GLPotionPanel.OnVipLevelLimit();
            // update train
            GLTrainPanel.OnVipLevelLimit();
        };

        actorWealthUpdate =
            EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_WORTH_UPDATE);
        actorWealthUpdate.Handler = delegate(object[] args)
        {
            GLMainPanel.UpdateActorWealth();
        };
    }

    /// <summary>
    /// Each subscriber is released only if set and then set to null, so calling this again does
    /// nothing.
    /// </summary>
    private void UnregisterSubscribers()
    {
        if (netSwapItemSub != null)
            netSwapItemSub.Unsubscribe();
        netSwapItemSub = null;
        if (netChangeEquipItemSub != null)
            netChangeEquipItemSub.Unsubscribe();
        netChangeEquipItemSub = null;
        if (netUpdatePackageItemSub != null)
            netUpdatePackageItemSub.Unsubscribe();
        netUpdatePackageItemSub = null;
        if (netOpenEquipSlotSub != null)
            netOpenEquipSlotSub.Unsubscribe();
        netOpenEquipSlotSub = null;
        if (netOpenPackageSlotSub != null)
            netOpenPackageSlotSub.Unsubscribe();
        netOpenPackageSlotSub = null;
        if (netGLLeaveSub != null)
            netGLLeaveSub.Unsubscribe();
        netGLLeaveSub = null;
        if (playerVipDataSub != null)
            playerVipDataSub.Unsubscribe();
        playerVipDataSub = null;
        if (actorWealthUpdate != null)
            actorWealthUpdate.Unsubscribe();
        actorWealthUpdate = null;
    }

    /// <summary>
    /// GLMain is a left panel and hides nothing. RoleBag is a right panel, so showing it hides the
    /// training and potion panels.
    /// </summary>
    public void UpdateData()
    {
        SetVisible(true);
        SetChildPanelVisible(GUIGeneralInfo.ChildPanelType.GLMain, true);
        SetChildPanelVisible(GUIGeneralInfo.ChildPanelType.RoleBag, true);
    }

    /// <summary>
    /// Uses the panel GameObject's active flag. Only the four registered types are valid keys; any
    /// other type throws KeyNotFoundException.
    /// </summary>
    public bool IsChildPanelVisible(ChildPanelType type)
    {
        return childPanels[type].gameObject.active;
    }

    public void SetChildPanelVisible(ChildPanelType type, bool visible)
    {
        // None hides every panel through SetVisible alone, ignores the visible argument, and calls
        // no HideGUI.
        if (type == ChildPanelType.None)
        {
            foreach (RoleBasePanel childPanel in childPanels.Values)
            {
                childPanel.SetVisible(false);
            }
            return;
        }
        // Right panels are exclusive. For example, GLTrain is 21, which is above 20 and below 24,
        // so the bag, training and potion panels are hidden first and only GLTrain is shown.
        // GLMain is 11, so it leaves the right side untouched.
        if (visible && type > ChildPanelType.RightBegin && type < ChildPanelType.RightEnd)
        {
            RoleBagPanel.SetVisible(false);
            GLTrainPanel.SetVisible(false);
            GLPotionPanel.SetVisible(false);
        }

        // Showing a panel also refreshes its contents; hiding it lets the panel release its view
        // through HideGUI.
        childPanels[type].SetVisible(visible);
        if (visible)
        {
            childPanels[type].UpdateGUI();
        }
        else
        {
            childPanels[type].HideGUI();
        }
    }

    //显示点击装备包裹中道具操作菜单
    public void CallPackageOpBtn()
    {
        // Acts on the icon currently selected in the bag panel. Locked slots and a missing
        // selection skip straight to clearing the equip selection.
        PackageUnit.IconData data = RoleBagPanel.OwnPackageUnit.GetSelectedIcon();
        if (data != null)
        {
            if (data.itemData.IsUnLock())
            {
                switch (data.itemData.SlotType)
                {
                    case ItemSlotType.OTHER_BAG:
                        {
                            // Gift packs, consumables and chests are used directly, with -1 passed
                            // in place of a general id.
                            if (data.itemData.MItemData.BasicData.MajorType == ItemMajorType.GIFT_PACKAGE
                                || data.itemData.MItemData.BasicData.MajorType == ItemMajorType.EXPENDABLE
                                || data.itemData.MItemData.BasicData.MajorType == ItemMajorType.TREASURE_CHEST)
                            {
                                NetSender.Instance.RequestUseItem(-1, data.itemData);
                            }
                            if (data.itemData.MItemData.BasicData.MajorType == ItemMajorType.MATERIAL)
                            {
                                // For a material item, the config table maps the item's LogicID to
                                // a box id, and the player's bag is searched for that box.
                                BoxConvertKeyConfig table = Singleton<Globals>.Instance.MDataTableManager.
                                    GetConfig<BoxConvertKeyConfig>();
                                BoxConvertKeyConfig.BoxConvertKeyElement elem = table.GetBoxIdByKeyId(data.itemData.MItemData.BasicData.LogicID);
                                if (elem != null)
                                {
                                    List<ItemSlotData> itemList = new List<ItemSlotData>();
                                    ItemDataManager.Instance.GetItemNumById(elem.BoxId, itemList, false, false);
                                    // When the player owns no matching box, a centre tip is shown
                                    // and no request is sent.
                                    if (itemList.Count == 0)
                                    {
                                        Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(21100019, 3f);
                                    }
                                    else
                                    {
                                        // Only the first matching box found is opened.
                                        NetSender.Instance.RequestUseItem(-1, itemList[0]);
                                    }
                                }
                            }
                            break;
                        }

                    case ItemSlotType.GENERAL_BAG:
                        {
                            // Consumables in the general bag are applied to the general being
                            // shown, and only when one is set.
                            if (data.itemData.MItemData.BasicData.MajorType == ItemMajorType.EXPENDABLE)
                            {
                                if (CurrGeneralData != null)
                                    ApplyItem(CurrGeneralData.GeneralID, data);
                            }
                            else
                            {
                                // Returning here skips CallOnceOpOver, so the selection stays as
                                // it is when no target slot was picked.
                                if (EquipSideSelected == null || 
                                   EquipSideSelected.itemData == null) return;
                                PutOnEquip(CurrGeneralData.GeneralID, data, EquipSideSelected);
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
        // Unchecks and unhighlights the selected icon before dropping the reference, so the view
        // matches the cleared state.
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
        // Requires EquipSideSelected to be set. Only a general equipment slot sends the request,
        // with null as the new item, and the selection is cleared in every case.
        switch (EquipSideSelected.itemData.SlotType)
        {
            case ItemSlotType.GENERAL_EQUIPMENT:
                {
                    NetSender.Instance.RequestChangeGeneralEquip(
                        CurrGeneralData.GeneralID, EquipSideSelected.itemData, null, null);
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
        // The target slot's type decides the request. Only general equipment sends one, with the
        // bag item as the source and the equipped item as the target.
        switch (targetData.itemData.SlotType)
        {
            case ItemSlotType.GENERAL_EQUIPMENT:
                {
                    NetSender.Instance.RequestChangeGeneralEquip(id, srcData.itemData, targetData.itemData, null);
                    break;
                }
        }
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    private void ApplyItem(int id, PackageUnit.IconData data)
    {
        // Unlike the bag's direct use with -1, this passes the general id so the item applies to
        // that general.
        NetSender.Instance.RequestUseItem(id, data.itemData);
    }
}
