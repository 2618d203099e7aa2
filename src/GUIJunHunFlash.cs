/*
 * Drives a treasure-map digging window: a fixed grid of map cells built from
 * JunHunManager.CurrentTreasureMapItemDatas and a scrolling list of findable items from
 * CurrentCanbeFoundJunhunDatas, both tracked in one icon dictionary keyed by LocationID.
 * InitializeGUI caches sizes, wires the buttons and builds both views. Button handlers send
 * requests through NetSender. UpdateData is the refresh point: it replays the shuffle animation
 * when one is armed, then redraws labels, cells and list shading. The isRiffleEnd flag gates most
 * input; it stays false until UpdateData first runs and during each animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class GUIJunHunFlash : GUIWindowForm
{
    /// <summary>
    /// Gap between neighbouring map cells; CreateItemIcon adds it between slots and shifts each
    /// cell by half of it.
    /// </summary>
    [HideInInspector]
    public static readonly Vector2 iconSpaceSize = new Vector2(14, 14);
    [HideInInspector]
    public static readonly Vector2 topIconSpaceSize = new Vector2(16, 16);
    [HideInInspector]
    public static readonly int canbeFoundDataMaxCount = 5;

#region define
    public GameObject itemIconTemplate;

    public UIButton buyTreasureMapBtn;
    public UIButton newTreasureMapBtn;
    public UIButton advTreasureMapBtn;
    public UIButton oneKeyWaBtn;

    public UIScrollList canbeFoundJunHunScrollList;
    public SpriteText titleText;
    public SpriteText currentTreasureMapFreeCountText;
    public SpriteText currentDigCountText;
    public SpriteText currentCanbeFoundJunHunText;
    public SpriteText[] systemPromptTextList;

    public UIButton treasureAreaBaffle;
    public PackedSprite treasureAreaBG;

    public UIButton canbeFoundLBtn;
    public UIButton canbeFoundRBtn;

    public UIButton junHunGUIBtn;
    public PackedSprite junHunGUISP;

#endregion

    private bool isInitialized = false;
    private bool isInitTreasureMap = false;
    private bool isInitCanbeFoundDatas = false;
    /// <summary>
    /// Set when a new or advanced map is requested while maps remain; UpdateData then plays the
    /// shuffle, which clears it on completion.
    /// </summary>
    private bool isCanPlayMapAniDatas = false;

    /// <summary>
    /// The currently checked cell and its data; ResetFlags clears both.
    /// </summary>
    private UICheckButton selectItemSlotBtn = null;
    private ItemSlotData selectItemSlotData = null;

    /// <summary>
    /// Map cell icons use keys 0 to TREASURE_MAP_MAX_GRIDS-1, and list entries get keys from
    /// TREASURE_MAP_MAX_GRIDS upward in CreateCanbeFoundJunHunDatas, so the two never share a key.
    /// </summary>
    private Dictionary<int, PackageItemIcon> uiItemIcons = new Dictionary<int, PackageItemIcon>();
    /// <summary>
    /// Cell positions saved at the start of the shuffle animation so the icons can be moved back
    /// afterward.
    /// </summary>
    private Dictionary<int, Vector3> uiItemIconDefaultPoss = new Dictionary<int, Vector3>();

    /// <summary>
    /// Background and cell sizes are read in InitializeGUI before any icon is placed;
    /// CreateItemIcon centres the grid with them.
    /// </summary>
    private Vector2 itemPageSize = Vector2.one;
    private Vector2 itemSlotSize = Vector2.one;
    private Vector2 canbeFoundHunListSize = Vector2.one;

    /// <summary>
    /// False until UpdateData first runs and while the shuffle plays; the map buttons and cell
    /// clicks do nothing while it is false.
    /// </summary>
    private bool isRiffleEnd = false;

    /// <summary>
    /// Index of the list entry the arrow buttons scroll to; CreateCanbeFoundJunHunDatas resets it
    /// to 0.
    /// </summary>
    private int currentCanbeFoundIndex = 0;

    private string chaDigJunHun;
    private string chaTodayTMapCount;
    private string chaBuy;
    private string chaRemainDigCount;
    private string chaNewTMap;
    private string chaThisTimeCanbeDig;
    private string chaGold;
    private string chaVipUnseal;

    /// <summary>
    /// Runs once, since repeat calls return at the _mIsLoaded guard. The size fields must be filled
    /// before CreateTreasureMap and CreateCanbeFoundJunHunDatas at the end, because CreateItemIcon
    /// positions cells from them.
    /// </summary>
    public override void InitializeGUI()
    {
        if (_mIsLoaded)
            return;
        _mIsLoaded = true;
        transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;

        this._mCloseBtn.SetValueChangedDelegate((skill) =>
        {
            Close(true);
            Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
        });

        this.buyTreasureMapBtn.SetValueChangedDelegate((obj) =>
        {
            if (false == isRiffleEnd)
            {
                return;
            }
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
            {
                gui.SetDialogType(EDialogType.JUNHUN_BUY_TREASURE_MAP, Singleton<Globals>.Instance.MJunHunManager.TreasureMapPrice);
            }, EDialogStyle.DialogOkCancel);
        });

        this.newTreasureMapBtn.SetValueChangedDelegate((obj) =>
        {
            if (false == isRiffleEnd)
            {
                return;
            }
            int remainCount = 0;
            // Maps left today: once the free count is used up, only the purchasable remainder
            // counts; otherwise it is free minus created, e.g. free 3 and created 1 gives 2. The
            // animation is armed only when some remain, but the request is sent either way.
            if (Singleton<Globals>.Instance.MJunHunManager.TreasureMapCreateCount >= Singleton<Globals>.Instance.MJunHunManager.TreasureMapFreeCount)
            {
                remainCount = Singleton<Globals>.Instance.MJunHunManager.TreasureMapBuyRemainCount;
            }
            else
            {
                remainCount = Singleton<Globals>.Instance.MJunHunManager.TreasureMapFreeCount - Singleton<Globals>.Instance.MJunHunManager.TreasureMapCreateCount;
            }

            if (remainCount > 0)
            {
                isCanPlayMapAniDatas = true;
            }
            NetSender.Instance.RequestOpenTreasureMap();
        });

        this.advTreasureMapBtn.SetValueChangedDelegate((obj) =>
        {
            if (false == isRiffleEnd)
            {
                return;
            }

            // The cost is inserted, coloured, into the text table entry; the request is sent only
            // after the Yes choice.
            string _str1 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700038), GUIFontColor.Color13H + Singleton<Globals>.Instance.MJunHunManager.AdvancedMapConsumeIngot + GUIFontColor.NewColorEnd);
            GUIDialog.PopupYesNoDlg(_str1, () =>
            {
                int remainCount = 0;
                // Same remaining-count rule as the new map button, so an advanced map also arms
                // the shuffle animation.
                if (Singleton<Globals>.Instance.MJunHunManager.TreasureMapCreateCount >= Singleton<Globals>.Instance.MJunHunManager.TreasureMapFreeCount)
                {
                    remainCount = Singleton<Globals>.Instance.MJunHunManager.TreasureMapBuyRemainCount;
                }
                else
                {
                    remainCount = Singleton<Globals>.Instance.MJunHunManager.TreasureMapFreeCount - Singleton<Globals>.Instance.MJunHunManager.TreasureMapCreateCount;
                }

                if (remainCount > 0)
                {
                    isCanPlayMapAniDatas = true;
                }
                NetSender.Instance.C2GS_ArmySoul_Create_Advanced_Map_Req();
            }, null);
        });

        this.oneKeyWaBtn.SetValueChangedDelegate((obj) =>
        {
            // Not gated by isRiffleEnd, unlike the map buttons.
            NetSender.Instance.C2GS_ArmySoul_Get_Batch_Grub_Info_Req();
        });

        this.canbeFoundLBtn.SetValueChangedDelegate((obj) =>
        {
            // The arrows move currentCanbeFoundIndex one item at a time, kept within the list.
            if (currentCanbeFoundIndex > 0)
            {
                currentCanbeFoundIndex--;
            }
            canbeFoundJunHunScrollList.ScrollToItem(currentCanbeFoundIndex, 0);
        });

        this.canbeFoundRBtn.SetValueChangedDelegate((obj) =>
        {
            // With 3 entries the index stops at 2; with an empty list the test fails and it stays
            // 0.
            if (currentCanbeFoundIndex < Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Count - 1)
            {
                currentCanbeFoundIndex++;
            }
            canbeFoundJunHunScrollList.ScrollToItem(currentCanbeFoundIndex, 0);
        });

        this.junHunGUIBtn.SetValueChangedDelegate((obj) =>
        {
            // Leaving is blocked only while an armed animation has not finished; the selection is
            // cleared and this window hidden before GUIJunHun is opened and filled.
            if (true == isCanPlayMapAniDatas && false == isRiffleEnd)
            {
                return;
            }
            ResetFlags();
            SetVisible(false);
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIJunHun>((gui) =>
            {
                gui.InitJunHunGeneral();
                gui.UpdateData();
            });
        });

        this.canbeFoundHunListSize.x = canbeFoundJunHunScrollList.viewableArea.x;
        this.canbeFoundHunListSize.y = canbeFoundJunHunScrollList.viewableArea.y;

        this.itemPageSize.x = this.treasureAreaBG.width;
        this.itemPageSize.y = this.treasureAreaBG.height;

        // Cell size comes from the icon template's button, so every cell shares one size.
        UIButton tUIButton = this.itemIconTemplate.GetComponent<UIButton>();
        this.itemSlotSize.x = tUIButton.width;
        this.itemSlotSize.y = tUIButton.height;

        this.canbeFoundHunListSize.x = this.canbeFoundJunHunScrollList.viewableArea.x;
        this.canbeFoundHunListSize.y = this.canbeFoundJunHunScrollList.viewableArea.y;

        DefaultSetting();

        GUILevel = 8;

        if (null != this.junHunGUISP)
        {
            this.junHunGUISP.PlayAnim("JunhunCN");
        }

        CreateTreasureMap();
        CreateCanbeFoundJunHunDatas();
    }

    /// <summary>
    /// Refreshes the three labels from JunHunManager. Before the free maps are used up, the shown
    /// remainder also includes the purchasable ones, so free 3, purchasable 2 and created 1 gives
    /// 4; afterwards only the purchasable remainder is shown.
    /// </summary>
    public void DefaultSetting()
    {
        int remainCount = 0;
        if (Singleton<Globals>.Instance.MJunHunManager.TreasureMapCreateCount >= Singleton<Globals>.Instance.MJunHunManager.TreasureMapFreeCount)
        {
            remainCount = Singleton<Globals>.Instance.MJunHunManager.TreasureMapBuyRemainCount;
        }
        else
        {
            remainCount = Singleton<Globals>.Instance.MJunHunManager.TreasureMapFreeCount + Singleton<Globals>.Instance.MJunHunManager.TreasureMapBuyRemainCount - Singleton<Globals>.Instance.MJunHunManager.TreasureMapCreateCount;
        }
        this.currentTreasureMapFreeCountText.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700002), remainCount);

        // A negative dig count leaves the label's previous text in place.
        if (Singleton<Globals>.Instance.MJunHunManager.CurrentDigCount >= 0)
        {
            this.currentDigCountText.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700004), Singleton<Globals>.Instance.MJunHunManager.CurrentDigCount.ToString());
        }

        this.currentCanbeFoundJunHunText.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700006), Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Count.ToString());
    }

    private void ResetFlags()
    {
        this.selectItemSlotBtn = null;
        this.selectItemSlotData = null;
    }

    /// <summary>
    /// Marks input as allowed and re-enables the new map button. If an animation is armed, it makes
    /// sure the grid exists, starts the shuffle (which sets isRiffleEnd back to false until it
    /// ends) and rebuilds the list. It then redraws labels, cells and shading.
    /// </summary>
    public void UpdateData()
    {
        GUIRadarScan.Hide();
        isRiffleEnd = true;
        SetBtnControlState(newTreasureMapBtn, UIButton.CONTROL_STATE.NORMAL);

        if (isCanPlayMapAniDatas)
        {
            // The shuffle reads uiItemIcons at every key from 0 to TREASURE_MAP_MAX_GRIDS-1, so
            // the grid is rebuilt when fewer icons exist.
            if (uiItemIcons.Count < JunHunManager.TREASURE_MAP_MAX_GRIDS)
            {
                CreateTreasureMap();
            }
            BeginTreasureMapAnims();
            CreateCanbeFoundJunHunDatas();
        }

        DefaultSetting();
        UpdateTreasureMap();
        UpdateCanbeFoundJunHunDatas();
    }

    /// <summary>
    /// Sets the NewText child label of a cell. When a dig costs ingots, locked cells show text
    /// 23700008, or text 23700007 with the cost at VIP level above 0; unlocked cells get empty
    /// text. The label is activated in each of these cases. When digs are free the text is cleared
    /// without changing activation.
    /// </summary>
    void UpdateMapItemVipData(GameObject tMapItem, ItemSlotData data)
    {
        if (null == tMapItem)
        {
            return;
        }

        if (Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot > 0)
        {
            string _str = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700008);
            if (Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData.Level > 0)
            {
                _str = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700007), Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot);
            }
            if (data.IsUnLock())
            {
                _str = string.Empty;
            }

            Transform tf = tMapItem.transform.FindChild("NewText");
            if (null != tf)
            {
                SpriteText spText = tf.GetComponent<SpriteText>();
                if (null != spText)
                {
                    spText.Text = _str;
                    spText.gameObject.SetActiveRecursively(true);
                }
            }
        }
        else
        {
            Transform tf = tMapItem.transform.FindChild("NewText");
            if (null != tf)
            {
                SpriteText spText = tf.GetComponent<SpriteText>();
                if (null != spText)
                {
                    spText.Text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Redraws each map cell that already has an icon for its LocationID; UpdateItemIcon skips
    /// entries without one.
    /// </summary>
    public void UpdateTreasureMap()
    {
        for (int i = 0; i < Singleton<Globals>.Instance.MJunHunManager.CurrentTreasureMapItemDatas.Count; ++i)
        {
            ItemSlotData data = Singleton<Globals>.Instance.MJunHunManager.CurrentTreasureMapItemDatas[i];
            UpdateItemIcon(data);
        }
    }

    /// <summary>
    /// Shades list entries that already appear on the map. Each map LogicID dims at most one
    /// matching list icon, and both are removed after a match, so duplicates pair one to one: two
    /// map items with LogicID 5 and three list entries with 5 dim two of them.
    /// </summary>
    public void UpdateCanbeFoundJunHunDatas()
    {
        List<int> junHunDatas = new List<int>();

        List<ItemSlotData> maplist = Singleton<Globals>.Instance.MJunHunManager.CurrentTreasureMapItemDatas;
        for (int i = 0; i < maplist.Count; ++i)
        {
            // Only cells holding an item contribute a LogicID.
            if(null != maplist[i].MItemData)
            {
                junHunDatas.Add(maplist[i].MItemData.BasicData.LogicID);
            }
        }

        List<PackageItemIcon> can_be_removeitems = new List<PackageItemIcon>();
        for (int i = 0; i < Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Count; ++i)
        {
            ItemSlotData data = Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas[i];
            PackageItemIcon icon = null;
            uiItemIcons.TryGetValue(data.LocationID, out icon);

            // Every list icon is first reset to full colour so shading from an earlier call does
            // not linger.
            if (null != icon && null != icon.Icon)
            {
                icon.Icon.SetColor(new Color(1, 1, 1, 1));
                can_be_removeitems.Add(icon);
            }
        }
        for (int i = 0; i < junHunDatas.Count; ++i)
        {
            for (int j = 0; j < can_be_removeitems.Count; ++j)
            {
                if (junHunDatas[i] == can_be_removeitems[j].itemData.MItemData.BasicData.LogicID)
                {
                    can_be_removeitems[j].Icon.SetColor(new Color(0.5f, 0.5f, 0.5f, 0.5f));
                    can_be_removeitems.RemoveAt(j);
                    // Stepping i back revisits the same index, which after the removal holds the
                    // next LogicID.
                    junHunDatas.RemoveAt(i);
                    i--;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Writes one prompt per label in list order, with the role name and a rarity-coloured item
    /// name. Entries past the last label are counted but not shown, and labels beyond the entry
    /// count keep their earlier text.
    /// </summary>
    public void UpdateSystemPrompts()
    {
        string prompt = string.Empty;
        List<JunHunManager.SysPromptInfo> praseList = Singleton<Globals>.Instance.MJunHunManager.SysPromptInfos;
        int count = 0;
        foreach(JunHunManager.SysPromptInfo info in praseList)
        {
            string _s = Singleton<Globals>.Instance.MDataTableManager.GetWordText(info.junHunName);
            // A looked-up name shorter than two characters is replaced by a fixed fallback.
            if (_s.Length < 2)
            {
                _s = "ABC";
            }

            if (count < this.systemPromptTextList.Length)
            {
                this.systemPromptTextList[count].Text = string.Empty;
                this.systemPromptTextList[count].Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700009), GUIFontColor.NewColor5H + info.roleName + GUIFontColor.NewColorEnd, PackageUnit.GetItemDataNameColor(info.rarityLevel) + _s + GUIFontColor.NewColorEnd);
            }
            count++;
        }
    }

    /// <summary>
    /// Plays a fly-out effect for a cell. A copy of its icon sprite, shifted by -100 on z, moves to
    /// junHunGUIBtn while shrinking to 0.3 scale over 0.5 s, and is destroyed when the move
    /// completes. Nothing happens for empty data or a LocationID with no icon.
    /// </summary>
    public void UpateItemEffect(ItemSlotData data)
    {
        if (null == data.MItemData)
        {
            return;
        }

        PackageItemIcon uiItemIcon = null;
        if (uiItemIcons.TryGetValue(data.LocationID, out uiItemIcon))
        {
            Debug.Log("uiItemIcon.gameObject.name = " + uiItemIcon.gameObject.name);
            PackedSprite tPackedSprite = GameObject.Instantiate(uiItemIcon.Icon) as PackedSprite;
            tPackedSprite.PlayAnim(uiItemIcon.itemData.MItemData.BasicData.Icon);
            tPackedSprite.transform.position = uiItemIcon.transform.position + new Vector3(0, 0, -100);
            iTween.MoveTo(tPackedSprite.gameObject, iTween.Hash(
                   "position", junHunGUIBtn.transform.position,
                   "time", 0.5f,
                   "delay", 0,
                   "easetype", iTween.EaseType.linear
                ),
                null,
                () =>
                {
                    GameObject.Destroy(tPackedSprite.gameObject);
                }
            );

            iTween.ScaleTo(tPackedSprite.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.5f);
        }
    }
#region init UI
    /// <summary>
    /// Builds an icon for each map entry whose LocationID is in range and derives row and column
    /// from it: with a column count of 5, location 7 goes to row 1, column 2. Negative IDs are
    /// skipped, and the loop stops at the first ID at or beyond TREASURE_MAP_MAX_GRIDS, so entries
    /// after it are not visited.
    /// </summary>
    private void CreateTreasureMap()
    {
        List<ItemSlotData> datas = Singleton<Globals>.Instance.MJunHunManager.CurrentTreasureMapItemDatas;
        int reverseGerRowCount = 0;
        int reverseGridRow = 0;
        int reverseGerCol = 0;
        int reverseGridCol = 0;
        for (int i = 0; i < datas.Count; ++i )
        {
            ItemSlotData data = datas[i];
            // For IDs inside the grid this quotient is 0, so the offset subtracted below is 0.
            reverseGerRowCount = data.LocationID / JunHunManager.TREASURE_MAP_MAX_GRIDS;
            reverseGridRow = reverseGerRowCount * JunHunManager.TREASURE_MAP_MAX_GRIDS;
            reverseGerCol = (data.LocationID - reverseGridRow) / JunHunManager.TREASURE_MAP_COLUME_COUNT;
            reverseGridCol = (data.LocationID - reverseGridRow) % JunHunManager.TREASURE_MAP_COLUME_COUNT;

            if (data.LocationID >= 0 && data.LocationID < JunHunManager.TREASURE_MAP_MAX_GRIDS)
            {
                GameObject tMapItem = CreateItemIcon(treasureAreaBG.gameObject, reverseGerCol, reverseGridCol, data);
                UpdateMapItemVipData(tMapItem, data);
            }
            else if (data.LocationID >= JunHunManager.TREASURE_MAP_MAX_GRIDS)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the scroll list from scratch. Each entry is wrapped in a container cloned from a
    /// fresh template object and gets a LocationID counting up from TREASURE_MAP_MAX_GRIDS, so its
    /// icon sits at the container origin and takes a dictionary key past the grid. Scrolling and
    /// the arrow index restart at the first entry.
    /// </summary>
    private void CreateCanbeFoundJunHunDatas()
    {
        GameObject containerPrefab = new GameObject("containerPrefab");
        containerPrefab.AddComponent<UIListItemContainer>();
        GameObject containerObj = null;
        UIListItemContainer container = null;

        int locationid = JunHunManager.TREASURE_MAP_MAX_GRIDS;
        int reverseGridRow = 0;
        int reverseGridCol = 0;

        this.canbeFoundJunHunScrollList.ClearList(true);

        for (int i = 0; i < Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Count; ++i)
        {
            ItemSlotData data = Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas[i];

            containerObj = GameObject.Instantiate(containerPrefab) as GameObject;
            containerObj.name = "Container";
            containerObj.transform.localPosition = Vector3.zero;
            container = containerObj.GetComponent<UIListItemContainer>();

            // This writes the new LocationID into the manager's entry, which the later shading and
            // click handling read.
            data.LocationID = locationid++;
            reverseGridCol++;

            GameObject tMapItem = CreateItemIcon(container.gameObject, reverseGridRow, reverseGridCol, data);
            container.MakeChild(tMapItem);
            
            UpdateMapItemVipData(tMapItem, data);

            this.canbeFoundJunHunScrollList.AddItem(container);
        }
        this.canbeFoundJunHunScrollList.snap = true;
        this.currentCanbeFoundIndex = 0;
        this.canbeFoundJunHunScrollList.ScrollToItem(0, 0);
    }

    /// <summary>
    /// Clones the icon template under parent, fills it with data, wires its check button to
    /// OnItemIconInput and records it in uiItemIcons, replacing any icon already stored under the
    /// same LocationID.
    /// </summary>
    private GameObject CreateItemIcon(GameObject parent, int row, int col, ItemSlotData data)
    {
        float x;
        float y;
        if (data.LocationID >= JunHunManager.TREASURE_MAP_MAX_GRIDS)
        {
            x = 0;
            y = 0;
        }
        else
        {
            Vector3 pos = Vector3.zero;
            // These offsets centre the grid on the parent. With a 200-wide page and a 40-wide
            // slot, hSize is 80, so column 0 lands at 0 - 80 + 7 + 1 = -72 and column 1 at 54 - 80
            // + 8 = -18.
            float hSize = 0.5f * (itemPageSize.x - itemSlotSize.x);
            float vSize = 0.5f * (itemPageSize.y - itemSlotSize.y);

            x = (itemSlotSize.x + iconSpaceSize.x) * col - hSize;
            x += iconSpaceSize.x * 0.5f;
            x += 1;//Border

            // Rows run downward: row 0 starts near vSize, and each further row subtracts the slot
            // height plus 14.
            y = -(itemSlotSize.y + iconSpaceSize.y) * row + vSize;
            y -= iconSpaceSize.y * 0.5f;
            y -= 10.0f;//Border
        }

        GameObject itemObj = GameObject.Instantiate(itemIconTemplate) as GameObject;
        itemObj.name = "Icon" + data.LocationID.ToString();
        itemObj.transform.parent = parent.transform;
        itemObj.transform.localPosition = new Vector3(x, y, -1);
        itemObj.transform.localScale = Vector3.one;

        PackageItemIcon iconScript = itemObj.GetComponent<PackageItemIcon>();

        iconScript.SetItemIcon(data, true);

        UICheckButton tUICheckButton = itemObj.GetComponent<UICheckButton>();
        tUICheckButton.Data = data;
        tUICheckButton.SetValueChangedDelegate(OnItemIconInput);


        if (uiItemIcons.ContainsKey(data.LocationID))
        {
            uiItemIcons[data.LocationID] = iconScript;
        }
        else
        {
            uiItemIcons.Add(data.LocationID, iconScript);
        }

        return itemObj;
    }
#endregion

    #region anims
    /// <summary>
    /// Clears isRiffleEnd before starting the coroutine, so input is refused from the first frame
    /// of the shuffle.
    /// </summary>
    private void BeginTreasureMapAnims()
    {
        isRiffleEnd = false;
        StartCoroutine(DoTreasureMapAnims());
    }

    /// <summary>
    /// Shows the baffle and moves every grid icon to the background's position over one second. It
    /// then moves each icon back to its saved position over another second, disarms the animation,
    /// re-enables input and hides the baffle. Every key from 0 to TREASURE_MAP_MAX_GRIDS-1 must
    /// exist in uiItemIcons, or the indexer throws.
    /// </summary>
    IEnumerator DoTreasureMapAnims()
    {
        treasureAreaBaffle.gameObject.SetActiveRecursively(true);
        Vector3 destPos = treasureAreaBG.transform.position;
        float animTime = 1.0f;
        for (int i = 0; i < JunHunManager.TREASURE_MAP_MAX_GRIDS; ++i)
        {
            uiItemIconDefaultPoss[i] = uiItemIcons[i].transform.position;
            iTween.MoveTo(uiItemIcons[i].gameObject, destPos, animTime);
        }
        yield return new WaitForSeconds(animTime);
        for (int i = 0; i < JunHunManager.TREASURE_MAP_MAX_GRIDS; ++i)
        {
            iTween.MoveTo(uiItemIcons[i].gameObject, uiItemIconDefaultPoss[i], animTime);
        }
        yield return new WaitForSeconds(animTime);
        isCanPlayMapAniDatas = false;
        isRiffleEnd = true;
        treasureAreaBaffle.gameObject.SetActiveRecursively(false);
        this.StopCoroutine("DoTreasureMapAnims");
    }
    #endregion

    #region Item Operation

    /// <summary>
    /// Refreshes the icon stored under data.LocationID with new data and cost text; returns null
    /// and changes nothing when no icon exists for that ID.
    /// </summary>
    private PackageItemIcon UpdateItemIcon(ItemSlotData data)
    {
        PackageItemIcon uiItemIcon = null;
        if (uiItemIcons.TryGetValue(data.LocationID, out uiItemIcon))
        {
            uiItemIcon.SetItemIcon(data, true);
            UICheckButton tUICheckButton = uiItemIcon.GetComponent<UICheckButton>();
            tUICheckButton.Data = data;

            UpdateMapItemVipData(uiItemIcon.gameObject, data);
        }

        return uiItemIcon;
    }


    /// <summary>
    /// Handles a cell click. Clicks are ignored during the shuffle, for missing data, when IsUnLock
    /// is true or when the item is already grubbed. Otherwise the check moves to the clicked cell.
    /// If digs cost nothing, a dig request with that cost is sent at once. A paid dig on an empty
    /// cell opens a confirmation dialog at VIP level above 0 and does nothing at level 0. A paid
    /// click on a cell holding an item only changes the selection.
    /// </summary>
    private void OnItemIconInput(IUIObject obj)
    {
        if (false == isRiffleEnd)
        {
            return;
        }

        UICheckButton selectedItemBtn = (UICheckButton)obj;
        ItemSlotData data = (ItemSlotData)selectedItemBtn.Data;
        if (null == data)
        {
            return;
        }

        if (true == data.IsUnLock())
        {
            return;
        }

        if (null != data.MItemData && data.MItemData.JunHunData.isGrub)
        {
            return;
        }

        // Only one cell stays checked, because the previous one is unchecked first.
        if (null != selectItemSlotBtn)
        {
            selectItemSlotBtn.Checked = false;
        }

        selectItemSlotBtn = selectedItemBtn;
        if (null != selectItemSlotBtn)
        {
            selectItemSlotBtn.Checked = true;
        }
        selectItemSlotData = data;

        Debug.Log("---------------------LocationID = " + selectItemSlotData.LocationID.ToString());

        if (Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot <= 0)
        {
            NetSender.Instance.RequestJunHunGrub(false, selectItemSlotData.LocationID, Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot);
        }
        else if(null == data.MItemData)
        {
            if (Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData.Level == 0)
            {
                return;
            }

            if (Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData.Level > 0)
            {
                Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
                {
                    gui.SetDialogType(EDialogType.JUNHUN_GOLD_DIG, selectItemSlotData.LocationID, Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot);
                }, EDialogStyle.DialogOkCancel);
            }
        }
    }
    #endregion

    private void SetBtnControlState(UIButton btn, UIButton.CONTROL_STATE state)
    {
        btn.SetControlState(state);
    }
}
