/*
 * Drives the card breakthrough window. Slot 0 holds the main item, set from outside through
 * SetMainMaterial; the player picks a second item from the package list; and slot 2 previews the
 * main item one rarity step higher. Tapping an inventory icon only toggles the add button. Tapping
 * that button fills slots 1 and 2 and refreshes the success-rate text, which also updates when the
 * addition toggle changes. The breakthrough button sends both items' location IDs and the two
 * toggle states to the server, shows the radar scan window and closes.
 */
using UnityEngine;

/// <summary>
/// 卡片突破界面逻辑
/// </summary>
public class GUINewCardC : GUIWindowForm
{   
    public PackageUnit              OwnPackageUnit; // 背包单元
    public UICheckButton[]          MaterialItemIcon; // 材料图标
    public SpriteText[]             MaterialItemName; // 材料名
    public SpriteText[]             MaterialItemQuanlity; // 材料品质名

    public UIStateToggleBtn         ComposeAddition; // 突破属性追加
    public UIStateToggleBtn         ComposeReverse; // 突破属性反转
    public UIButton                 ComposeBtn; // 突破按钮
    public UIButton                 CancelBtn; // 取消按钮
    public UIButton                 AddOrUpdateBtn; // 添加或卸下按钮

    public SpriteText               ComposeRateText; // 突破可能性文字

    private MaterialIcon[]          mMainMaterialIcon; // 准备进行突破的武器数组
    private string                  mQuanlityNameLabel; // 品质名称前缀

    public GUINewCardC()
    {
       
    }

    /// <summary>
    /// Upper bounds of the rate bands, in percent. Band i spans (RateArr[i-1], RateArr[i]] and maps
    /// to RateColor[i-1] and word ID 21600087 + i - 1.
    /// </summary>
    static readonly float[] RateArr = new float[] { 0.0f, 20.0f, 40.0f, 60.0f, 80.0f, 100.0f };
    static readonly string[] RateColor = new string[] { GUIFontColor.NewColor8H, GUIFontColor.NewColor2H, GUIFontColor.NewColor1H,
        GUIFontColor.NewColor7H, GUIFontColor.NewColor4H
    };

    public override void InitializeGUI()
    {
        if (_mIsLoaded == true)
            return;

        _mIsLoaded = true;
        GUILevel = 19;
        // One MaterialIcon per icon. The name and quality arrays are read at the same indexes, and
        // indexes 0 to 2 are used elsewhere, so at least three entries are needed.
        mMainMaterialIcon = new MaterialIcon[MaterialItemIcon.Length];

        for (int i = 0; i < MaterialItemIcon.Length; ++i)
        {
            mMainMaterialIcon[i] = new MaterialIcon();
            mMainMaterialIcon[i].Icon = MaterialItemIcon[i];
            mMainMaterialIcon[i].NameText = MaterialItemName[i];
            mMainMaterialIcon[i].QuanlityText = MaterialItemQuanlity[i];
        }

        // Captured before any SetMaterials call overwrites slot 0's quality text. It keeps the
        // prefab's label, which is then reused as the prefix for every slot.
        mQuanlityNameLabel = mMainMaterialIcon[0].QuanlityText.Text;
        OwnPackageUnit.SetItemIconTapDelegate(ItemIconTapDelegateEvent);

        CancelBtn.SetInputDelegate(OpButtonEvent);
        ComposeBtn.SetInputDelegate(OpButtonEvent);
        AddOrUpdateBtn.SetInputDelegate(OpButtonEvent);
        ComposeAddition.SetValueChangedDelegate((obj)=>
        {
            SetSuccRatePromptText();
        });

        // Slot 1 is empty at this point, so this call hides the rate text.
        SetSuccRatePromptText();
    }

    void ItemIconTapDelegateEvent(PackageUnit.IconData iData)
    {
        if (iData.itemData == null || iData.itemData == null || iData.itemData.MItemData == null)
        {
            AddOrUpdateBtn.Hide(true);
            return;
        }

        // The add button is shown only for items that are not already in slot 0 or slot 1.
        if (!(iData.itemData == mMainMaterialIcon[0].ItemData || iData.itemData == mMainMaterialIcon[1].ItemData))
            AddOrUpdateBtn.Hide(false);
        else
            AddOrUpdateBtn.Hide(true);
    }

	void OpButtonEvent(ref POINTER_INFO ptr)
	{
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        if (ptr.targetObj == AddOrUpdateBtn)
        {
            PackageUnit.IconData selectedIcon = OwnPackageUnit.GetSelectedIcon();
            // Ignores empty selections and the main item itself. mMainMaterialIcon[0].ItemData
            // must already have been set by SetMainMaterial, because it is dereferenced below.
            if (selectedIcon == null || selectedIcon.itemData == null || selectedIcon.itemData.MItemData == null
                || selectedIcon.itemData == mMainMaterialIcon[0].ItemData)
            {
                return;
            }
            
            ItemData beInnerItem = mMainMaterialIcon[0].ItemData.MItemData;
            ItemData newInnerItem = selectedIcon.itemData.MItemData;

            SetMaterials(mMainMaterialIcon[1], selectedIcon.itemData);
            // Slot 2 reuses the main item with increaseRarityLev, so it shows the quality one
            // level above the item's current rarity.
            SetMaterials(mMainMaterialIcon[2], mMainMaterialIcon[0].ItemData, true);

            SetSuccRatePromptText();
        }
        else if (ptr.targetObj == ComposeBtn)
        {
            // Without a second material, no request is sent and a timed tip is shown instead.
            if (mMainMaterialIcon[1].ItemData == null)
            {
                Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(21600099, 3.0f);
                return;
            }

            NetSender.Instance.RequestCardReinforce(mMainMaterialIcon[0].ItemData.LocationID, 
                mMainMaterialIcon[1].ItemData.LocationID,
                ComposeAddition.Checked, ComposeReverse.Checked);
    
	        GUIRadarScan.Show(); 

            Close();
        }
        else if (ptr.targetObj == CancelBtn)
            Close();
	}

    void SetSuccRatePromptText()
    {
        if (mMainMaterialIcon[1].ItemData == null)
        {
            ComposeRateText.Hide(true);
            return;
        }

        ComposeRateText.Hide(false);
        
        CardCompoundConfig conf = Singleton<Globals>.Instance.MDataTableManager.GetConfig<CardCompoundConfig>();
        // The rate comes from the config as text keyed by both rarities, e.g. "45%". Empty text
        // means there is no entry.
        string rate = conf.GetPercent(mMainMaterialIcon[0].ItemData.MItemData.BasicData.RarityLevel, 
            mMainMaterialIcon[1].ItemData.MItemData.BasicData.RarityLevel);

        if (rate.Length == 0)
        {
            ComposeRateText.Text = "Unknown";
            return;
        }

        // Worked example: "45%" becomes 45, or 65 with the addition toggle on. The loop below then
        // skips the bands ending at 20, 40 and 60 and stops at i = 4, giving word ID 21600090 and
        // RateColor[3].
        float realRate = float.Parse(rate.Replace("%", string.Empty));
        if (ComposeAddition.Checked)
            realRate += 20.0f;

        int nameID = 21600087;
        string color = RateColor[0];
        // Exactly 0 keeps the first word ID and color. Above 100 uses 21600091 and the last color,
        // the same result that exactly 100 reaches through the loop. A negative rate matches no
        // band and also keeps the defaults.
        if (realRate != 0.0f)
        {
            if (realRate > 100.0f)
            {
                nameID = 21600091;
                color = RateColor[RateColor.Length - 1];
            }
            else
            {
                for (int i = 1; i < RateArr.Length; ++i)
                {
                    if (realRate > RateArr[i - 1])
                    {
                        // FloatEquals lets a value equal to a band's upper bound fall into that
                        // band rather than the next one.
                        if (realRate < RateArr[i] || HelpUtil.FloatEquals(realRate, RateArr[i]))
                        {
                            nameID += (i - 1);
                            color = RateColor[i - 1];

                            break;
                        }
                    }
                }
            }

        }

        ComposeRateText.Text = color + Singleton<Globals>.Instance.MDataTableManager.GetWordText(nameID);
    }

    public void SetMainMaterial(ItemSlotData itemData)
    {
        SetMaterials(mMainMaterialIcon[0], itemData);
    }

    private void SetMaterials(MaterialIcon icon, ItemSlotData itemData, bool increaseRarityLev = false)
    {
        icon.ItemData = itemData;

        // Both itemData and its MItemData must be non-null here.
        icon.NameText.Text = itemData.MItemData.BasicData.Name;

        int index = itemData.MItemData.BasicData.RarityLevel;

        if (increaseRarityLev)
            ++index;

        // The rarity index picks both the color tag and the quality name that are appended after
        // the saved prefix.
        icon.QuanlityText.Text = mQuanlityNameLabel + PackageUnit.GetItemDataNameColor(index) + PackageUnit.GetItemDataQuanlityName(index);
        HelpUtil.SetItemIcon(icon.Icon.transform, itemData);
    }

    /// <summary>
    /// Groups one slot's widgets with the item currently shown in it. ItemData stays null until the
    /// slot is filled.
    /// </summary>
    private class MaterialIcon
    {
        public UICheckButton Icon;
        public SpriteText NameText;
        public SpriteText QuanlityText;
        public ItemSlotData ItemData;
    }
}
