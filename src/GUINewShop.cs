/*
 * Shows a shop list next to the player's own items, with radio tabs that switch the own list
 * between the ship, equipment and pill bags, and sends buy requests for the selected shop item.
 * Each tab stores its slot type in Data, so the tab-change handler and UpdateData can reload the
 * own list from it.
 */
using UnityEngine;

/// <summary>
/// ROGUE主界面 商店
/// </summary>
public class GUINewShop : GUIWindowForm
{
    public PackageUnit      m_ownPackageUnit; // 自己物品列表PackageUnit
    public PackageUnit      m_shopPackageUnit; // 商店PackageUnit
    public UIRadioBtn[]     m_ownPackageRadioBtn; // 展示自己的物品的标签页
    private UIRadioBtn      m_currentPackageRadioBtn; // 当前选中的标签页
    public UIButton         m_buyButton;

    public SpriteText       m_ownMoneyText; // 自己拥有金币的数量

    private static readonly ItemSlotType[] PackageItemSlotType = new ItemSlotType[]{ ItemSlotType.SHIP_BAG
        ,ItemSlotType.EQU_CARD_BAG, ItemSlotType.PILL_CARD_BAG
    };

    public GUINewShop()
    {
        
    }

	public override void InitializeGUI()
	{
        if (_mIsLoaded == true)
            return;

        _mIsLoaded = true;
		GUILevel = 10;

        // Tab i takes PackageItemSlotType[i], so there can be at most three tabs.
        for (int i = 0; i < m_ownPackageRadioBtn.Length; ++i)
        {
            UIRadioBtn btn = m_ownPackageRadioBtn[i];
            btn.Data = PackageItemSlotType[i];
            btn.SetValueChangedDelegate(OwnPackageUnitRadioBtn);
        }

        m_ownPackageRadioBtn[0].Value = true;

        m_buyButton.SetInputDelegate(OnBuyBtnTapped);
		
        RefreshOwnMoneyText(Singleton<Globals>.Instance.MGameDataManager.MActorData);
	}

    /// <summary>
    /// Closing hides the window instead of running the base close.
    /// </summary>
    protected override void OnClose(IUIObject obj)
    {
        base.SetVisible(false);
    }

    public void UpdateData()
    {
        SetVisible(true);
        m_shopPackageUnit.UpdatePackageItem(ItemSlotType.SHOP);
        // Defaults to the first tab when no tab change has been seen yet.
        if (m_currentPackageRadioBtn == null)
        {
            m_currentPackageRadioBtn = m_ownPackageRadioBtn[0];
        }

        m_ownPackageUnit.UpdatePackageItem((ItemSlotType)(m_currentPackageRadioBtn.Data));
    }

    void OwnPackageUnitRadioBtn(IUIObject _btn)
    {
        m_currentPackageRadioBtn = (UIRadioBtn)_btn;
        m_ownPackageUnit.UpdatePackageItem((ItemSlotType)_btn.Data);
    }

    void OnBuyBtnTapped(ref POINTER_INFO _ptr)
    {
        // Acts on PRESS rather than TAP, so the request goes out as soon as the pointer goes down.
        // It sends the current sea area ID, the item's LogicID and the item's basic Count as the
        // quantity.
        if (_ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            PackageUnit.IconData data = m_shopPackageUnit.GetSelectedIcon();
            if (data !=null && data.itemData != null && data.itemData.MItemData != null)
            {
                int seaAreaID = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
                NetSender.Instance.RequestBuyItem(seaAreaID, data.itemData.MItemData.BasicData.LogicID, data.itemData.MItemData.BasicData.Count);
                Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
            }
        }
    }

    public void RefreshOwnMoneyText(PlayerData _playerData)
    {
        if (_playerData != null)
        {
            m_ownMoneyText.Text = _playerData.GetMoneyFormattedText();
        }
    }
}
