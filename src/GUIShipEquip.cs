/*
 * Sets up the ship equipment window. InitializeGUI marks the window loaded, parents it under the
 * GUI camera and places it. It then builds a ShipPanelControl that receives the prefabs, textures
 * and containers assigned to this component before its creation steps run. Button presses arrive
 * through ButtonUpDelegate: the close button closes the window, and every button plays a click
 * sound. ShowServerErrorTips turns a server error code into a red auto-hiding tooltip with a
 * failure sound. If an arena window exists, it is hidden during initialisation.
 */
using UnityEngine;

public class GUIShipEquip : GUIWindowForm
{
    public GameObject singleShipPreb;
    public PackedSprite shipIcon;
    public PackedSprite shipIcon1;
    public GameObject LayerLeft;
    public GameObject LayerRight;
    public PackedSprite itemPreb;
    public PackedSprite skillPreb;
    public PackedSprite headPreb;
    public Texture2D texSexangle;
    public UIButton ItemContainer;
    public UIButton HeadContainer;
    public UIButton ContainerInvisible;
    public SpriteText textPreb;
    public PackedSprite TriangleLeftPreb;
    public PackedSprite TriangleRightPreb;
    public UIButton CellLocked;
    public UIScrollList ShipScrollList;
    public Transform ShipNames;
    private Transform _mShipEquipmentUI;
    private ISubscriber _mWarshipBeAttacked;
    private ISubscriber _mWarshiDeath;

    public ShipPanelControl singlePanelControl;

    private void Awake()
    {
        base.Awake();
    }

    //初始化
    private void Start()
    {
        base.Start();
    }

    public override void InitializeGUI()
    {
        _mIsLoaded = true;
        _mShipEquipmentUI = gameObject.transform;
        // The window is reparented before localPosition is set, so the position below is measured
        // in the GUI camera's space rather than in the previous parent's space.
        _mShipEquipmentUI.parent = Singleton <Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mShipEquipmentUI.localPosition = new Vector3(0, 0, 100);
        GUILevel = 10;

        //调整关闭按钮的层级
        Vector3 closeBtnPos = _mCloseBtn.transform.localPosition;
        // Only the z component changes; x and y are copied from the current local position, so the
        // button keeps its laid-out place.
        _mCloseBtn.transform.localPosition = new Vector3(closeBtnPos.x,closeBtnPos.y,-1);
        
        InitShipPanelControl();

        GUIArena guiArena = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIArena>();
        if (guiArena != null)
        {
            guiArena.SetVisible(false);
        }
    }

    public void InitShipPanelControl()
    {
        // Each call builds a new control, so calling this again replaces the reference held in
        // singlePanelControl.
        singlePanelControl = new ShipPanelControl(this);

        singlePanelControl.singleShipPreb = singleShipPreb;
        singlePanelControl.layerLeft = LayerLeft;
        singlePanelControl.layerRight = LayerRight;
        singlePanelControl.shipIcon = shipIcon;
        singlePanelControl.shipIcon1 = shipIcon1;
        singlePanelControl.itemPreb = itemPreb;
        singlePanelControl.skillPreb = skillPreb;
        singlePanelControl.headPreb = headPreb;
        singlePanelControl.texSexangle = texSexangle;
        singlePanelControl.ItemContainer = ItemContainer;
        singlePanelControl.HeadContainer = HeadContainer;
        singlePanelControl.ContainerInvisible = ContainerInvisible;
        singlePanelControl.textPreb = textPreb;
        singlePanelControl.TriangleLeftPreb = TriangleLeftPreb;
        singlePanelControl.TriangleRightPreb = TriangleRightPreb;
        singlePanelControl.CellLocked = CellLocked;
        singlePanelControl.ShipScrollList = ShipScrollList;
        // ShipNames is passed in directly instead of being copied onto the control as a field.
        singlePanelControl.CreateShipNamesControl(textPreb, ShipNames);
        singlePanelControl.CreateDragDrop();
        singlePanelControl.CreateShipPanel();
        singlePanelControl.InitDragDropData();
    }

    public void ShowServerErrorTips(int errorCode)
    {   
        // The text lookup, tooltip content and failure sound all run inside the callback given to
        // CreateWindow.
        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>(gui =>
        {
            gui.IsAutoHide = true;
            string Tips = Singleton<Globals>.Instance.MDataTableManager.GetErrorCodeText(errorCode);
            gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, GUIFontColor.PureRed + Tips);
            Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/NormalFail");
        });
    }

    public void ButtonUpDelegate(IUIObject obj)
    {
        // The cast throws InvalidCastException if a non-button object is passed.
        UIButton btn = (UIButton)obj;

        if (btn.name == "ButtonClose")
        {
            Close(true);
            // After closing, this clears the loading state recorded under this window's runtime
            // type.
            Singleton<Globals>.Instance.MGUIManager.RemoveGUIWindowLoadingState(GetType());
        }

        // The click sound plays for any button, including the close button after Close has run.
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    #region Properties

    public Transform MShipEquipmentUI
    {
        get
        {
            return _mShipEquipmentUI;
        }
    }

    #endregion
}
