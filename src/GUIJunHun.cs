/*
 * Drives a window in which the player picks a general and moves or merges JunHun items between
 * that general's equipment slots and a JunHun bag. Each tap on a bag icon or an equipment slot
 * goes to OnJunHunItemClick, which keeps up to two selections in mSelectedHeChengJunHunList. From
 * the first pick it sets highlights on the valid targets, and from both picks it chooses a
 * BtnState. SetBtnState shows the matching buttons and a stat-change preview from
 * SetChangeAttribute. The two button handlers read that state back from the button's Data, then
 * either open a dialog or send the change request for the selected general.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

/// <summary>
/// 军魂界面
/// </summary>
public class GUIJunHun : GUIWindowForm
{

    #region member variable
    /// <summary>
    /// 按钮状态
    /// </summary>
    private enum BtnState
    {
        QINGLING, //重置状态
        HECHENG,  //合成
        ZHUANGBEI,//装备
        JIAOHUN_HECHENG,//军魂合成
        XIEZAI,//卸载
        OPENBAG,//开启背包
    }

    /// <summary>
    /// 单个的军魂数据
    /// </summary>
    private class JunHunItem
    {
        /// <summary>
        /// Slot data for the bag icon or equipment slot that was tapped; its LocationID and
        /// SlotType identify the selection.
        /// </summary>
        public ItemSlotData itemData;
        /// <summary>
        /// The toggle shown for that slot; the selection logic sets Checked on it by hand, so it
        /// reflects the selection rather than the raw tap.
        /// </summary>
        public UICheckButton checkButton;
    }

    /// <summary>
    /// Bag view for ItemSlotType.JUNHUN_BAG; its icon taps are routed to ItemIconTapDelegate and
    /// its highlight rules mark valid targets.
    /// </summary>
    public PackageUnit OwnPackageUnit; //背包ui

    /// <summary>
    /// Holds the current BtnState in Data; ZhangBeiBtnDelegate casts it back to decide what to do.
    /// </summary>
    public UIButton ZhuangBeiBtn;

    public SpriteText ZhuangBeiBtnTxt;

    /// <summary>
    /// Like ZhuangBeiBtn, carries the current BtnState in Data, written by SetBtnState.
    /// </summary>
    public UIButton HeChengBtn;

    public SpriteText HeChengBtnTxt;

    /// <summary>
    /// Gets its input delegate only when the VIP level is at least 4 (see InitJunHunGeneral).
    /// </summary>
    public UIButton OneKeyOKBtn;

    public UIButton JunHunWaBtn;

    /// <summary>
    /// Indexed directly by ItemSlotData.LocationID in UpdateJunHunEquipment, so every equipment
    /// LocationID must fall inside this array.
    /// </summary>
    public PackageItemIcon[] EquipmentList;

    public UIScrollList GeneralList;

    public GameObject GeneralItemContainerPrefab;

    public SpriteText GeneralNameText;

    public SpriteText ArmySoulPointText;

    public SpriteText VipWarnText;


    /// <summary>
    /// Matched to general stats by GameObject name ("SeaAttack", "Life", and so on); an icon whose
    /// name matches none of those is never updated.
    /// </summary>
    public List<AttributeIcon> AttributeIconList = new List<AttributeIcon>();

    /// <summary>
    /// Subscription to the general-list-change network event; its handler rebuilds the general
    /// list.
    /// </summary>
    private ISubscriber netGLLeaveSub = null;


    /// <summary>
    /// First entry is the first slot picked and second the target; the order decides the BtnState
    /// and the from/to arguments sent to the server. Holds at most two entries.
    /// </summary>
    private List<JunHunItem> mSelectedHeChengJunHunList = new List<JunHunItem>();  //被选择要合成或者交换的军魂 
    /// <summary>
    /// Toggle of the general now shown; its Data is the GeneralData that both action buttons send
    /// requests for.
    /// </summary>
    private UICheckButton mCurSelectedGeneralICheck = null; //被选择的将领
    #endregion


    #region method of GUIWindowForm
    /// <summary>
    /// 界面初始化
    /// </summary>
    public override void InitializeGUI()
    {
        // The guard makes repeated calls do nothing, so delegates and the event subscription are
        // attached only once.
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;

        GUILevel = 19; //军魂界面
        // Building the list also auto-selects the first general, which fills the equipment slots
        // before any button state is set.
        InitJunHunGeneral();
        JunHunWaBtn.SetInputDelegate(OnJunHunWaTapped);
        OwnPackageUnit.SetItemIconTapDelegate(ItemIconTapDelegate);

        ZhuangBeiBtn.SetValueChangedDelegate(ZhangBeiBtnDelegate);
        // Seeds the Data on both buttons; SetBtnState below writes the same value again and hides
        // both buttons.
        ZhuangBeiBtn.Data = BtnState.QINGLING;

        HeChengBtn.SetValueChangedDelegate(HeChengBtnDelegate);
        HeChengBtn.Data = BtnState.QINGLING;
        SetBtnState(BtnState.QINGLING);

        //监测将领列表变化网络事件
        netGLLeaveSub = EventManager.Subscribe(NetReceiverPublisher.NAME + ":" + NetReceiverPublisher.EVENT_GENERAL_LIST_CHANGE);
        // Only the event value 10000 triggers a rebuild of the general list; other values are
        // ignored.
        netGLLeaveSub.Handler = delegate(object[] args)
        {
            int val = (int)args[0];

            if (val == 10000)
            {
                InitJunHunGeneral();
            }
        };
    }

    /// <summary>
    /// Hides rather than destroys the window, so selection fields and the event subscription
    /// survive to the next opening.
    /// </summary>
    protected override void OnClose(IUIObject obj)
    {
        SetVisible(false);
    }
    #endregion

    /// <summary>
    /// Mirrors the state into both buttons' Data, toggles their visibility and refreshes the stat
    /// preview. ZHUANGBEI, JIAOHUN_HECHENG and XIEZAI read entries 0 and 1 of the selection, so
    /// they are only set once two slots are selected.
    /// </summary>
    private void SetBtnState(BtnState state)
    {
        ZhuangBeiBtn.Data = state;
        HeChengBtn.Data = state;
        switch (state)
        {
            case BtnState.QINGLING:
                ZhuangBeiBtn.gameObject.SetActiveRecursively(false);
                HeChengBtn.gameObject.SetActiveRecursively(false);
                // Passing nulls makes SetChangeAttribute write zero to every preview icon.
                SetChangeAttribute(null, null);
                break;
            case BtnState.HECHENG:
                ZhuangBeiBtn.gameObject.SetActiveRecursively(false);
                HeChengBtn.gameObject.SetActiveRecursively(true);
                SetChangeAttribute(null, null);
                break;
            case BtnState.ZHUANGBEI:
                ZhuangBeiBtnTxt.Text = Globals.Instance.MDataTableManager.GetWordText(23700028);
                ZhuangBeiBtn.gameObject.SetActiveRecursively(true);
                HeChengBtn.gameObject.SetActiveRecursively(false);
                SetChangeAttribute(mSelectedHeChengJunHunList[0].itemData, mSelectedHeChengJunHunList[1].itemData);
                break;
            case BtnState.JIAOHUN_HECHENG:
                ZhuangBeiBtnTxt.Text = Globals.Instance.MDataTableManager.GetWordText(23700028);
                ZhuangBeiBtn.gameObject.SetActiveRecursively(true);
                HeChengBtn.gameObject.SetActiveRecursively(true);
                SetChangeAttribute(mSelectedHeChengJunHunList[0].itemData, mSelectedHeChengJunHunList[1].itemData);
                break;
            case BtnState.XIEZAI:
                ZhuangBeiBtnTxt.Text = Globals.Instance.MDataTableManager.GetWordText(23700029);
                ZhuangBeiBtn.gameObject.SetActiveRecursively(true);
                HeChengBtn.gameObject.SetActiveRecursively(false);
                SetChangeAttribute(mSelectedHeChengJunHunList[0].itemData, mSelectedHeChengJunHunList[1].itemData);
                break;
            // Sets the label text but keeps both buttons hidden.
            case BtnState.OPENBAG:
                ZhuangBeiBtnTxt.Text = Globals.Instance.MDataTableManager.GetWordText(21000006);
                ZhuangBeiBtn.gameObject.SetActiveRecursively(false);
                HeChengBtn.gameObject.SetActiveRecursively(false);
                SetChangeAttribute(null, null);
                break;            
            default:
                break;
        }
    }

    /// <summary>
    /// Applies a highlight rule to the general's equipment slots. Every slot is first turned off,
    /// then turned on only if it passes the rule. For example, HIGHLIGHT_NULL lights only slots
    /// that are unlocked and empty. A rule outside the five handled here falls through and lights
    /// every slot.
    /// </summary>
    private void SetThisPackageHighLight(PackageUnit.HighLightRule rule)
    {
        for (int i = 0; i < EquipmentList.Length; ++i)
        {
            PackageItemIcon iObj = EquipmentList[i];
            iObj.SetItemHighLight(false);

            // A slot with no data is logged and left unhighlighted, whatever the rule.
            if (iObj.itemData == null)
            {
                Debug.LogError("-----------------------PackageItemIcon itemData is null----------------------");
                continue;
            }

            if (rule == PackageUnit.HighLightRule.HIGHLIGHT_LOCK)
            {
                if (iObj.itemData.IsUnLock())
                {
                    continue; //已开启, 不继续处理
                }
            }
            else if (rule == PackageUnit.HighLightRule.HIGHLIGHT_UNLOCK)
            {
                if (!iObj.itemData.IsUnLock())
                {
                    continue; //未开启, 不继续处理
                }
            }
            else if (rule == PackageUnit.HighLightRule.HIGHLIGHT_NULL)
            {
                if (iObj.itemData.MItemData != null || !iObj.itemData.IsUnLock())
                {
                    continue; //为空且已开启,否则不继续处理
                }
            }
            else if (rule == PackageUnit.HighLightRule.HIGHLIGHT_NOTNULL)
            {
                if (iObj.itemData.MItemData == null)
                {
                    continue; //不为空, 否则不继续处理
                }
            }
            else if (PackageUnit.HighLightRule.HIGHLIGHT_NONE == rule)
            {
                continue; //无   
            }

            iObj.SetItemHighLight(true);

        }
    }

    /// <summary>
    /// 清除选择状态
    /// </summary>
    /// <param name="isClearData">是否清除数据</param>
    public void ClearSelectedState(bool isClearData)
    {
        for (int i = 0; i < mSelectedHeChengJunHunList.Count; ++i)
        {
            mSelectedHeChengJunHunList[i].checkButton.Checked = false;
        }

        if (isClearData)
        {
            mSelectedHeChengJunHunList.Clear();
        }
        OwnPackageUnit.SetPackageHighLight(PackageUnit.HighLightRule.HIGHLIGHT_NONE);
        SetThisPackageHighLight(PackageUnit.HighLightRule.HIGHLIGHT_NONE);  //装备全部设置为无
        SetBtnState(BtnState.QINGLING);
    }


    /// <summary>
    /// Core selection logic. It takes the tapped slot as either the first pick, which sets which
    /// targets light up, or the second pick, which must be one of those lit targets. It then picks
    /// the BtnState from the pair: bag+bag and equipment+equipment give HECHENG; bag then occupied
    /// equipment gives JIAOHUN_HECHENG and bag then empty equipment gives ZHUANGBEI; equipment then
    /// occupied bag gives JIAOHUN_HECHENG and equipment then empty bag gives XIEZAI.
    /// </summary>
    private void OnJunHunItemClick(JunHunItem iData)
    {
        //选择相同的军魂, 直接退出处理
        for (int i = 0; i < mSelectedHeChengJunHunList.Count; ++i)
        {
            // Matches by LocationID and SlotType, not by reference, because ItemIconTapDelegate
            // wraps each tap in a new JunHunItem.
            if (iData.itemData.LocationID == mSelectedHeChengJunHunList[i].itemData.LocationID && iData.itemData.SlotType == mSelectedHeChengJunHunList[i].itemData.SlotType)
            {
                // Tapping a selected slot toggles its check button, so both picks are checked
                // again to keep the pair shown as selected.
                if (mSelectedHeChengJunHunList.Count == 2)  //如果选了两个装备
                {
                    mSelectedHeChengJunHunList[0].checkButton.Checked = true;
                    mSelectedHeChengJunHunList[1].checkButton.Checked = true;
                }
                return;
            }
        }

        // A third tap starts over: the old pair is dropped and this tap becomes the new first
        // pick.
        if (mSelectedHeChengJunHunList.Count == 2)
        {
            ClearSelectedState(true);

        }

        // A locked bag slot left as the sole pick (state OPENBAG) is dropped, so the next tap is
        // always treated as a first pick.
        if (mSelectedHeChengJunHunList.Count == 1 && mSelectedHeChengJunHunList[0].itemData.IsUnLock() == false) //如果选了没有开启的装备
        {
            ClearSelectedState(true);
        }

        mSelectedHeChengJunHunList.Add(iData);

        if (mSelectedHeChengJunHunList.Count == 1)
        {
            // Resets highlights and unchecks toggles but keeps the new entry, so the branches
            // below can check it and light targets from scratch.
            ClearSelectedState(false);

            // A bag item that is unlocked and not empty lights every unlocked equipment slot and
            // every occupied bag slot as targets.
            if (mSelectedHeChengJunHunList[0].itemData.SlotType == ItemSlotType.JUNHUN_BAG)
            {
                if(mSelectedHeChengJunHunList[0].itemData.IsUnLock())
                {
                    if (mSelectedHeChengJunHunList[0].itemData.MItemData != null)
                    {
                        mSelectedHeChengJunHunList[0].checkButton.Checked = true;
                        SetThisPackageHighLight(PackageUnit.HighLightRule.HIGHLIGHT_UNLOCK);       //设置装备都是高亮状态
                        OwnPackageUnit.SetPackageHighLight(PackageUnit.HighLightRule.HIGHLIGHT_NOTNULL);
                    }
                }
                else
                {
                    // A locked bag slot stays selected alone and offers OPENBAG; the early return
                    // skips the emptiness check below.
                    mSelectedHeChengJunHunList[0].checkButton.Checked = true;
                    SetBtnState(BtnState.OPENBAG);
                    return;
                }
               
            }
            else if (mSelectedHeChengJunHunList[0].itemData.SlotType == ItemSlotType.JUNHUN_EQUIPMENT)
            {
                // An equipped item lights the other occupied equipment slots and every unlocked
                // bag slot, and shows its description tip.
                if (mSelectedHeChengJunHunList[0].itemData.IsUnLock()) //如果是未开启的栏位, 不可以再进行拖拽
                {
                    if(mSelectedHeChengJunHunList[0].itemData.MItemData != null)
                    {
                        mSelectedHeChengJunHunList[0].checkButton.Checked = true;
                        SetThisPackageHighLight(PackageUnit.HighLightRule.HIGHLIGHT_NOTNULL);       //设置装备都是高亮状态
                        OwnPackageUnit.SetPackageHighLight(PackageUnit.HighLightRule.HIGHLIGHT_UNLOCK);
                        OwnPackageUnit.SetItemDescTips(mSelectedHeChengJunHunList[0].itemData, true);
                    }
                }
            }

            // Only the branches above set Checked; an empty or locked pick (other than a locked
            // bag slot) stays unchecked and is dropped here.
            if (mSelectedHeChengJunHunList[0].checkButton.Checked == false)
            {
                ClearSelectedState(true);       
            }
        }


        // A second pick only counts if its icon was lit by the first pick's highlight rule. A
        // tapped control without a PackageItemIcon skips that check.
        if (mSelectedHeChengJunHunList.Count == 2)
        {
            PackageItemIcon icon = iData.checkButton.gameObject.GetComponent<PackageItemIcon>();
            if (icon != null && icon.HighLightState == false)
            {
                //surface icon is not highlight
                ClearSelectedState(true);
                return;
            }

            // Clearing without data resets highlights and hides the buttons before re-checking
            // both picks and choosing the new state.
            ClearSelectedState(false);
            mSelectedHeChengJunHunList[0].checkButton.Checked = true;
            mSelectedHeChengJunHunList[1].checkButton.Checked = true;

            if (mSelectedHeChengJunHunList[0].itemData.SlotType == ItemSlotType.JUNHUN_BAG)
            {
                if (mSelectedHeChengJunHunList[1].itemData.SlotType == ItemSlotType.JUNHUN_BAG)
                {
                    SetBtnState(BtnState.HECHENG);
                }
                else if (mSelectedHeChengJunHunList[1].itemData.SlotType == ItemSlotType.JUNHUN_EQUIPMENT)
                {
                    if (mSelectedHeChengJunHunList[1].itemData.MItemData != null)
                    {
                        SetBtnState(BtnState.JIAOHUN_HECHENG);
                    }
                    else
                    {
                        SetBtnState(BtnState.ZHUANGBEI);
                    }
                    // Shows the tip for the equipment slot picked as target.
                    OwnPackageUnit.SetItemDescTips(mSelectedHeChengJunHunList[1].itemData, true);
                }
            }
            else if (mSelectedHeChengJunHunList[0].itemData.SlotType == ItemSlotType.JUNHUN_EQUIPMENT)
            {
                if (mSelectedHeChengJunHunList[1].itemData.SlotType == ItemSlotType.JUNHUN_BAG)
                {
                    if (mSelectedHeChengJunHunList[1].itemData.MItemData != null)
                    {
                        SetBtnState(BtnState.JIAOHUN_HECHENG);
                    }
                    else
                    {
                        SetBtnState(BtnState.XIEZAI);
                    }
                }
                else if (mSelectedHeChengJunHunList[1].itemData.SlotType == ItemSlotType.JUNHUN_EQUIPMENT)
                {
                    SetBtnState(BtnState.HECHENG);
                    OwnPackageUnit.SetItemDescTips(mSelectedHeChengJunHunList[1].itemData, true);
                }
            }
        }
    }

    /// <summary>
    /// 背包item被点击
    /// </summary>
    /// <param name="iData"></param>
    private void ItemIconTapDelegate(PackageUnit.IconData iData)
    {
        if (iData == null)
        {
            return;
        }

        JunHunItem jItem = new JunHunItem();
        jItem.itemData = iData.itemData; 
       
        jItem.checkButton = iData.checkButton;

        OnJunHunItemClick(jItem);
    }

    /// <summary>
    /// 装备按钮事件
    /// </summary>
    /// <param name="obj"></param>
    private void ZhangBeiBtnDelegate(IUIObject obj)
    {
        if (obj == null)
        {
            return;
        }

        GeneralData generalData = (GeneralData)(((AutoSpriteControlBase)mCurSelectedGeneralICheck).Data);

        if (generalData == null)
        {
            return;
        }

        BtnState btnState = (BtnState)(((IEZDragDrop)obj).Data);

        // A single locked bag slot opens the EXTEND_BAG dialog, passing the slot type as an int
        // together with the slot data.
        if (mSelectedHeChengJunHunList.Count == 1 && btnState == BtnState.OPENBAG)//开启栏位包裹
        {
            Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
            {
                gui.SetDialogType(EDialogType.EXTEND_BAG, new object[] { (int)mSelectedHeChengJunHunList[0].itemData.SlotType, mSelectedHeChengJunHunList[0].itemData });
                gui.SetTextAnchor(ETextAnchor.MiddleLeft, true);
            }, EDialogStyle.DialogOkCancel, null);
            return;
        }

        if (mSelectedHeChengJunHunList.Count != 2)
        {
            return;
        }

        // The first pick always holds an item once two are selected (OnJunHunItemClick drops empty
        // first picks), so its config is looked up without a null check.
        ArmySoulConfig.ArmySoulElement element1 = Globals.Instance.MDataTableManager.GetConfig<ArmySoulConfig>().GetArmySoulElement(
        mSelectedHeChengJunHunList[0].itemData.MItemData.BasicData.LogicID, mSelectedHeChengJunHunList[0].itemData.MItemData.JunHunData.Level);

        ArmySoulConfig.ArmySoulElement element2 = null;
        // The second pick may be an empty slot, in which case element2 stays null and only
        // element1 counts in the exp check.
        if (mSelectedHeChengJunHunList[1].itemData.MItemData != null)
        {
            element2 = Globals.Instance.MDataTableManager.GetConfig<ArmySoulConfig>().GetArmySoulElement(
            mSelectedHeChengJunHunList[1].itemData.MItemData.BasicData.LogicID, mSelectedHeChengJunHunList[1].itemData.MItemData.JunHunData.Level);
        }

        if (btnState == BtnState.ZHUANGBEI)
        {
            if (element1.Additional_Exp != 0 || (element2 != null && element2.Additional_Exp != 0))
            {
                //吃主将附加经验
                Globals.Instance.MGUIManager.CreateGUIDialog(
                delegate(GUIDialog gui)
                {
                    gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
                    gui.SetDialogType(EDialogType.JUNHUN_EXP);
                }, EDialogStyle.DialogOk, null);
            }
            else
            {
                // Sends general ID and both slots, first pick then second, as the move/swap
                // request.
                NetSender.Instance.RequestPackGeneralChangeArmySoul(generalData.GeneralID,
                mSelectedHeChengJunHunList[0].itemData.LocationID, mSelectedHeChengJunHunList[0].itemData.SlotType,
                mSelectedHeChengJunHunList[1].itemData.LocationID, mSelectedHeChengJunHunList[1].itemData.SlotType);
            }
        }
        else if (btnState == BtnState.XIEZAI)
        {
            // Moving an equipped item into an empty bag slot sends the request at once, with no
            // exp check.
            NetSender.Instance.RequestPackGeneralChangeArmySoul(generalData.GeneralID,
                mSelectedHeChengJunHunList[0].itemData.LocationID, mSelectedHeChengJunHunList[0].itemData.SlotType,
            mSelectedHeChengJunHunList[1].itemData.LocationID, mSelectedHeChengJunHunList[1].itemData.SlotType);
        }
        else if (btnState == BtnState.JIAOHUN_HECHENG)
        {
            if (element1.Additional_Exp != 0 || (element2 != null && element2.Additional_Exp != 0))
            {
                //吃主将附加经验
                Globals.Instance.MGUIManager.CreateGUIDialog(
                delegate(GUIDialog gui)
                {
                    gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
                    gui.SetDialogType(EDialogType.JUNHUN_EXP);
                }, EDialogStyle.DialogOk, null);
            }
            else
            {
                NetSender.Instance.RequestPackGeneralChangeArmySoul(generalData.GeneralID,
                    mSelectedHeChengJunHunList[0].itemData.LocationID, mSelectedHeChengJunHunList[0].itemData.SlotType,
                mSelectedHeChengJunHunList[1].itemData.LocationID, mSelectedHeChengJunHunList[1].itemData.SlotType);
            }

        }
    }

    /// <summary>
    /// 合成按钮事件
    /// </summary>
    /// <param name="obj"></param>
    private void HeChengBtnDelegate(IUIObject obj)
    {
        if (obj == null)
        {
            return;
        }

        if (mSelectedHeChengJunHunList.Count != 2)
        {
            return;
        }

        GeneralData generalData = (GeneralData)(((AutoSpriteControlBase)mCurSelectedGeneralICheck).Data);
        if (generalData == null)
        {
            return;
        }

        int generalID = generalData.GeneralID;
        ItemSlotData fromData = mSelectedHeChengJunHunList[0].itemData;
        ItemSlotData toData = mSelectedHeChengJunHunList[1].itemData;
        if (mSelectedHeChengJunHunList[0].itemData.SlotType == ItemSlotType.JUNHUN_BAG &&
            mSelectedHeChengJunHunList[1].itemData.SlotType == ItemSlotType.JUNHUN_BAG)
        {
            //如果是背包合成的
            generalID = -1;
        }

        Globals.Instance.MGUIManager.CreateGUIDialog(
                delegate(GUIDialog gui)
                {
                    gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
                    gui.SetDialogType(EDialogType.JUNHUN_SWALLOW, new object[] { generalID, fromData, toData });

                }, EDialogStyle.DialogOkCancel, null);
    }

    /// <summary>
    /// Refreshes the window: hides the radar-scan overlay, shows the window, reloads the bag, then
    /// re-runs the general click to reload equipment slots and stats. Finally it drops any
    /// selection.
    /// </summary>
    public void UpdateData()
    {
        GUIRadarScan.Hide();
        SetVisible(true);
        OwnPackageUnit.UpdatePackageItem(ItemSlotType.JUNHUN_BAG);
        if (mCurSelectedGeneralICheck != null)
        {
            OnGeneralItemClick(mCurSelectedGeneralICheck);
        }
        ClearSelectedState(true);

    }

    /// <summary>
    /// Rebuilds the general list from the actor's general dictionary, one container per general, in
    /// the dictionary's enumeration order. Below VIP level 4 the one-key button is disabled and the
    /// warning shown, but only while the warning's parent is active.
    /// </summary>
    public void InitJunHunGeneral()
    {
        if (Globals.Instance.MGameDataManager.MActorData.VipData.Level < 4)
        {
            if (VipWarnText.transform.parent != null && VipWarnText.transform.parent.gameObject.active )
            {
                OneKeyOKBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                VipWarnText.gameObject.SetActiveRecursively(true);
            }
        }
        else
        {
            OneKeyOKBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            VipWarnText.gameObject.SetActiveRecursively(false);
            OneKeyOKBtn.SetInputDelegate(OnOneKeyOKTapped);
        }

        GeneralList.ClearList(true);

        int index = 0;
        Dictionary<int, GeneralData>.ValueCollection generalValue = Globals.Instance.MGameDataManager.MActorData.GetGeneralDataList().Values;
        foreach (GeneralData general in generalValue)
        {
            // Each container gets a UIListItemContainer so the scroll list can hold it; its
            // GeneralItemContainer supplies avatar, button and profession icon.
            GameObject generalContainer = Instantiate(GeneralItemContainerPrefab) as GameObject; ;
            generalContainer.name = "Container" + index;
            UIListItemContainer UIContainer = generalContainer.AddComponent<UIListItemContainer>();

            GeneralItemContainer icon = generalContainer.GetComponent<GeneralItemContainer>();
            if (icon.AvatarIconPS != null)
            {
                icon.AvatarIconPS.PlayAnim(general.BasicData.Avatar);
            }
            if (icon.AvatarBGBtn != null)
            {
                // The avatar button carries the GeneralData; OnGeneralItemClick and both action
                // handlers cast Data back to read it.
                icon.AvatarBGBtn.Data = general;
                icon.AvatarBGBtn.SetValueChangedDelegate(this.OnGeneralItemClick);
            }

            // Maps the four handled professions to an icon type; any other profession keeps the
            // icon's existing type before the refresh.
            if (icon.GeneralProfession != null)
            {
                if (general.BasicData.Profession == EGeneralProfession.ALL_ADAPTED)
                {
                    icon.GeneralProfession.AttriType = AttributeIcon.AttributeType.AllGeneral;
                }
                else if (general.BasicData.Profession == EGeneralProfession.CARRIER_GENERAL)
                {
                    icon.GeneralProfession.AttriType = AttributeIcon.AttributeType.CVGeneral;
                }
                else if (general.BasicData.Profession == EGeneralProfession.SUBMARINE_GENERAL)
                {
                    icon.GeneralProfession.AttriType = AttributeIcon.AttributeType.SSGeneral;
                }
                else if (general.BasicData.Profession == EGeneralProfession.SURFACE_SHIP_GENERAL)
                {
                    icon.GeneralProfession.AttriType = AttributeIcon.AttributeType.FireGeneral;
                }
                icon.GeneralProfession.UpdateAttributeTypeIcon();
            }

            // The first general is auto-selected, which fills the equipment slots and stats for
            // it.
            if (index == 0)
            {
                OnGeneralItemClick(icon.AvatarBGBtn);
            }

            GeneralList.AddItem(UIContainer);
            // QualityStar counts half-stars over five sprites Star0..Star4. For example 7 gives
            // starNum 3 and halfStar 1, which becomes 3: sprites 0-2 play "Star", sprite 3 plays
            // "HalfStar" and sprite 4 plays "GrayStar".
            int starDis = general.BasicData.QualityStar;
            int starNum = starDis / 2;
            int halfStar = starDis % 2;
            if (halfStar != 0)
            {
                halfStar = starDis / 2;
            }
            for (int i = 0; i < 5; ++i)
            {
                PackedSprite StarPS = icon.transform.FindChild("Star" + i).GetComponent<PackedSprite>();
                if (i < starNum)
                {
                    StarPS.PlayAnim("Star");
                }
                else if (i == halfStar)
                {
                    StarPS.PlayAnim("HalfStar");
                }
                else
                {
                    StarPS.PlayAnim("GrayStar");
                }
            }

            index++;
        }
        // Scrolls back to the first entry with zero duration after the list is rebuilt.
        GeneralList.ScrollToItem(0, 0f);
    }

    /// <summary>
    /// Fills the equipment slots from the general's JunHunDatas, binds each slot's toggle to the
    /// selection logic, writes the general's stats and name, then clears any selection left from
    /// the previous general.
    /// </summary>
    private void UpdateJunHunEquipment(GeneralData generalData)
    {
        Dictionary<int, ItemSlotData> junHunEquip = generalData.JunHunDatas;

        foreach (var iData in junHunEquip.Values)
        {
            EquipmentList[iData.LocationID].SetItemIcon(iData, true);

            if (!iData.IsUnLock())
            {

                // A locked slot shows word text 23700032 formatted with LocationID * 20 + 10; for
                // example slot 2 shows 50.
                EquipmentList[iData.LocationID].Name.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(23700032), iData.LocationID * 20 + 10);
            }
            else
            {
                EquipmentList[iData.LocationID].Name.Text = string.Empty;
            }

            UICheckButton iObj = EquipmentList[iData.LocationID].gameObject.GetComponent<UICheckButton>();
            JunHunItem jItem = new JunHunItem();
            jItem.itemData = iData;
            jItem.checkButton = iObj;
            // The JunHunItem is stored in the toggle's Data so the IUIObject overload of
            // OnJunHunItemClick can recover it.
            iObj.Data = jItem;
            iObj.SetValueChangedDelegate(OnJunHunItemClick);
        }

        #region update general attribute
        // 远攻
        int seaAttack = generalData.PropertyData.SeaAttack;
        // 水攻
        int submarineAttack = generalData.PropertyData.SubmarineAttack;
        // 计谋
        int skillAttack = generalData.PropertyData.SkillAttack;
        // 防御
        int defense = generalData.PropertyData.Defense;
        // 射程
        int range = generalData.PropertyData.Range;
        // 统御
        int power = generalData.PropertyData.Power;
        // 血量
        int life = generalData.PropertyData.Life;

        // Stats are routed by GameObject name, so renaming an icon in the scene stops its value
        // from updating.
        for (int i = 0; i < AttributeIconList.Count; ++i)
        {
            if (AttributeIconList[i].gameObject.name == "SeaAttack")
            {
                AttributeIconList[i].SetAttribute(seaAttack);
            }
            else if (AttributeIconList[i].gameObject.name == "SubmarineAttack")
            {
                AttributeIconList[i].SetAttribute(submarineAttack);
            }
            else if (AttributeIconList[i].gameObject.name == "SkillAttack")
            {
                AttributeIconList[i].SetAttribute(skillAttack);
            }
            else if (AttributeIconList[i].gameObject.name == "Defense")
            {
                AttributeIconList[i].SetAttribute(defense);
            }
            else if (AttributeIconList[i].gameObject.name == "Range")
            {
                AttributeIconList[i].SetAttribute(range);
            }
            else if (AttributeIconList[i].gameObject.name == "Power")
            {
                AttributeIconList[i].SetAttribute(power);
            }
            else if (AttributeIconList[i].gameObject.name == "Life")
            {
                AttributeIconList[i].SetAttribute(life);
            }
        }
        #endregion
        // Name line is the display name, a space, then word text 23700020 formatted with the
        // general's level.
        GeneralNameText.Text = generalData.GetDisplayName() + " " + string.Format(Globals.Instance.MDataTableManager.GetWordText(23700020), generalData.BasicData.Level);
        ArmySoulPointText.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(23700011), generalData.ArmySoulPoint);

        ClearSelectedState(true);
    }

    /// <summary>
    /// Previews the stat change of a move between two slots. Each occupied bag slot adds its config
    /// modifiers and each occupied equipment slot subtracts them. For example, a bag item with
    /// Sea_Attack_Modify 30 and an equipped item with 20 show +10. If either argument is null,
    /// every icon shows zero.
    /// </summary>
    private void SetChangeAttribute(ItemSlotData itemData1, ItemSlotData itemData2)
    {

        int lifeModify = 0;
        int seaAttackModify = 0;
        int submarineAttackModify = 0;
        int defenseModify = 0;
        int skillAdditionModify = 0;
        int rangeModify = 0;
        int powerModify = 0;

        if (itemData1 == null || itemData2 == null)
        {
            for (int i = 0; i < AttributeIconList.Count; ++i)
            {
                if (AttributeIconList[i].gameObject.name == "SeaAttack")
                {
                    AttributeIconList[i].SetChangeAttrbute(seaAttackModify);
                }
                else if (AttributeIconList[i].gameObject.name == "SubmarineAttack")
                {
                    AttributeIconList[i].SetChangeAttrbute(submarineAttackModify);
                }
                else if (AttributeIconList[i].gameObject.name == "SkillAttack")
                {
                    AttributeIconList[i].SetChangeAttrbute(skillAdditionModify);
                }
                else if (AttributeIconList[i].gameObject.name == "Defense")
                {
                    AttributeIconList[i].SetChangeAttrbute(defenseModify);
                }
                else if (AttributeIconList[i].gameObject.name == "Range")
                {
                    AttributeIconList[i].SetChangeAttrbute(rangeModify);
                }
                else if (AttributeIconList[i].gameObject.name == "Power")
                {
                    AttributeIconList[i].SetChangeAttrbute(powerModify);
                }
                else if (AttributeIconList[i].gameObject.name == "Life")
                {
                    AttributeIconList[i].SetChangeAttrbute(lifeModify);
                }
            }
            return;
        }

        // An empty slot adds nothing, so moving into an empty slot previews only the occupied
        // one's modifiers.
        if (itemData1.MItemData != null)
        {

            ArmySoulConfig.ArmySoulElement element1 = Globals.Instance.MDataTableManager.GetConfig<ArmySoulConfig>().GetArmySoulElement(
                itemData1.MItemData.BasicData.LogicID, itemData1.MItemData.JunHunData.Level);


            // A bag item would be gained by the general, so its modifiers count positive; an
            // equipped item would be given up, so they count negative.
            if (itemData1.SlotType == ItemSlotType.JUNHUN_BAG)
            {
                lifeModify += element1.Max_Life_Modify;
                seaAttackModify += element1.Sea_Attack_Modify;
                submarineAttackModify += element1.Submarine_Attack_Modify;
                defenseModify += element1.WarShip_Defense_Modify;
                skillAdditionModify += element1.Skill_Addition_Modify;
                rangeModify += element1.WarShip_Range_Modify;
                powerModify += element1.Power_Initial_Modify;
            }
            else
            {
                lifeModify -= element1.Max_Life_Modify;
                seaAttackModify -= element1.Sea_Attack_Modify;
                submarineAttackModify -= element1.Submarine_Attack_Modify;
                defenseModify -= element1.WarShip_Defense_Modify;
                skillAdditionModify -= element1.Skill_Addition_Modify;
                rangeModify -= element1.WarShip_Range_Modify;
                powerModify -= element1.Power_Initial_Modify;
            }
        }

        if (itemData2.MItemData != null)
        {
            ArmySoulConfig.ArmySoulElement element2 = Globals.Instance.MDataTableManager.GetConfig<ArmySoulConfig>().GetArmySoulElement(
                itemData2.MItemData.BasicData.LogicID, itemData2.MItemData.JunHunData.Level);

            if (itemData2.SlotType == ItemSlotType.JUNHUN_BAG)
            {
                lifeModify += element2.Max_Life_Modify;
                seaAttackModify += element2.Sea_Attack_Modify;
                submarineAttackModify += element2.Submarine_Attack_Modify;
                defenseModify += element2.WarShip_Defense_Modify;
                skillAdditionModify += element2.Skill_Addition_Modify;
                rangeModify += element2.WarShip_Range_Modify;
                powerModify += element2.Power_Initial_Modify;
            }
            else
            {
                lifeModify -= element2.Max_Life_Modify;
                seaAttackModify -= element2.Sea_Attack_Modify;
                submarineAttackModify -= element2.Submarine_Attack_Modify;
                defenseModify -= element2.WarShip_Defense_Modify;
                skillAdditionModify -= element2.Skill_Addition_Modify;
                rangeModify -= element2.WarShip_Range_Modify;
                powerModify -= element2.Power_Initial_Modify;
            }
        }

        // Same name-based routing as UpdateJunHunEquipment, writing the change values instead of
        // base stats.
        for (int i = 0; i < AttributeIconList.Count; ++i)
        {
            if (AttributeIconList[i].gameObject.name == "SeaAttack")
            {
                AttributeIconList[i].SetChangeAttrbute(seaAttackModify);
            }
            else if (AttributeIconList[i].gameObject.name == "SubmarineAttack")
            {
                AttributeIconList[i].SetChangeAttrbute(submarineAttackModify);
            }
            else if (AttributeIconList[i].gameObject.name == "SkillAttack")
            {
                AttributeIconList[i].SetChangeAttrbute(skillAdditionModify);
            }
            else if (AttributeIconList[i].gameObject.name == "Defense")
            {
                AttributeIconList[i].SetChangeAttrbute(defenseModify);
            }
            else if (AttributeIconList[i].gameObject.name == "Range")
            {
                AttributeIconList[i].SetChangeAttrbute(rangeModify);
            }
            else if (AttributeIconList[i].gameObject.name == "Power")
            {
                AttributeIconList[i].SetChangeAttrbute(powerModify);
            }
            else if (AttributeIconList[i].gameObject.name == "Life")
            {
                AttributeIconList[i].SetChangeAttrbute(lifeModify);
            }
        }
    }

    private void SetJunHunEquipmentIcon()
    {
        Debug.Log("--------SetJunHunEquipmentIcon-------");
    }


    /// <summary>
    /// 军魂栏被点击
    /// </summary>
    /// <param name="obj"></param>
    private void OnJunHunItemClick(IUIObject obj)
    {
        Debug.Log("name = " + obj.name);
        JunHunItem jayHun = (JunHunItem)((IEZDragDrop)obj).Data;
        if (jayHun == null)
        {
            return;
        }
        OnJunHunItemClick(jayHun);
    }

    /// <summary>
    /// Opens the JUNHUN_ONEKEY confirmation on press; it is attached only for VIP level 4 and
    /// above.
    /// </summary>
    private void OnOneKeyOKTapped(ref POINTER_INFO _ptr)
    {
        if (_ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
           Globals.Instance.MGUIManager.CreateGUIDialog(
            delegate(GUIDialog gui)
            {
                gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
                gui.SetDialogType(EDialogType.JUNHUN_ONEKEY);
            }, EDialogStyle.DialogOkCancel, null);

        }
    }
    /// <summary>
    /// On press, shows the radar-scan overlay and requests operate data; UpdateData hides that
    /// overlay again.
    /// </summary>
    private void OnJunHunWaTapped(ref POINTER_INFO _ptr)
    {
        if (_ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            GUIRadarScan.Show();
            NetSender.Instance.RequestJunHunGetOperateData();
        }
    }
    /// <summary>
    /// Acts as a radio group: unchecks the previous general, checks the tapped one, and reloads
    /// slots and stats from its GeneralData. It is also called directly with the first list entry
    /// and from UpdateData.
    /// </summary>
    private void OnGeneralItemClick(IUIObject obj)
    {
        UICheckButton iObj = (UICheckButton)obj;
        if (iObj != null)
        {
            if (mCurSelectedGeneralICheck != null)
            {
                mCurSelectedGeneralICheck.Checked = false;
            }
            mCurSelectedGeneralICheck = iObj;
            mCurSelectedGeneralICheck.Checked = true;

            GeneralData generalData = (GeneralData)(((AutoSpriteControlBase)iObj).Data);
            Debug.Log("------------------------- = " + generalData.BasicData.Avatar);
            if (generalData != null)
            {
                UpdateJunHunEquipment(generalData);
            }
        }
    }
}
