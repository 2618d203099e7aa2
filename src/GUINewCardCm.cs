/*
 * Shows the material confirmation step of a card breakthrough and sends the use-item request once
 * the materials are marked ready. UpdateData fills up to four material rows from the given array
 * and hides rows whose LogicID is 0 or -1. It appends per-row notes that depend on the first
 * item's slot type: colored owned-versus-needed counts, strengthen names, copy source hints and,
 * for ship cards, a warship icon and per-material buy buttons. Confirm relies on the prepared flag
 * passed to UpdateData. When that flag is false, a tip is shown instead, and the teach manager's
 * BBBB is called when step x20 is in state 5 or 6.
 */
using UnityEngine;

/// <summary>
/// 卡片突破界面 -- 材料确认
/// </summary>
public class GUINewCardCm : GUIWindowForm
{
    public PackageItemIcon[]    MaterialItemIcon; // 突破材料
    public SpriteText[]         MaterialItemName; // 突破材料名
    public UIButton             ConfirmBtn; // 突破确认按钮
    public UIButton             CancelBtn; // 取消按钮
    public SpriteText           EquPromptText; // 装备拥有数目提示

    public UIButton[]           BuyShipMaterialBtn;// 点击购买的按钮
    public PackedSprite         ShipIcon; // 船只突破时的船只图片
    /// <summary>
    /// Layout position of ShipIcon, saved at initialization. UpdateData moves the icon away for
    /// non-ship items and restores it from this value for ships.
    /// </summary>
    Vector3 ShipIconPos;

    private ItemSlotData        mUseItem; // 被突破的装备
    private ItemSlotData[]      mMaterialsItem; // 突破的材料, 被突破装备 + 突破石 + 突破石 + 筹码
    private bool                mMaterialsPrepared; // 材料是否完备

    public GUINewCardCm()
    {}

    public override void InitializeGUI()
    {
        if (_mIsLoaded == true)
            return;

        _mIsLoaded = true;
        GUILevel = 19;

        ConfirmBtn.SetInputDelegate(ButtonTapEvent);
        CancelBtn.SetInputDelegate(ButtonTapEvent);

        ShipIconPos = ShipIcon.transform.localPosition;
        RefreshIngotGold();
    }

	void ButtonTapEvent(ref POINTER_INFO ptr)
	{
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        if (ptr.targetObj == ConfirmBtn)
        {
            // mMaterialsPrepared comes from the caller of UpdateData; this window does not check
            // item counts itself.
            if (mMaterialsPrepared)
            {
                // Sends the item being broken through with -1 as the first argument, then makes
                // the radar scan window visible once it has been created.
                NetSender.Instance.RequestUseItem(-1, mUseItem);
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIRadarScan>(delegate(GUIRadarScan gui) 
                {
                    gui.SetVisible(true);
                });

                Close();
            }
            else
            {
                // Teach step states 5 and 6 for x20 trigger BBBB before the tip is shown.
                int state = Singleton<Globals>.Instance.MTeachManager.NewGetTeachStep("x20");         
                if (state == 5 ||state == 6)
                {
                    Singleton<Globals>.Instance.MTeachManager.BBBB();
                }
                Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(21600054, 3.0f);
            }
        }
        else if (ptr.targetObj == CancelBtn)
            Close();
    }

    public void UpdateData(ItemSlotData useItem, ItemSlotData[] itemData, bool prepared)
    {
        mMaterialsPrepared = prepared;

        mUseItem = useItem;
        mMaterialsItem = itemData;

        // Ship cards use three material rows and other cards use four; for example, an equipment
        // card fills rows 0 to 3.
        int count = mUseItem.SlotType == ItemSlotType.SHIP_CARD_BAG ? 3 : 4;

        for (int i = 0; i < count; ++i)
        {
            // A LogicID of 0 or -1 marks an empty material, whose row is hidden and whose name is
            // cleared.
            if (itemData[i].MItemData.BasicData.LogicID != 0 && itemData[i].MItemData.BasicData.LogicID != -1)
            {
                MaterialItemIcon[i].Hide(false);
                MaterialItemIcon[i].SetItemIcon(itemData[i]);

                string materialName = itemData[i].MItemData.BasicData.Name;
                // Falls back to looking up NameID in the word table when Name is null.
                if (materialName == null)
                {
                    materialName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(
                        itemData[i].MItemData.BasicData.NameID);
                }

                if (itemData[0].SlotType == ItemSlotType.EQU_CARD_BAG)
                {
                    // For equipment cards, the first entry and the last entry of the array get the
                    // strengthen name in brackets when they have one.
                    if (i == 0 || i == itemData.Length - 1)
                    {
                        if (itemData[i].MItemData.StrengthenData != null
                            && itemData[i].MItemData.StrengthenData.StrengthenID != 0)
                        {
                            materialName = materialName + GUIFontColor.NewColor6H + "(" + Singleton<Globals>.Instance.MDataTableManager.GetWordText(
                        itemData[i].MItemData.StrengthenData.StrengthenID) + ")";
                        }
                    }
                }

                // Rows 0 to 2 show the required count in NewColor9H when the owned count for that
                // LogicID reaches it, and in NewColor8H when it falls short. For example, owning 2
                // of a required 3 picks NewColor8H.
                if (i <= 2)
                {
                    int itemNum = ItemDataManager.Instance.GetItemNumById(itemData[i].MItemData.BasicData.LogicID);
                    if (itemNum >= itemData[i].MItemData.BasicData.Count)
                    {
                        materialName = materialName + GUIFontColor.NewColor9H + "X " + itemData[i].MItemData.BasicData.Count + "[#]";
                    }
                    else
                    {
                        materialName = materialName + GUIFontColor.NewColor8H + "X " + itemData[i].MItemData.BasicData.Count + "[#]";
                    }

                    if (itemData[0].SlotType == ItemSlotType.EQU_CARD_BAG
                        || itemData[0].SlotType == ItemSlotType.PILL_CARD_BAG)
                    {
                        int copyLevel;
                        // For equipment and pill cards, a material that a copy drops gets that
                        // copy's name added through format text 21600072.
                        CopyElement copyElement = GUINewCard.GetCopyElementByMaterialLogicID(itemData[i].MItemData.BasicData.LogicID, out copyLevel);
                        if (copyElement != null)
                        {
                            materialName = materialName + "      " + string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21600072),
                            Singleton<Globals>.Instance.MDataTableManager.GetWordText(copyElement._copyNameID));
                        }
                    }
                }
                if (i == 1 || i == 2)
                {
                    // Ship rows 1 and 2 get an extra note from word ID 21600073.
                    if (itemData[0].SlotType == ItemSlotType.SHIP_CARD_BAG)
                    {
                        materialName = materialName + "     " + Singleton<Globals>.Instance.MDataTableManager.GetWordText(21600073);
                    }
                }

                MaterialItemName[i].Text = PackageUnit.GetItemDataNameColor(itemData[i].MItemData) + materialName;
            }
            else 
            {
                MaterialItemIcon[i].Hide(true);
                MaterialItemName[i].Text = string.Empty;
            }
        }

        // Ship cards replace row 3's icon with the warship picture, whose ID comes from
        // itemData[3]. The array therefore needs four entries even though only three rows were
        // filled.
        if (mUseItem.SlotType == ItemSlotType.SHIP_CARD_BAG)
        {
            MaterialItemIcon[3].gameObject.SetActiveRecursively(false);

            ShipIcon.transform.localPosition = ShipIconPos;
            // Row 3's label copies row 0's finished text.
            MaterialItemName[3].Text = MaterialItemName[0].Text;
            WarshipConfig.WarshipObject warShipConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<WarshipConfig>().GetWarshipObjectByID(
                itemData[3].MItemData.BasicData.LogicID);
            if (warShipConfig == null)
            {
                Debug.LogWarning("Produce_info error! Can't fill warship config by id:" + itemData[3].MItemData.BasicData.LogicID);
                // Returning here skips hiding EquPromptText and wiring the buy buttons below.
                return;
            }

            ShipIcon.PlayAnim(warShipConfig.WarshipIcon);
        }
        else
        {
            // Moves the icon far above its usual place instead of deactivating it.
            ShipIcon.transform.localPosition =new Vector3(0,3000,0);
        }
        if (itemData[0].SlotType != ItemSlotType.EQU_CARD_BAG)
        {
            EquPromptText.Hide(true);
        }

        // 船只突破的话，设置按钮
        if (itemData[0].SlotType == ItemSlotType.SHIP_CARD_BAG)
        {
            // Only ship cards wire the buy buttons; for other types the buttons are hidden.
            foreach (var btn in BuyShipMaterialBtn)
            {
                btn.SetValueChangedDelegate(BuyShipBlueprintMaterialBtnEvent);
            }
        }
        else
        {
            foreach (var btn in BuyShipMaterialBtn)
            {
                btn.Hide(true);

            }
        }
    }

    public void RefreshIngotGold()
    {
    }

    void BuyShipBlueprintMaterialBtnEvent(IUIObject btn)
    {
        for (int i = 0; i < BuyShipMaterialBtn.Length; ++i)
        {
            if (BuyShipMaterialBtn[i] == btn)
            {
                // Button i opens the store for material i + 1, skipping entry 0. For example, the
                // first button targets mMaterialsItem[1].
                GUINewCard.OpenVIPStoreByItemLogicID(mMaterialsItem[i+1].MItemData.BasicData.LogicID); 
                break;
            }
        }
    }
}
