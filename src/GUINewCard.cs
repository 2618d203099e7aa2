/*
 * Drives a card-crafting window: the player picks a bag tab (ship, equipment or pill cards), taps
 * a card in the package list, and the window fills the material slots with owned-versus-required
 * counts and shows the stats of the item the card produces. InitializeGUI wires the tab, material,
 * compose and retrieve buttons once and records the base positions of the ship attribute icons,
 * which later layouts reuse to pack visible icons together. LoadMaterials and the Fill*Attribute
 * methods share mComposeMaterialsTempData, whose leading slots mirror the material icons and whose
 * extra last slot holds the product built by PrepareFinalProduceItemData. That array and
 * mCurrMaterialsPrepared are then handed to the follow-up window opened by the package operate
 * button. Tapping a material of a non-ship card can route the player to the copy that drops it,
 * and the retrieve button routes to a shipyard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUINewCard:GUIWindowForm
{
    #region Variables
    public Show3DTank mShow3DTank;
    /// <summary>
    /// Filled by index 0 to 9 in FillProduceShipAttribute, and FillProduceEquAttribute reads a
    /// ten-entry value array for each icon, so the ship and equipment layouts both expect exactly
    /// ten entries here.
    /// </summary>
    public AttributeIcon[] ShipCardAttr = null;
    public AttributeIcon[] ShipCardAttrSub = null;
    /// <summary>
    /// FillProducePillAttribute reads a three-entry value array for each icon and reuses
    /// mShipCardAttrPos for placement, so this array must have no more than three entries and no
    /// more entries than ShipCardAttr.
    /// </summary>
    public AttributeIcon[] PillCardAttr = null;

    /// <summary>
    /// Captured once in InitializeGUI from ShipCardAttr. The equipment and pill layouts put the
    /// k-th visible icon at the k-th captured position, so hidden icons leave no gaps: if only the
    /// first and fifth values are nonzero, the fifth icon moves to the second position.
    /// </summary>
    private Vector3[] mShipCardAttrPos = null;

    /// <summary>
    /// Indexed in parallel with PackageItemSlotType; the panel for the tapped card's bag sits at y
    /// 0 and the others are pushed to y 2000, which keeps them out of view without deactivating
    /// them.
    /// </summary>
    public Transform[] CardDescParent = null;
    public PackedSprite CardProduceSnap = null;//成品蓝图大图
    /// <summary>
    /// Taken from the renderer in InitializeGUI; ShowCardBlueprintImage and OnDestroy write its
    /// mainTexture, so it must be set before either runs.
    /// </summary>
    private Material CardProduceSnapMat = null;
    public Texture CardProduceDefaultTex = null;

    public Transform MaterialParent = null;

    public SpriteText ShipCardName = null;
    public SpriteText ShipCardLevel = null;
    public UIButton ShipCardHistoryBtn = null;
    public SpriteText CardSpecialAttr = null;//特殊属性名称+描述
    public PackedSprite CardSpecialAttrIcon = null;//特殊属性Icon
    public enum ShipCardAttrType
    {
        SeaAttack = 0,
        SubmarineAttack,
        SpecialAttack,
        Armor,
        Dura,
        Sunder,
        HitRate,
        Interference,
        AttackRange,
        Tonnage,
    }
    /// <summary>
    /// Order fixes the meaning of each tab index: radio button i is given slot type i, and
    /// CardDescParent[i] is the panel shown for that type.
    /// </summary>
    private static readonly ItemSlotType[] PackageItemSlotType =
    {
        ItemSlotType.SHIP_CARD_BAG,
        ItemSlotType.EQU_CARD_BAG,
        ItemSlotType.PILL_CARD_BAG,
    };
    public PackageItemIcon[] ComposeMaterials = null;
    /// <summary>
    /// One entry longer than ComposeMaterials: entries 0 to n-1 back the material icons and the
    /// last entry holds the product. Entries are created lazily and then reused, so each card tap
    /// overwrites them in place.
    /// </summary>
    private ItemSlotData[] mComposeMaterialsTempData = null;
    /// <summary>
    /// Starts true in each LoadMaterials call and turns false as soon as one shown material is
    /// short, so a formula with no shown materials counts as prepared.
    /// </summary>
    private bool mCurrMaterialsPrepared = false;
    public SpriteText[] ComposeMaterialsNum = null;

    public UIRadioBtn[] PackageTypeRadioBtn = null;
    /// <summary>
    /// Stays null until a tab is released or UpdateData picks the first tab.
    /// </summary>
    private UIRadioBtn mCurrSelectedBtn = null;
    public PackageUnit OwnPackage = null;

    public UIButton ShipCardComposeButton = null;
    public UIButton RetreiveBlueprintBtn = null;

    public SpriteText MaterialsPromptText = null;
    #endregion

    #region base
    public override void InitializeGUI()
    {
        // Makes repeated calls a no-op, so delegates are never registered twice.
        if (_mIsLoaded)
            return;
        _mIsLoaded = true;

        GUILevel = 20;

        // Needs no more radio buttons than PackageItemSlotType has entries, or the lookup below
        // goes out of range.
        for (int i = 0; i < PackageTypeRadioBtn.Length; i++)
        {
            var btn = PackageTypeRadioBtn[i];
            btn.Data = PackageItemSlotType[i];
            btn.SetInputDelegate(PackageTypeRadioBtnEvent);
        }

        // The extra entry is the product slot used by PrepareFinalProduceItemData.
        mComposeMaterialsTempData = new ItemSlotData[ComposeMaterials.Length + 1];
        OwnPackage.SetItemIconTapDelegate(PackageItemIconTapEvent);
        OwnPackage.SetOpBtnDelegate(PackageItemOpBtnEvent);
        foreach (var icon in ComposeMaterials)
        {
            icon.OwnBtn.SetValueChangedDelegate(MaterialIconTapEvent);
        }
        ShipCardComposeButton.SetInputDelegate(ShipCardComposeBtnEvent);
        // Positions are recorded here, before any fill method moves the icons, so they stay the
        // base layout.
        mShipCardAttrPos = new Vector3[ShipCardAttr.Length];
        for (int i = 0; i < ShipCardAttr.Length; i++)
        {
            var attr = ShipCardAttr[i];
            mShipCardAttrPos[i] = attr.transform.localPosition;
        }

        PackageTypeRadioBtn[0].Value = true;
        // Any change to the package contents can remove or alter the card being shown, so the
        // detail panels are reset rather than left stale.
        OwnPackage.SetPackageItemDataChanagedDelegate((unit) =>
        {
            ClearMaterialAttr();
        });
        // Must come before ClearMaterialAttr, whose blueprint step writes to this material.
        CardProduceSnapMat = CardProduceSnap.GetComponent<MeshRenderer>().material;
        RetreiveBlueprintBtn.SetValueChangedDelegate(RetreiveBlueprintEvent);
        ClearMaterialAttr();
    }

    /// <summary>
    /// Acts only on release and only with a card selected. Cards of RED rarity or above are stopped
    /// with a tip; otherwise GUINewCardC opens on the ship card bag with the selected card as its
    /// main material, which is read again inside the callback once that window exists.
    /// </summary>
    private void ShipCardComposeBtnEvent(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;
        if (OwnPackage.GetSelectedIcon() == null)
            return;
        if (OwnPackage.GetSelectedIcon().itemData.MItemData.BasicData.RarityLevel >= ItemRarityLevel.RED)
        {
            Globals.Instance.MGUIManager.ShowSimpleCenterTips(21600053, 3);
            return;
        }
        Globals.Instance.MGUIManager.CreateWindow<GUINewCardC>(
            (gui) =>
            {
                gui.OwnPackageUnit.UpdatePackageItem(ItemSlotType.SHIP_CARD_BAG);
                gui.SetMainMaterial(OwnPackage.GetSelectedIcon().itemData);
            });
    }
    /// <summary>
    /// 关闭自身GUI，此方法一般在Navigation的PopHistoryEvent里调用。
    /// </summary>
    protected override void OnClose(IUIObject obj)
    {
        base.OnClose(obj);
        // Asks the server to trim each of the three bags this window can have changed.
        NetSender.Instance.RequestTrimBag(15);
        NetSender.Instance.RequestTrimBag(16);
        NetSender.Instance.RequestTrimBag(17);
    }
    #endregion
    #region RetreiveBlueprintBtn
    /// <summary>
    /// 跳转到可以合成该蓝图的船厂旁边
    /// </summary>
    /// <param name="btn"></param>
    private void RetreiveBlueprintEvent(IUIObject btn)
    {
        // If the current sea area's config has a nonzero BlueprintSort, the shipyard of the
        // current port is used at once. Otherwise a yes/no dialog sets the static flag read by
        // GUIWorldMap and requests the player's map info; if the sea area lookup fails, the dialog
        // path is taken.
        SeaAreaConfig seaAreaConfig = Globals.Instance.MDataTableManager.GetConfig<SeaAreaConfig>();

        SeaAreaConfig.SeaAreaObject currSeaAreaObj = null;
        if (seaAreaConfig.GetSeaAreaElement(
            Globals.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID, out currSeaAreaObj)
            && currSeaAreaObj.BlueprintSort != 0)
        {
            GotoDesignerBuilding();
        }
        else
        {
            GUIDialog.PopupYesNoDlg(21600097, () =>
            {
                GUIWorldMap.GUINewCardRetreiveBtnRequest = true;
                NetSender.Instance.RequestMapInfo(Globals.Instance.MGameDataManager.MActorData.PlayerID);
            });
        }
    }

    /// <summary>
    /// Walks the camp's sea areas that have a designer building and picks the first whose port can
    /// be entered. It auto-travels there and sets EnterPortDoneEvent so the shipyard step runs
    /// after arrival. If no port can be entered, nothing happens.
    /// </summary>
    public void GotoDesignerBuildingWorldMap()
    {
        SeaAreaConfig seaAreaConfig = Globals.Instance.MDataTableManager.GetConfig<SeaAreaConfig>();
        List<SeaAreaConfig.SeaAreaObject> seaAreaList = seaAreaConfig.GetSeaAreaHasDesignerBuilding((int)Globals.Instance.MGameDataManager.MActorData.BasicData.CampID);
        foreach (SeaAreaConfig.SeaAreaObject seaAreaObj in seaAreaList)
        {
            if (Globals.Instance.MGameDataManager.MSeaAreaDataList[seaAreaObj.SeaAreaID].MPortData.BasicData.IsCanEnter)
            {
                GUIWorldMap.AutoTransPort(seaAreaObj.SeaAreaID, null);
                Singleton<GameStatusManager>.Instance.MPortStatus.EnterPortDoneEvent = () =>
                {
                    GotoDesignerBuilding();
                };
                break;
            }
        }
    }

    /// <summary>
    /// Only the first SHIPYARD among the held buildings is used. The camera moves to it and the
    /// interaction starts in the move callback, while the window closes at once without waiting.
    /// With no shipyard the loop ends and the window stays open.
    /// </summary>
    private void GotoDesignerBuilding()
    {
        Dictionary<int, Building> portBuildingList = Singleton<GameStatusManager>.Instance.MPortStatus.GetHoldBuildingList();
        foreach (Building portBuilding in portBuildingList.Values)
        {
            if (portBuilding.Property.Type != EBuildingType.SHIPYARD)
                continue;

            Singleton<GameStatusManager>.Instance.MPortStatus.MainCameraMoveTo(portBuilding.U3DGameObject,
            () =>
            {
                Globals.Instance.MNpcManager.InteractWith(portBuilding);
            });
            Close();

            break;
        }
    }
    #endregion
    #region
    /// <summary>
    /// 清空材料对应属性面板
    /// </summary>
    private void ClearMaterialAttr()
    {
        LoadMaterials(null);
        FillProduceShipAttribute(null);
        ShowCardBlueprintImage(-1);
    }
    /// <summary>
    /// 更新数据
    /// </summary>
    public void UpdateData()
    {
        if (mCurrSelectedBtn == null)
        {
            mCurrSelectedBtn = PackageTypeRadioBtn[0];
        }
        OwnPackage.UpdatePackageItem((ItemSlotType)(int)mCurrSelectedBtn.Data);
    }
    #endregion
    #region Package Change
    /// <summary>
    /// 仓库类型改变
    /// </summary>
    /// <param name="ptr"></param>
    private void PackageTypeRadioBtnEvent(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE)
            return;

        // The button's Data was set to its ItemSlotType in InitializeGUI, which is what the cast
        // below turns back into a slot type.
        mCurrSelectedBtn = (UIRadioBtn)ptr.targetObj;
        OwnPackage.UpdatePackageItem((ItemSlotType)(int)mCurrSelectedBtn.Data);

        ClearMaterialAttr();
    }
    #endregion
    /// <summary>
    /// 鼠标点击材料图标时处理材料点击
    /// </summary>
    /// <param name="icon"></param>
    private void MaterialIconTapEvent(IUIObject icon)
    {
        for (int i = 0; i < ComposeMaterials.Length; i++)
        {
            if (ComposeMaterials[i].OwnBtn == icon) //鼠标点在材料格子上
            {
                if (OwnPackage.GetSelectedIcon() != null && OwnPackage.GetSelectedIcon().itemData != null)
                {
                    ItemSlotData cardItem = OwnPackage.GetSelectedIcon().itemData;//打开的是什么设计图
                    if (cardItem.SlotType == ItemSlotType.SHIP_CARD_BAG)//打开的是舰船设计图时
                    {
                        if (i == 0)//并且点击的是图纸
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Routing to a copy is refused while in a copy or in battle.
                        if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY || Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_BATTLE)
                        {
                            Globals.Instance.MGUIManager.ShowSimpleCenterTips(23100024, 3);
                            return;
                        }
                        int tSeaID = 0;
                        // Uses the material data LoadMaterials stored at the same index as the
                        // tapped icon.
                        CopyElement tCopyElem = GetCopyElementByMaterialLogicID(mComposeMaterialsTempData[i].MItemData.BasicData.LogicID, out tSeaID);
                        if (tCopyElem != null)
                        {
                            if (tSeaID == Globals.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID)
                            {
                                int tPlayerId = Globals.Instance.MGameDataManager.MActorData.PlayerID;
                                NetSender.Instance.RequestCopyList(tPlayerId, tSeaID);
                                Singleton<Globals>.Instance.MTaskManager.SetCurTaskCopyId(tCopyElem._copyID);
                            }
                            else
                            {
                                GUIDialog.PopupYesNoDlg(21600074,
                                    () =>
                                    {
                                        GUIWorldMap.AutoTransPort(tSeaID,
                                            new GUIWorldMap.MapLoadedDelegate((int portId) =>
                                            {
                                                int tPlayerId = Globals.Instance.MGameDataManager.MActorData.PlayerID;
                                                NetSender.Instance.RequestCopyList(tPlayerId, portId);
                                                Singleton<Globals>.Instance.MTaskManager.SetCurTaskCopyId(tCopyElem._copyID);
                                                Close();
                                            })
                                        );
                                    }
                                );                            
                            }
                        }
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Picks which item GUIVipStore will show: one specific logic ID maps to one store item and
    /// every other ID maps to the other. It then shows the radar scan and requests recharge info
    /// and store items.
    /// </summary>
    public static void OpenVIPStoreByItemLogicID(int logicID)
    {
        if (logicID == 1803109000)
        {
            GUIVipStore.ShowItemLogicID = 1804031000;
        }
        else
        {
            GUIVipStore.ShowItemLogicID = 1804032000;
        }
        GUIRadarScan.Show();
        NetSender.Instance.RequestVipStoreRechargeInfo();
        NetSender.Instance.RequestVipStoreGameItems();
    }

    /// <summary>
    /// Two-step lookup: item logic ID to fall group, then fall group plus the player's camp to a
    /// copy ID and sea ID, then copy ID to its CopyElement. A group of 0 returns null with seaId 0.
    /// A failed copy lookup also returns null, but seaId may already hold the configured sea.
    /// </summary>
    public static CopyElement GetCopyElementByMaterialLogicID(int itemLogicID, out int seaId)
    {
        seaId = 0;
        FallItemConfig fallItemConfig = Globals.Instance.MDataTableManager.GetConfig<FallItemConfig>();
        int fallGroupId = fallItemConfig.GetGroupID(itemLogicID);
        if (fallGroupId != 0)
        {
            //1. 根据掉落物品的 fallGroupId 获取对应的 fallCopyId，fallCopyId 为副本ID
            FallCopyConfig fallCopyConfig = Globals.Instance.MDataTableManager.GetConfig<FallCopyConfig>();
            int fallCopyId = fallCopyConfig.GetCopyID(fallGroupId, (int)Globals.Instance.MGameDataManager.MActorData.BasicData.CampID);
            seaId = fallCopyConfig.GetSeaID(fallGroupId, (int)Globals.Instance.MGameDataManager.MActorData.BasicData.CampID);
            //2. 根据 fallCopyId 获取副本组件（CopyElement）
            CopyConfig copyConfig = Globals.Instance.MDataTableManager.GetConfig<CopyConfig>();
            CopyElement fallCopyElement;
            if (copyConfig.GetCopyElement(fallCopyId, out fallCopyElement))
            {
                return fallCopyElement;
            }
        }
        return null;
    }
    #region
    private void PackageItemIconTapEvent(PackageUnit.IconData _iconData)
    {
        // Icons without item data are ignored. LoadMaterials runs first because the equipment fill
        // reads the strengthen level it stores in material slot 0.
        if (_iconData.itemData != null && _iconData.itemData.MItemData != null)
        {
            LoadMaterials(_iconData.itemData);
            for (int i = 0; i < CardDescParent.Length; i++)
            {
                if (PackageItemSlotType[i] == _iconData.itemData.SlotType)
                {
                    CardDescParent[i].localPosition = new Vector3(0, 0, CardDescParent[i].localPosition.z);
                }
                else
                {
                    CardDescParent[i].localPosition = new Vector3(0, 2000, CardDescParent[i].localPosition.z);
                }
            }

            // Only the first produced item of the formula is shown, so the list must not be empty.
            ItemMultData itemData = _iconData.itemData.MItemData.BasicData.FormulaProduceItemDatas[0];
            if (_iconData.itemData.SlotType == ItemSlotType.SHIP_CARD_BAG)
            {
                FillProduceShipAttribute(itemData);
            }
            else if (_iconData.itemData.SlotType == ItemSlotType.EQU_CARD_BAG)
            {
                FillProduceEquAttribute(itemData);
            }
            else if (_iconData.itemData.SlotType == ItemSlotType.PILL_CARD_BAG)
            {
                FillProducePillAttribute(_iconData.itemData, itemData);
            }
        }
    }
    /// <summary>
    /// For ship cards, creation is blocked with a tip once the player owns 16 warships or more.
    /// Otherwise GUINewCardCm opens with the card, the shared material array itself (an array
    /// reference, so later edits here are visible there) and the current prepared flag.
    /// </summary>
    private void PackageItemOpBtnEvent(PackageUnit.IconData iData)
    {
        if (iData != null)
        {
            if (iData.itemData.SlotType == ItemSlotType.SHIP_CARD_BAG)
            {
                if (Globals.Instance.MGameDataManager.MActorData.GetWarshipDataList().Count >= 16)
                {
                    Globals.Instance.MGUIManager.ShowSimpleCenterTips(21600101, 3);//船只达到上限时强制弹出Tips提示，如：船只已达到上限，请处理后再进行制作。
                    return;
                }
            }

            Globals.Instance.MGUIManager.CreateWindow<GUINewCardCm>((gui) =>
                {
                    gui.UpdateData(iData.itemData, mComposeMaterialsTempData, mCurrMaterialsPrepared);
                });
        }
    }
    /// <summary>
    /// 加载材料
    /// </summary>
    /// <param name="_itemData"></param>
    private void LoadMaterials(ItemSlotData _itemData)
    {
        CardSpecialAttr.Hide(_itemData == null);
        ShipCardName.Hide(_itemData == null);
        ShipCardLevel.Hide(_itemData == null);

        if (_itemData == null)
        {
            for (int i = 0; i < ComposeMaterials.Length; i++)
            {
                ComposeMaterials[i].Hide(true);
                ComposeMaterialsNum[i].Hide(true);
            }
            foreach (Transform t in CardDescParent)
            {
                t.localPosition = new Vector3(0, 2000, t.localPosition.z);
            }
            return;
        }

        if (_itemData.SlotType == ItemSlotType.SHIP_CARD_BAG)
        {
            MaterialsPromptText.Text = Globals.Instance.MDataTableManager.GetWordText(21600065);
        }
        else
        {
            MaterialsPromptText.Text = Globals.Instance.MDataTableManager.GetWordText(21600064);
        }

        ShowCardBlueprintImage(_itemData.MItemData.BasicData.LogicID);

        List<ItemMultData> materials = _itemData.MItemData.BasicData.FormulaUseItemDatas;

        // A pill formula's first entry is its blueprint, so it is dropped: a formula of blueprint,
        // A, B fills the slots with A and B only.
        if(_itemData.SlotType == ItemSlotType.PILL_CARD_BAG)
        {
            List<ItemMultData> newMaterial = new List<ItemMultData>();

            //从1开始读取数据,舍弃第一个蓝图文件
            for(int i = 1; i < materials.Count; ++i)
            {
                newMaterial.Add(materials[i]);
            }
            materials = newMaterial;
        }

        List<ItemSlotData> tempItemSlotData = new List<ItemSlotData>();
        // Formula entries beyond the number of slots are neither shown nor checked against the
        // player's stock.
        int upperLimit = Mathf.Min(ComposeMaterials.Length, materials.Count);
        mCurrMaterialsPrepared = true;
        for (int i = 0; i < ComposeMaterials.Length; i++)
        {
            bool bShow = i < upperLimit;
            ComposeMaterials[i].Hide(!bShow);
            ComposeMaterialsNum[i].Hide(!bShow);

            if (mComposeMaterialsTempData[i] == null)
            {
                mComposeMaterialsTempData[i] = new ItemSlotData();
                mComposeMaterialsTempData[i].MItemData = new ItemData();
                mComposeMaterialsTempData[i].SlotState = ItemSlotState.UNLOCK;
                mComposeMaterialsTempData[i].MItemData.StrengthenData = new ItemStrengthenData();
            }

            if (bShow)
            {
                ItemMultData itemData = materials[i];
                mComposeMaterialsTempData[i].SlotType = _itemData.SlotType;
                mComposeMaterialsTempData[i].MItemData.BasicData.LogicID = itemData.LogicID;
                mComposeMaterialsTempData[i].MItemData.BasicData.FillDataFromConfig();
                mComposeMaterialsTempData[i].MItemData.BasicData.Count = itemData.ItemCount;
                HelpUtil.SetItemIcon(ComposeMaterials[i].transform, mComposeMaterialsTempData[i], false);

                tempItemSlotData.Clear();
                // The list is cleared first so it holds only this material's slots, which the
                // equipment branch below then scans. Example: need 5, own 3 gives "3/5" with the
                // short colour prefix and marks the formula as not prepared.
                int currMaterialHave = ItemDataManager.Instance.GetItemNumById(itemData.LogicID, tempItemSlotData, true, true);
                if (currMaterialHave >= itemData.ItemCount)
                {
                    ComposeMaterialsNum[i].Text = GUIFontColor.NewColor9H + currMaterialHave.ToString() + "/" + itemData.ItemCount;

                }
                else
                {
                    ComposeMaterialsNum[i].Text = GUIFontColor.NewColor8H + currMaterialHave.ToString() + "/" + itemData.ItemCount;
                    mCurrMaterialsPrepared = false;
                }

                // Keeps the owned copy with the highest strengthen level; the strict comparison
                // keeps the first among ties. With no copy owned, level and ID fall back to 0.
                // FillProduceEquAttribute derives the product's level from this.
                if (i == 0 && _itemData.SlotType == ItemSlotType.EQU_CARD_BAG)//对装备来着，第一个材料决定装备的星级，选用最高星级的套没有的类型装备
                {
                    int currMaxStrengNum = -1;
                    ItemSlotData currItem = null;
                    foreach (ItemSlotData data in tempItemSlotData)
                    {
                        if (currMaxStrengNum < data.MItemData.StrengthenData.StrengthenLevel)
                        {
                            currItem = data;
                            currMaxStrengNum = data.MItemData.StrengthenData.StrengthenLevel;
                        }
                    }
                    if (currItem != null)
                    {
                        mComposeMaterialsTempData[i].MItemData.StrengthenData.StrengthenLevel = currItem.MItemData.StrengthenData.StrengthenLevel;
                        mComposeMaterialsTempData[i].MItemData.StrengthenData.StrengthenID = currItem.MItemData.StrengthenData.StrengthenID;
                    }
                    else
                    {
                        mComposeMaterialsTempData[i].MItemData.StrengthenData.StrengthenLevel = 0;
                        mComposeMaterialsTempData[i].MItemData.StrengthenData.StrengthenID = 0;
                    }
                }
                ComposeMaterials[i].Text = mComposeMaterialsTempData[i].MItemData.BasicData.Name;
            }
            else
            {
                // Hidden slots get logic ID 0 so their old material is not read as part of this
                // formula.
                mComposeMaterialsTempData[i].MItemData.BasicData.LogicID = 0;
            }
        }
    }

    /// <summary>
    /// 合成的舰船的属性
    /// </summary>
    /// <param name="_warshipData"></param>
    private void FillProduceShipAttribute(ItemMultData _warshipData)
    {
        for (int i = 0; i < ShipCardAttr.Length; i++)
        {
            AttributeIcon attr = ShipCardAttr[i];
            attr.transform.localPosition = mShipCardAttrPos[i];
            attr.Hide(_warshipData == null);
        }
        foreach (AttributeIcon attr in ShipCardAttrSub)
        {
            attr.Hide(_warshipData == null);
        }
        if (_warshipData == null)
        {
            return;
        }

        WarshipConfig warConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<WarshipConfig>();
        WarshipConfig.WarshipObject warshipObject = warConfig.GetWarshipObjectByID(_warshipData.LogicID);
        if (warshipObject == null)
        {
            Debug.LogWarning("Produce_info error! Can't fill warship config by id:" + _warshipData.LogicID);
            return;
        }

        int traitID = WarshipData.GetTraitIDByType(warshipObject.TypeID);
        SkillConfig.SkillObject so;
        // If the trait skill is not found, the special attribute text and icon keep their previous
        // values.
        if (Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillConfig>().GetSkillObject(traitID, out so))
        {
            CardSpecialAttr.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(so.SkillDescID);
            CardSpecialAttrIcon.PlayAnim(so.SkillIconID);
        }
        ShipCardName.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(warshipObject.Name);
        ShipCardLevel.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(warshipObject.TypeID) + "(" + warshipObject.WarshipLevelString + ")";

        PrepareFinalProduceItemData(_warshipData.LogicID);
        ShipCardName.Hide(_warshipData == null);
        ShipCardLevel.Hide(_warshipData == null);
        ShipCardHistoryBtn.Hide(_warshipData == null);
        // Attack values are midpoints with integer division: max 9 and min 4 give 6.
        ShipCardAttr[0].SetAttribute((warshipObject.MaxSeaAttack + warshipObject.MinSeaAttack) / 2);
        ShipCardAttr[1].SetAttribute((warshipObject.MaxSubmarineAttack + warshipObject.MinSubmarineAttack) / 2);
        ShipCardAttr[3].SetAttribute(warshipObject.WarshipDefense);
        ShipCardAttr[2].SetAttribute(warshipObject.SkillAddition);
        ShipCardAttr[4].SetAttribute(warshipObject.MaxLife);
        ShipCardAttr[5].SetAttribute(warshipObject.CritRate);
        ShipCardAttr[6].SetAttribute(warshipObject.HitRate);
        ShipCardAttr[7].SetAttribute(warshipObject.DodgeRate);
        ShipCardAttr[8].SetAttribute(warshipObject.WarshipRange);
        ShipCardAttr[9].SetAttribute(warshipObject.WarshipTon);

        // The last decimal digit of TypeID picks the label IDs below; TypeID 1006 gives 6.
        int typeId = warshipObject.TypeID % 10;

        int currAreaCount = 0;
        // Each mount field counts when it holds 1 or 2: main gun 1, first gun 2 and second gun 0
        // give 2.
        if (warshipObject.WarshipMainGuns == 1 || warshipObject.WarshipMainGuns == 2)
            currAreaCount++;
        if (warshipObject.GunsFirst == 1 || warshipObject.GunsFirst == 2)
            currAreaCount++;
        if (warshipObject.GunsSecond == 1 || warshipObject.GunsSecond == 2)
            currAreaCount++;
        int nameID = 21600050;
        if (typeId == 6 || typeId == 7)//坚盾戍卫者-主炮
            nameID = 21600045;
        else if (typeId == 5 || typeId == 3)//通用战舰-主炮
            nameID = 21600047;
        else if (typeId == 2)//绝境深渊-主炮
            nameID = 21600046;
        ShipCardAttrSub[0].SetAttributeName(nameID);
        ShipCardAttrSub[0].SetAttribute(currAreaCount);
        currAreaCount = 0;

        if (warshipObject.HullArmorFirst == 1 || warshipObject.HullArmorFirst == 2)
            currAreaCount++;
        if (warshipObject.HullArmorSecond == 1 || warshipObject.HullArmorSecond == 2)
            currAreaCount++;
        if (warshipObject.HullArmorThird == 1 || warshipObject.HullArmorThird == 2)
            currAreaCount++;

        nameID = 21600051;
        if (typeId == 6 || typeId == 7 || typeId == 2 || typeId == 3)
        {
            nameID = 21600048;
        }
        ShipCardAttrSub[1].SetArrtibuteName(nameID);
        ShipCardAttrSub[1].SetAttribute(currAreaCount);
        currAreaCount = 0;

        if (warshipObject.ShipboardArmorFirst == 1 || warshipObject.ShipboardArmorFirst == 2)
            currAreaCount++;
        if (warshipObject.ShipboardArmorSecond == 1 || warshipObject.ShipboardArmorSecond == 2)
            currAreaCount++;
        nameID = 21600052;
        if (typeId == 6 || typeId == 7 || typeId == 2 || typeId == 3)
        {
            nameID = 21600049;
        }
        ShipCardAttrSub[2].SetAttributeName(nameID);
        ShipCardAttrSub[2].SetAttribute(currAreaCount);
        currAreaCount = 0;

        if (warshipObject.AssistantWeaponFirst == 1 || warshipObject.AssistantWeaponFirst == 2)
            currAreaCount++;
        if (warshipObject.AssistantWeaponSecond == 1 || warshipObject.AssistantWeaponSecond == 2)
            currAreaCount++;
        ShipCardAttrSub[3].SetAttribute(currAreaCount);

        ShipCardAttr[5].SetAttribute(warshipObject.ActualFillSpeed);
        ShipCardAttrSub[4].SetAttribute(warshipObject.ActualFillSpeed);
    }

    /// <summary>
    /// 合成的装备服的属性
    /// </summary>
    /// <param name="_itemData"></param>
    private void FillProduceEquAttribute(ItemMultData _itemData)
    {
        ItemStrengthenConfig strengthConfig = Globals.Instance.MDataTableManager.GetConfig<ItemStrengthenConfig>();
        ItemStrengthenConfig.StrengthenElement psde = strengthConfig.GetStrengthenElement(_itemData.LogicID);

        int needStrengthenLv = mComposeMaterialsTempData[0].MItemData.StrengthenData.StrengthenLevel - 5;//打制较高等级装备时使用的主材料(材料1)决定初始强化等级
        if (needStrengthenLv <= 0)
            needStrengthenLv = 1;
        ItemStrengthenConfig.StrengthenElement currPse = null;
        foreach (ItemStrengthenConfig.StrengthenElement se in psde.CanStrengthenList.Values)
        {
            if (se.StrengthenLevel == needStrengthenLv)
            {
                currPse = se;
                break;
            }
        }

        if (currPse == null)
        {
            Debug.LogWarning("Can't find the StrengthItem by level <" + _itemData.LogicID + "> level :" + needStrengthenLv);
            return;
        }

        ItemConfig ic = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>();
        ItemConfig.ItemElement ie;
        if (ic.GetItemElement(_itemData.LogicID, out ie) == false)
        {
            Debug.LogWarning("Can't find the Produce Item by LogicID <" + _itemData.LogicID + ">");
            return;
        }
        ShipCardName.Text = PackageUnit.GetItemDataNameColor(ie.RarityLevel) + Singleton<Globals>.Instance.MDataTableManager.GetWordText(ie.NameID);
        ShipCardLevel.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(currPse.StrengthenID);

        // The returned product slot is adjusted in place, so the strengthen level and ID reach the
        // array GUINewCardCm later receives.
        ItemSlotData produceItem = PrepareFinalProduceItemData(currPse.ItemID);
        produceItem.MItemData.StrengthenData.StrengthenLevel = currPse.StrengthenLevel;
        produceItem.MItemData.StrengthenData.StrengthenID = currPse.StrengthenID;

        // One value per ShipCardAttr icon; zero values hide the icon and the rest are packed into
        // the recorded positions.
        int[] attrNums =
        {
            (currPse.MaxSeaAttack + currPse.MinSeaAttack)/2,
            (currPse.MaxSubmarineAttack + currPse.MinSubmarineAttack)/2,
            currPse.SkillAttackAddition,
            currPse.WarshipDefense,
            currPse.WarshipLife,
            0,
            0,
            0,
            0,
            0
        };

        int attrIndex = 0;
        for (int i = 0; i < ShipCardAttr.Length; i++)
        {
            if (attrNums[i] != 0)
            {
                ShipCardAttr[i].Hide(false);
                ShipCardAttr[i].SetAttribute(attrNums[i]);
                ShipCardAttr[i].transform.localPosition = mShipCardAttrPos[attrIndex];
                attrIndex++;
            }
            else
            {
                ShipCardAttr[i].Hide(true);
            }
        }
    }

    /// <summary>
    /// Clears the ship attribute layout first, then shows each nonzero pill stat (Valiant, Command,
    /// Intelligence) packed into the recorded positions, and sets the product slot and name. A
    /// missing item config logs and stops after the ship icons are hidden.
    /// </summary>
    private void FillProducePillAttribute(ItemSlotData cardItem, ItemMultData _itemData)
    {
        FillProduceShipAttribute(null);

        ItemConfig.ItemElement itemConfig = null;
        if (!Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>().GetItemElement(_itemData.LogicID, out itemConfig))
        {
            Debug.LogWarning("Item Data " + _itemData.LogicID + " can't be found in ItemConfig.xml !");
            return;
        }

        int[] attrNums =
        {
            itemConfig.Valiant,
            itemConfig.Command,
            itemConfig.Intelligence
        };
        int num = 0;
        for (int i = 0; i < PillCardAttr.Length; i++)
        {
            if (attrNums[i] != 0)
            {
                PillCardAttr[i].Hide(false);
                PillCardAttr[i].SetAttribute(attrNums[i]);
                PillCardAttr[i].transform.localPosition = mShipCardAttrPos[num];
                num++;
            }
            else
            {
                PillCardAttr[i].Hide(true);
            }
        }

        PrepareFinalProduceItemData(itemConfig.LogicID);

        ShipCardName.Text = PackageUnit.GetItemDataNameColor(cardItem.MItemData) + Singleton<Globals>.Instance.MDataTableManager.GetWordText(itemConfig.NameID);
        ShipCardLevel.Text = string.Empty;
    }
    #endregion
    #region compose
    /// <summary>
    /// 准备下一步成品的数据
    /// </summary>
    private ItemSlotData PrepareFinalProduceItemData(int logicID)
    {
        int lastIndex = mComposeMaterialsTempData.Length - 1;
        if (mComposeMaterialsTempData[lastIndex] == null)
        {
            mComposeMaterialsTempData[lastIndex] = new ItemSlotData();
            mComposeMaterialsTempData[lastIndex].MItemData = new ItemData();
            mComposeMaterialsTempData[lastIndex].SlotState = ItemSlotState.UNLOCK;
            mComposeMaterialsTempData[lastIndex].MItemData.StrengthenData = new ItemStrengthenData();
        }
        mComposeMaterialsTempData[lastIndex].MItemData.BasicData.LogicID = logicID;
        mComposeMaterialsTempData[lastIndex].MItemData.BasicData.FillDataFromConfig();
        return mComposeMaterialsTempData[lastIndex];
    }
    #endregion
    #region Blueprint
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Only in play mode is the shared material's texture released when the window is
        // destroyed.
        if (Application.isPlaying)
        {
            CardProduceSnapMat.mainTexture = null;
        }
    }

    /// <summary>
    /// Assigns CardProduceDefaultTex to the blueprint snapshot material.
    /// </summary>
    private void ShowCardBlueprintImage(int logicID)
    {
        var show = false;
        if (!show)
        {
            CardProduceSnapMat.mainTexture = CardProduceDefaultTex;
        }
    }
    #endregion
}
