/*
 * Shows a panel of six slot buttons under root. Awake attaches a UIItemIcon to each button in
 * order 0 to 5 and collects them in junHunDataIcons. UpdateData hides the panel when
 * currentGeneralData is null; otherwise it shows the panel and fills the slots from that data's
 * JunHunDatas values. currentGeneralData must be assigned before UpdateData is called for any slot
 * to fill.
 */
using UnityEngine;

public class GeneralJunHun : MonoBehaviour
{
    public Transform root;
    public SpriteText nameText;
	public SpriteText junHunValuesText;
    public UIButton avatarBtn;
    public UIButton junHunBtn0;
    public UIButton junHunBtn1;
    public UIButton junHunBtn2;
    public UIButton junHunBtn3;
    public UIButton junHunBtn4;
    public UIButton junHunBtn5;

    public GeneralData currentGeneralData;

    public System.Collections.Generic.List<UIItemIcon> junHunDataIcons = new System.Collections.Generic.List<UIItemIcon>();

    /// <summary>
    /// Leaves junHunDataIcons with six entries in button order before any UpdateData call uses
    /// them.
    /// </summary>
    private void Awake()
    {
        UIItemIcon tUIItemIcon = junHunBtn0.gameObject.AddComponent<UIItemIcon>();
        junHunDataIcons.Add(tUIItemIcon);

        tUIItemIcon = junHunBtn1.gameObject.AddComponent<UIItemIcon>();
        junHunDataIcons.Add(tUIItemIcon);

        tUIItemIcon = junHunBtn2.gameObject.AddComponent<UIItemIcon>();
        junHunDataIcons.Add(tUIItemIcon);

        tUIItemIcon = junHunBtn3.gameObject.AddComponent<UIItemIcon>();
        junHunDataIcons.Add(tUIItemIcon);

        tUIItemIcon = junHunBtn4.gameObject.AddComponent<UIItemIcon>();
        junHunDataIcons.Add(tUIItemIcon);

        tUIItemIcon = junHunBtn5.gameObject.AddComponent<UIItemIcon>();
        junHunDataIcons.Add(tUIItemIcon);

        DefaultSetting();
    }

    void Start()
    {
    }

    private void DefaultSetting()
    {
        this.nameText.Text = "AAAAAAAAAAAAAAAA";
        this.junHunValuesText.Text = "9999";
    }

    public void UpdateData()
    {
        if (null == this.currentGeneralData)
        {
            SetVisible(false);
            return;
        }
        SetVisible(true);

        this.nameText.Text = "AAAAAAAAAAAAAAAA";
        this.junHunValuesText.Text = "9999";

        int i = 0;
        // The slots are filled in the dictionary's enumeration order. Slots beyond the item count
        // are hidden.
        foreach (ItemSlotData data in currentGeneralData.JunHunDatas.Values)
        {
            // More than six entries would run past junHunDataIcons and throw.
            UpdateItemIcon(junHunDataIcons[i++], data);
        }
        for (; i < junHunDataIcons.Count; i++)
        {
            junHunDataIcons[i].gameObject.SetActiveRecursively(false);
        }
    }

    public void UpdateItemIcon(UIItemIcon icon, ItemSlotData data)
    {
        icon.SetItemData(data);
    }

    public void SetVisible(bool visible)
    {
        // SetActiveRecursively changes root and all of its children together.
        this.root.gameObject.SetActiveRecursively(visible);
    }
}
