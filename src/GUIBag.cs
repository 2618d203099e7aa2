/*
 * Declares a bag window's surface: spacing and preload constants, slot, item and container objects
 * set in the inspector, and methods for updating, showing, hiding and switching the bag. All of
 * these methods have empty bodies, so calling them changes no state.
 */
using UnityEngine;

public class GUIBag : GUIWindowForm
{
    [HideInInspector]
    public const float HORIZONTAL_SPACE = 40;
    [HideInInspector]
    public const float VERTICAL_SPACE = 40;
    [HideInInspector]
    public const bool USE_PRELOAD = true;

    public GameObject ItemSlotTemplate;
    public GameObject ItemTemplate;
    public GameObject ItemContainerObject;

    /// <summary>
    /// Always reads BLACK_MARKET; assignments are accepted and discarded.
    /// </summary>
    public ItemSlotType CurrentSlotType
    {
        get { return ItemSlotType.BLACK_MARKET; }
        set { }
    }

    public GUIBag()
    {
    }

    protected void Awake()
    {
    }

    protected void OnDestroy()
    {
    }

    public void Clear()
    {
    }

    public override void InitializeGUI()
    {
    }

    public void UpdateData()
    {
    }

    public void UpdateIcon(ItemSlotData data)
    {
    }

    public void SetBagVisible(bool visible)
    {
    }

    public void SetTempBagVisible(bool visible)
    {
    }

    void DeleteIcon(int locationID)
    {
    }

    public void SwitchTo(ItemSlotType type)
    {
    }
}
