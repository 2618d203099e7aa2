/*
 * Builds the two scroll lists of a ship outfitting panel and handles moving generals and equipment
 * between those lists and the current warship's cells. The left list shows general avatars and the
 * right list shows ship-bag equipment under group headings, both filtered by the current warship's
 * big type. A drag-drop or double-click on a row or a ship cell disables the affected list,
 * records the action kind, the moved button and the target cell in shared fields, and sends a
 * change request through NetSender. ResponseEquipmentChange or ResponseGeneralChange later reads
 * those same fields to move the UI objects, update the warship data and rebuild the list. The
 * fields hold one pending change at a time, and InitData must run before anything else because
 * every method relies on the lists it creates.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The kind of change awaiting a reply. LOAD puts a general or item from a list onto the ship, and
/// UPLOAD takes one off the ship back to a list. The response handlers have no branch for NONE, so
/// it changes nothing there.
/// </summary>
public enum ChangeActionType
{
    LOAD,
    UPLOAD,
    NONE,
}

/// <summary>
/// Plain class rather than a component. Its owner passes it layers and prefabs, and its public
/// handlers are attached as EZ GUI input, double-click and drag-drop delegates on the buttons it
/// instantiates.
/// </summary>
public class IconDragDrop
{
    /// <summary>
    /// Owning panel. Every lookup of the current warship goes through
    /// father._dictSingleShipPanel[father.currWarshipID], so currWarshipID must be a key there
    /// whenever any method runs.
    /// </summary>
    public ShipPanelControl father;
    
    public GameObject layerLeft;
    public GameObject layerRight;

    /// <summary>
    /// Prefabs cloned once per list row. ContainerInvisible is the clickable, draggable layer that
    /// is placed inside both the item frame and the avatar frame.
    /// </summary>
    public UIButton ItemContainerPreb;
    public UIButton HeadContainer;
    public PackedSprite itemPreb;
    public UIButton ContainerInvisible;
    public SpriteText textPreb;
    public PackedSprite headPreb;

    /// <summary>
    /// Created by CreateScrollList. The left list holds general avatars and the right list holds
    /// equipment rows.
    /// </summary>
    public UIScrollList scrollListLeft;
    public UIScrollList scrollListRight;
    /// <summary>
    /// The invisible button last pressed, dragged or double-clicked. The Response methods read its
    /// Data to learn which item or general was moved.
    /// </summary>
    public UIButton dragItemButton;
    public UIButton dragGeneralButton;

    /// <summary>
    /// The four equipment groups rebuilt by InitShipItemScrollListData: weapons that match the ship
    /// type, SHIP_BOARD, HULL and ASSISTANT. SetScrollItemDraggable walks these same lists to
    /// toggle dragging.
    /// </summary>
    private List<SingleItemData> listWeaponItem = new List<SingleItemData>();
    private List<SingleItemData> listXCZJItem = new List<SingleItemData>();
    private List<SingleItemData> listCTZJItem = new List<SingleItemData>();
    private List<SingleItemData> listFZBZItem = new List<SingleItemData>();


    /// <summary>
    /// One entry for each general that has a row in the left list. The blank first row has no
    /// entry. SetScrollHeadDraggable iterates this list.
    /// </summary>
    private List<SingleGeneralData> myListSingleGeneralData = new List<SingleGeneralData>();
    
    private Dictionary<int, ItemSlotData> dictAllShipItemsData;
    
    /// <summary>
    /// Name suffix for right-list containers, reset to 0 by AddItemRightData and shared by headings
    /// and item rows. For example, one weapon heading followed by two weapons yields Container0,
    /// Container1 and Container2.
    /// </summary>
    private int itemIndex;
    /// <summary>
    /// Name suffix for left-list rows. The blank first row resets it to 1, so the first avatar row
    /// is named Container1.
    /// </summary>
    private int headIndex = 1;
    
    /// <summary>
    /// Seconds accumulated from NO_CHANGE pointer events since the last PRESS. Once the total
    /// reaches 0.2 the button becomes draggable. _mIsTipToShow arms the item tooltip so it is
    /// created once per press.
    /// </summary>
    float _mTipsDelay;
    bool _mIsTipToShow = false;
    
    /// <summary>
    /// Ship cell that a pending LOAD targets. Drop and double-click handlers set it, and the
    /// Response methods read its Data.
    /// </summary>
    public UIButton dropTargetCell;
    
    /// <summary>
    /// Set together with each change request. It selects the branch in ResponseEquipmentChange and
    /// ResponseGeneralChange, and both the item side and the general side share this one field.
    /// </summary>
    public ChangeActionType changeActionType;
    public bool isDragMove = false;




    /// <summary>
    /// Stores references only. No scene objects exist until InitData runs.
    /// </summary>
    public IconDragDrop(ShipPanelControl father, GameObject layerLeft, GameObject layerRight, UIButton ItemContainerPreb, UIButton HeadContainer,
                        UIButton ContainerInvisible, PackedSprite itemPreb, SpriteText textPreb, PackedSprite headPreb)
    {
        this.father = father;
        
        this.layerLeft = layerLeft;
        this.layerRight = layerRight;
        
        this.ItemContainerPreb = ItemContainerPreb;
        this.HeadContainer = HeadContainer;
        this.ContainerInvisible = ContainerInvisible;
        this.itemPreb = itemPreb;
        this.textPreb = textPreb;
        this.headPreb = headPreb;
    }

    /// <summary>
    /// Order matters: both lists must exist before they are filled. Both fill steps read the
    /// current warship's type through father.
    /// </summary>
    public void InitData()
    {
        CreateScrollList();

        InitShipItemScrollListData();

        InitShipGeneralScrollListData();
    }


    //创建左右两个scrollist
    public void CreateScrollList()
    {

        //左边将领的scrollist
        GameObject obj = new GameObject("ScrollListLeft");
        // Each list is parented under its layer so it moves with the panel. Offsets, viewable area
        // and spacing are multiplied by the GUI manager's width and height ratios; for example, a
        // widthRatio of 1.5 gives a viewable width of 187.5.
        obj.transform.parent = layerLeft.transform;
        obj.transform.localPosition = new Vector3(-12.24f * Globals.Instance.MGUIManager.widthRatio, 0.0f, -0.01f);
        scrollListLeft = obj.AddComponent(typeof(UIScrollList)) as UIScrollList;
        scrollListLeft.orientation = UIScrollList.ORIENTATION.VERTICAL;
        scrollListLeft.viewableArea = new Vector2(125f * Globals.Instance.MGUIManager.widthRatio, 640f * Globals.Instance.MGUIManager.heightRatio);
        scrollListLeft.itemSpacing = 18.0f * Globals.Instance.MGUIManager.heightRatio;


        //右边物品的scrollist
        GameObject obj1 = new GameObject("ScrollListRight");
        // The right list sits 25 scaled units lower in its layer than the left list does. It also
        // uses 5 units of row spacing instead of 18.
        obj1.transform.parent = layerRight.transform;
        obj1.transform.localPosition = new Vector3(0.0f, -25f * Globals.Instance.MGUIManager.heightRatio, -0.01f);
        scrollListRight = obj1.AddComponent(typeof(UIScrollList)) as UIScrollList;
        scrollListRight.orientation = UIScrollList.ORIENTATION.VERTICAL;
        scrollListRight.viewableArea = new Vector2(125f * Globals.Instance.MGUIManager.widthRatio, 640f * Globals.Instance.MGUIManager.heightRatio);
        scrollListRight.itemSpacing = 5.0f * Globals.Instance.MGUIManager.heightRatio;


    }

    //初始化将领scrollist的数据
    public void InitShipGeneralScrollListData()
    {
        // Generals and warships are fetched fresh on each call, and myListSingleGeneralData is
        // cleared so it matches the rows rebuilt below. ResponseGeneralChange calls this again
        // after every successful change.
        Dictionary<int, GeneralData> allGengers = Globals.Instance.MGameDataManager.MActorData.GetGeneralDataList();
        Dictionary<int, WarshipData> allWarship = Globals.Instance.MGameDataManager.MActorData.GetWarshipDataList();
        myListSingleGeneralData.Clear();

        //--------------ADD LEFT------------
        scrollListLeft.ClearList(true);
        // Adds an empty spacer row at the top. No SingleGeneralData is created for it, and
        // headIndex is reset to 1.
        AddScrollItemPrebLeft(null, true);

        foreach (GeneralData data in allGengers.Values)
        {
            SingleGeneralData sgd = new SingleGeneralData();
            sgd.currLocationType = SingleGeneralData.CurrLocationType.InScrollList;

            //--------------可以乘坐的将领类型和战船大类
            int currWarshipTypeId = (int)father._dictSingleShipPanel[father.currWarshipID].warshipData.BasicData.TypeID;
            EWarshipBigType warshipBigType = father._dictSingleShipPanel[father.currWarshipID].warshipData.BasicData.Type;

            EGeneralProfession generalProfession = data.BasicData.Profession;
            if (generalProfession == EGeneralProfession.CARRIER_GENERAL && warshipBigType != EWarshipBigType.RocketLauncher
                || generalProfession == EGeneralProfession.SUBMARINE_GENERAL && warshipBigType != EWarshipBigType.AntiTank
                || generalProfession == EGeneralProfession.SURFACE_SHIP_GENERAL && warshipBigType != EWarshipBigType.Tank)
            {
                continue;
            }

            // A general whose ID is the WarshipGeneralID of any warship, the current one included,
            // is marked gray. Gray rows are dimmed, ignored by ButtonAvatarInputDelegate and
            // skipped by SetScrollHeadDraggable.
            foreach (WarshipData w_id in allWarship.Values)
            {
                int tempId = w_id.WarshipGeneralID;
                if (tempId == data.GeneralID)
                {
                    sgd.isGray = true;
                    break;
                }
            }
            sgd.generalData = data;
            myListSingleGeneralData.Add(sgd);
            AddScrollItemPrebLeft(sgd, false);
        }
    }

    //初始化装备scrollist的数据
    public void InitShipItemScrollListData()
    {
        // Cleared before regrouping so repeated calls after each successful equipment change do
        // not duplicate rows.
        listWeaponItem.Clear();
        listXCZJItem.Clear();
        listCTZJItem.Clear();
        listFZBZItem.Clear();


        // Only ship-bag slots are read, and slots whose MItemData is null are skipped. The ship
        // type decides which weapon subtype is accepted.
        List<ItemSlotData> allShipBagItem = Singleton<ItemDataManager>.Instance.GetItemDataList(ItemSlotType.SHIP_BAG);
        EWarshipBigType warshipBigType = father._dictSingleShipPanel[father.currWarshipID].warshipData.BasicData.Type;

        //分组
        foreach (ItemSlotData data in allShipBagItem)
        {
            ItemData itemData = data.MItemData;
            if (itemData != null)
            {
                if (itemData.BasicData.MajorType == ItemMajorType.SHIP_EQUIP)
                {
                    // A weapon is kept only when its subtype matches the ship: airplane with
                    // RocketLauncher, cannon with Tank, fish with AntiTank. A mismatched weapon
                    // fails this test and also none of the else-if branches, so it appears in no
                    // list.
                    if (itemData.BasicData.ShipEquipJuniorType == ShipEquipJuniorType.WEAPON_AIRPLANE && warshipBigType == EWarshipBigType.RocketLauncher
                        || itemData.BasicData.ShipEquipJuniorType == ShipEquipJuniorType.WEAPON_CANNON && warshipBigType == EWarshipBigType.Tank
                        || itemData.BasicData.ShipEquipJuniorType == ShipEquipJuniorType.WEAPON_FISH && warshipBigType == EWarshipBigType.AntiTank)
                    {
                        // Each grouped entry starts as InScrollList. Its button and container
                        // references are filled in later by AddItemPrebRight.
                        SingleItemData sd = new SingleItemData();
                        sd.currLocationType = SingleItemData.CurrLocationType.InScrollList;
                        sd.itemSlotData = data;
                        listWeaponItem.Add(sd);
                    }
                    else if (itemData.BasicData.ShipEquipJuniorType == ShipEquipJuniorType.SHIP_BOARD)
                    {
                        SingleItemData sd = new SingleItemData();
                        sd.currLocationType = SingleItemData.CurrLocationType.InScrollList;
                        sd.itemSlotData = data;
                        listXCZJItem.Add(sd);
                    }
                    else if (itemData.BasicData.ShipEquipJuniorType == ShipEquipJuniorType.HULL)
                    {
                        SingleItemData sd = new SingleItemData();
                        sd.currLocationType = SingleItemData.CurrLocationType.InScrollList;
                        sd.itemSlotData = data;
                        listCTZJItem.Add(sd);
                    }
                    else if (itemData.BasicData.ShipEquipJuniorType == ShipEquipJuniorType.ASSISTANT)
                    {
                        SingleItemData sd = new SingleItemData();
                        sd.currLocationType = SingleItemData.CurrLocationType.InScrollList;
                        sd.itemSlotData = data;
                        listFZBZItem.Add(sd);
                    }
                }
            }
        }

        AddItemRightData();
    }

    public void AddItemRightData()
    {
        // ClearList(true) destroys the old rows before rebuilding. Groups always appear in the
        // order weapons, XCZJ, CTZJ, FZBZ, and a heading is added only for a non-empty group.
        scrollListRight.ClearList(true);

        itemIndex = 0;

        if (listWeaponItem.Count > 0)
        {
            // Heading text is looked up by id in the word table.
            AddTextPrebRight(Globals.Instance.MDataTableManager.GetWordText(20600012));
        }
        foreach (SingleItemData data in listWeaponItem)
        {
            // cellType is assigned here rather than during grouping. It later decides which ship
            // cell a double-click targets and whether a drop cell accepts the item.
            data.cellType = CellType.Weapon;
            AddItemPrebRight(data);
        }

        if (listXCZJItem.Count > 0)
        {
            AddTextPrebRight(Globals.Instance.MDataTableManager.GetWordText(20600013));
        }
        foreach (SingleItemData data in listXCZJItem)
        {
            data.cellType = CellType.Xczj;
            AddItemPrebRight(data);
        }

        if (listCTZJItem.Count > 0)
        {
            AddTextPrebRight(Globals.Instance.MDataTableManager.GetWordText(20600014));
        }
        foreach (SingleItemData data in listCTZJItem)
        {
            data.cellType = CellType.Ctzj;
            AddItemPrebRight(data);
        }

        if (listFZBZItem.Count > 0)
        {
            AddTextPrebRight(Globals.Instance.MDataTableManager.GetWordText(20600015));
        }
        foreach (SingleItemData data in listFZBZItem)
        {
            data.cellType = CellType.Fzbz;
            AddItemPrebRight(data);
        }
    }

    public void AddTextPrebRight(string textStr)
    {

        // The post-increment shares itemIndex with the item rows, so headings and items get
        // distinct container names.
        GameObject obj = new GameObject("Container" + itemIndex++);
        UIListItemContainer obj1 = obj.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;

        SpriteText spriteText = Object.Instantiate(textPreb) as SpriteText;
        spriteText.transform.parent = obj1.transform;
        spriteText.transform.localPosition = new Vector3(-10f * Globals.Instance.MGUIManager.widthRatio, 0, -0.01f);
        spriteText.SetCharacterSize(16 * Globals.Instance.MGUIManager.widthRatio);
        spriteText.Text = textStr;
        spriteText.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor1H));

        scrollListRight.AddItem(obj1);
    }

    /// <summary>
    /// Builds one left-list row as frame button, then invisible button, then avatar sprite. With
    /// isFirst it only adds an empty spacer container and returns, which is the only case where
    /// singleGeneralData may be null.
    /// </summary>
    public void AddScrollItemPrebLeft(SingleGeneralData singleGeneralData, bool isFirst)
    {
        GameObject container = null;
        UIListItemContainer uilic = null;
        if (isFirst)
        {
            headIndex = 1;
            container = new GameObject("Container");
            uilic = container.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
            scrollListLeft.AddItem(uilic);
            return;
        }

        container = new GameObject("Container" + headIndex++);
        uilic = container.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
        // References are stored back on the data object so drop handlers and Response methods can
        // reach the row, the frame and the clickable button.
        singleGeneralData.listContainerObject = uilic;

        //头像框的容器
        UIButton obj = Object.Instantiate(HeadContainer) as UIButton;
        obj.name = "HeadContainer";
        obj.SetSize(110 * Globals.Instance.MGUIManager.widthRatio, 110 * Globals.Instance.MGUIManager.heightRatio);
        obj.transform.parent = uilic.transform;
        obj.transform.localPosition = new Vector3(-10f * Globals.Instance.MGUIManager.widthRatio, 0, -0.01f);
        singleGeneralData.fatherCellContainer = obj;

        //透明的容器
        UIButton obj2 = Object.Instantiate(ContainerInvisible) as UIButton;
        obj2.name = "HeadContainerInvisible";
        obj2.SetSize(95 * Globals.Instance.MGUIManager.widthRatio, 95 * Globals.Instance.MGUIManager.heightRatio);
        obj2.transform.parent = obj.transform;
        obj2.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
        // Data ties the button to its SingleGeneralData, and every handler recovers the data
        // through button.Data. Dragging is not enabled here; the input delegate turns it on after
        // a 0.2 s hold.
        obj2.Data = singleGeneralData;
        obj2.AddDragDropDelegate(this.OnEZDragDrop_Head);
        obj2.SetInputDelegate(this.ButtonAvatarInputDelegate);
        obj2.SetDoubleClickDelegate(this.ButtonAvatarDbDelegate);
        singleGeneralData.headContainerSelf = obj2;

        //头像
        PackedSprite sprite = Object.Instantiate(headPreb) as PackedSprite;
        sprite.transform.parent = obj2.transform;
        sprite.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
        sprite.SetSize(77 * Globals.Instance.MGUIManager.widthRatio, 91 * Globals.Instance.MGUIManager.heightRatio);

        // Generals already assigned to a warship are drawn gray.
        if (singleGeneralData.isGray)
        {
            sprite.SetColor(Color.gray);
        }

        string iconName = singleGeneralData.generalData.BasicData.Avatar;
        // The avatar name from the general's basic data is passed to PlayAnim to pick the image
        // shown.
        sprite.PlayAnim(iconName);

        scrollListLeft.AddItem(uilic);
    }

    /// <summary>
    /// Builds one right-list row with the same layering as the avatar rows. It reads MItemData
    /// without a null check, which holds for rows built from the grouped lists because grouping
    /// skips null items.
    /// </summary>
    public void AddItemPrebRight(SingleItemData singleItemData)
    {

        GameObject container = new GameObject("Container" + itemIndex++);
        UIListItemContainer uilic = container.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
        singleItemData.listContainerObject = uilic;

        //可以装备的格
        UIButton obj = Object.Instantiate(ItemContainerPreb) as UIButton;
        obj.name = "ItemContainer";
        obj.SetSize(81 * Globals.Instance.MGUIManager.widthRatio, 81 * Globals.Instance.MGUIManager.heightRatio);
        obj.transform.parent = uilic.transform;
        obj.transform.localPosition = new Vector3(-10f * Globals.Instance.MGUIManager.widthRatio, 0, -0.01f);
        singleItemData.fatherCellContainer = obj;

        //透明的按钮
        UIButton obj2 = Object.Instantiate(ContainerInvisible) as UIButton;
        obj2.name = "ItemContainerInvisible";
        obj2.transform.parent = obj.transform;
        obj2.SetSize(61* Globals.Instance.MGUIManager.widthRatio, 61* Globals.Instance.MGUIManager.heightRatio);
        obj2.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
        obj2.Data = singleItemData;
        obj2.AddDragDropDelegate(this.OnEZDragDrop_Item);
        // The button starts non-draggable. ButtonInputDelegate enables it after a hold, and the
        // DRAG_END handler disables it again.
        obj2.IsDraggable = false;
        obj2.SetInputDelegate(this.ButtonInputDelegate);
        obj2.SetDoubleClickDelegate(this.ButtonItemDbDelegate);
        singleItemData.ItemContainerSelf = obj2;

        //图标精灵
        PackedSprite sprite = Object.Instantiate(itemPreb) as PackedSprite;
        sprite.transform.parent = obj2.transform;
        sprite.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
        sprite.SetSize(61 * Globals.Instance.MGUIManager.widthRatio, 61 * Globals.Instance.MGUIManager.heightRatio);
        string iconName = singleItemData.itemSlotData.MItemData.BasicData.Icon;
        sprite.PlayAnim(iconName);

        scrollListRight.AddItem(uilic);
    }

    /// <summary>
    /// Press-and-hold handler for item buttons. PRESS highlights the frame with state 2, resets the
    /// timer and arms the tooltip. Release, tap, release-off or drag restores state 0, disarms the
    /// tooltip and hides any visible one. Each NO_CHANGE while armed adds a frame's deltaTime.
    /// </summary>
    public void ButtonInputDelegate(ref POINTER_INFO ptr)
    {
        UIButton button = (UIButton)ptr.targetObj;

        if (button == null) return;

        SingleItemData singleItemData = button.Data as SingleItemData;


        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
                singleItemData.fatherCellContainer.SetState(2);
                _mTipsDelay = 0.0f;
                _mIsTipToShow = true;
                Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
                Debug.Log("press");
                break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
            case POINTER_INFO.INPUT_EVENT.DRAG:
                // DRAG is grouped with the release events so that starting a drag also hides the
                // tooltip.
                _mIsTipToShow = false;
                singleItemData.fatherCellContainer.SetState(0);
                Debug.Log("remove");

                GUIToolTips gui1 = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIToolTips>();
                if (null != gui1)
                {
                    gui1.SetVisible(false);
                }
                break;
            case POINTER_INFO.INPUT_EVENT.NO_CHANGE:
                // Only an armed press advances the timer, so once the tooltip has been created
                // later NO_CHANGE events do nothing.
                if (!_mIsTipToShow)
                {
                    return;
                }
                _mTipsDelay += Time.deltaTime;
                // At 60 fps each frame adds about 0.0167 s, so roughly 12 frames of holding pass
                // 0.2. At that point the button becomes draggable and the tooltip window is
                // requested.
                if (_mTipsDelay >= 0.2f)
                {
                    _mIsTipToShow = false;

                    button.IsDraggable = true;
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>(
                        delegate (GUIToolTips gui)
                        {
                            // IsAutoHide is off, so the tooltip stays until a release or drag
                            // event hides it in the branch above.
                            gui.IsAutoHide = false;
                            gui.ShowTips(typeof(ItemTipsContent), button.transform.position, new Vector2(button.width, button.height), singleItemData.itemSlotData);
                        }
                    );
                }
                break;
        }
    }

    //拖动将领头像、双击将领头像
    public void ButtonAvatarInputDelegate(ref POINTER_INFO ptr)
    {
        UIButton button = (UIButton)ptr.targetObj;

        if (button == null) return;

        SingleGeneralData singleGeneralData = button.Data as SingleGeneralData;
        if (singleGeneralData == null || singleGeneralData.isGray)
        {
            return;
        }


        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
                singleGeneralData.fatherCellContainer.SetState(2);
                _mTipsDelay = 0.0f;
                Debug.Log("press");
                break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
            case POINTER_INFO.INPUT_EVENT.DRAG:
                singleGeneralData.fatherCellContainer.SetState(0);
                break;
            case POINTER_INFO.INPUT_EVENT.NO_CHANGE:
               

                _mTipsDelay += Time.deltaTime;
                if (_mTipsDelay >= 0.2f)
                {
                    _mIsTipToShow = false;
                    button.IsDraggable = true;
                }

                break;
        }

    }

    /// <summary>
    /// Double-click alternative to dragging an avatar. A general in the list is sent as a LOAD to
    /// the current ship's avatar cell. A general on the ship is sent as an UPLOAD with general id
    /// -1, which clears the ship's general. Either way the left list is disabled and its heads made
    /// non-draggable until ResponseGeneralChange re-enables the list.
    /// </summary>
    public void ButtonAvatarDbDelegate(IUIObject obj)
    {
        if (obj == null) return;

        SingleGeneralData singleGeneralData = (obj as IEZDragDrop).Data as SingleGeneralData;
        if (singleGeneralData == null)
        {
            return;
        }
        //从scrolllist上拉到容器中 LOAD 需要激活右边物品容器scrolllist
        if (singleGeneralData.currLocationType == SingleGeneralData.CurrLocationType.InScrollList)
        {
            scrollListLeft.controlIsEnabled = false;
            SetScrollHeadDraggable(false);

            changeActionType = ChangeActionType.LOAD;

            int shipId = father._dictSingleShipPanel[father.currWarshipID].warshipData.WarShipID;
            int generalId = singleGeneralData.generalData.GeneralID;


            NetSender.Instance.RequestChangeWarshipGeneral(shipId, generalId);

            // Kept so ResponseGeneralChange can reach the moved general's data and button.
            this.dragGeneralButton = (UIButton)obj;//双击的将领头像

            // The ship has a single avatar cell. ResponseGeneralChange reads its ShipAvatarData to
            // find any general it replaces.
            dropTargetCell = father._dictSingleShipPanel[father.currWarshipID].btnAvatarContainer;


        }//从容器移到scrolllist UPLOAD 需要激活左边将领容器scrolllist
        else if (singleGeneralData.currLocationType == SingleGeneralData.CurrLocationType.InShipAvatar)
        {
            int shipId = father._dictSingleShipPanel[father.currWarshipID].warshipData.WarShipID;
            int generalId = singleGeneralData.generalData.GeneralID;
            // -1 means no general. The same value is written to WarshipGeneralID and HoldWarshipID
            // when a general is removed.
            NetSender.Instance.RequestChangeWarshipGeneral(shipId, -1);

            scrollListLeft.controlIsEnabled = false;
            SetScrollHeadDraggable(false);

            changeActionType = ChangeActionType.UPLOAD;
            this.dragGeneralButton = (UIButton)obj;//双击的将领头像
        }

        Debug.Log("----double click----");
    }




    //双击交换装备位置
    public void ButtonItemDbDelegate(IUIObject obj)
    {
        if (obj == null) return;

        SingleItemData singleItemData = (obj as IEZDragDrop).Data as SingleItemData;
        // The cell data comes from the frame button. Only the InShipEquipment branch uses it,
        // because only ship cells carry ShipEquipmentCellData.
        ShipEquipmentCellData cellData = singleItemData.fatherCellContainer.Data as ShipEquipmentCellData;
        if (singleItemData == null)
        {
            return;
        }
        //从容器移到scrolllist UPLOAD 需要激活右边物品容器scrolllist
        if (singleItemData.currLocationType == SingleItemData.CurrLocationType.InShipEquipment)
        {

            int warShipId = father._dictSingleShipPanel[father.currWarshipID].warshipData.WarShipID;
            int shipEquipmentId = (int)cellData.shipEquipmentLocation;


            scrollListRight.controlIsEnabled = false;
            SetScrollItemDraggable(false);
            RequestEquipmentChange(warShipId, cellData.singleItemData.itemSlotData, null);

            changeActionType = ChangeActionType.UPLOAD;

            this.dragItemButton = (UIButton)obj;

        }//从scrolllist上拉到容器中 LOAD  需要激活右边物品容器scrolllist
        else if (singleItemData.currLocationType ==SingleItemData.CurrLocationType.InScrollList)
        {
            
            int warShipId = father._dictSingleShipPanel[father.currWarshipID].warshipData.WarShipID;
            int shipEquipmentId = singleItemData.itemSlotData.LocationID;

            int dropLoc = 0;

            // Reads the six equipment cells of the current ship panel and their cell data.
            UIButton weapon1 = father._dictSingleShipPanel[father.currWarshipID].btnWeapon1;
            ShipEquipmentCellData weaponData1 = weapon1.data as ShipEquipmentCellData;

            UIButton weapon2 = father._dictSingleShipPanel[father.currWarshipID].btnWeapon2;
            ShipEquipmentCellData weaponData2 = weapon2.data as ShipEquipmentCellData;

            UIButton xczj1 = father._dictSingleShipPanel[father.currWarshipID].btnXCZJ1;
            ShipEquipmentCellData xczjData1 = xczj1.data as ShipEquipmentCellData;

            UIButton xczj2 = father._dictSingleShipPanel[father.currWarshipID].btnXCZJ2;
            ShipEquipmentCellData xczjData2 = xczj2.data as ShipEquipmentCellData;

            UIButton ctzj = father._dictSingleShipPanel[father.currWarshipID].btnCTZJ;
            ShipEquipmentCellData ctzjData = ctzj.data as ShipEquipmentCellData;

            UIButton fzbz = father._dictSingleShipPanel[father.currWarshipID].btnFZBZ;
            ShipEquipmentCellData fzbzData = fzbz.data as ShipEquipmentCellData;

            switch (singleItemData.cellType)
            {
                case CellType.Weapon:
                    // The second slot is used only when it is unlocked, empty and the first slot
                    // is occupied; otherwise the item goes to the first slot, replacing anything
                    // there. For example, a full first slot and an empty unlocked second slot
                    // picks slot 2, while two empty slots or two full slots pick slot 1.
                    if (weaponData2.isUnLocked == true && weaponData2.hasEquipment == false && weaponData1.hasEquipment == true)
                    {
                        dropLoc = (int)weaponData2.shipEquipmentLocation;
                        dropTargetCell = weapon2;
                    }
                    else
                    {
                        dropLoc = (int)weaponData1.shipEquipmentLocation;
                        dropTargetCell = weapon1;
                    }
                    break;
                case CellType.Xczj:
                    if (xczjData2.isUnLocked == true && xczjData2.hasEquipment == false && xczjData1.hasEquipment == true)
                    {
                        dropLoc = (int)xczjData2.shipEquipmentLocation;
                        dropTargetCell = xczj2;
                    }
                    else
                    {
                        dropLoc = (int)xczjData1.shipEquipmentLocation;
                        dropTargetCell = xczj1;
                    }
                    break;
                case CellType.Ctzj:
                    // Hull and assistant equipment each have a single cell, so no choice is made.
                    dropLoc = (int)ctzjData.shipEquipmentLocation;
                    dropTargetCell = ctzj;
                    break;
                case CellType.Fzbz:
                    dropLoc = (int)fzbzData.shipEquipmentLocation;
                    dropTargetCell = fzbz;
                    break;
            }

            scrollListRight.controlIsEnabled = false;
            SetScrollItemDraggable(false);
            // dropLoc is the cell's location enum value and indexes EquipmentDatas. The ship's
            // current slot data is sent first and the bag item second, in the same order as the
            // drag-drop path.
            RequestEquipmentChange(warShipId, father._dictSingleShipPanel[father.currWarshipID].warshipData.EquipmentDatas[dropLoc], singleItemData.itemSlotData);

            changeActionType = ChangeActionType.LOAD;

            this.dragItemButton = (UIButton)obj;
        }

        Debug.Log("----double click----");
    }


    //#######################################################   【开始】 装备按钮拖拽   ###################################################################

    #region 装备按钮拖拽

    public void setListDraggable(List<SingleItemData> listData, bool flag)
    {
        foreach (SingleItemData item in listData)
        {
            if (item.ItemContainerSelf == null)
            {
                continue;
            }
            item.ItemContainerSelf.IsDraggable = flag;
        }
    }

    /// <summary>
    /// Gray generals are skipped, so they never become draggable from here.
    /// </summary>
    public void SetScrollHeadDraggable(bool flag)
    {
        foreach (SingleGeneralData item in myListSingleGeneralData)
        {
            if (item.isGray)
            {
                continue;
            }
            item.headContainerSelf.IsDraggable = flag;
        }
    }
    public void SetScrollItemDraggable(bool flag)
    {
        setListDraggable(listWeaponItem, flag);
        setListDraggable(listXCZJItem, flag);
        setListDraggable(listCTZJItem, flag);
        setListDraggable(listFZBZItem, flag);
    }

    /// <summary>
    /// Passes its arguments to NetSender unchanged; the first is the ship slot or the equipped
    /// item, the second is the new item or null.
    /// </summary>
    public void RequestEquipmentChange(int warShipId,ItemSlotData formData,ItemSlotData toData)
    {
        NetSender.Instance.RequestChangeWarshipEquipment(warShipId, formData, toData);
    }

    /// <summary>
    /// Applies the reply to the last equipment request using changeActionType, dragItemButton and
    /// dropTargetCell, so those fields must still describe that request. A successful LOAD replaces
    /// the cell's icon, moves the data to InShipEquipment and rebuilds the list. A successful
    /// UPLOAD destroys the ship icon and rebuilds. A failure snaps the dragged button back to its
    /// local origin.
    /// </summary>
    public void ResponseEquipmentChange(bool isCanDo)
    {
        switch (changeActionType)
        {
            case ChangeActionType.LOAD:
                if (isCanDo)
                {
                    SingleItemData data1 = dragItemButton.data as SingleItemData;

                    ShipEquipmentCellData cellData1 = dropTargetCell.data as ShipEquipmentCellData;

                    if (cellData1.hasEquipment)
                    {
                        // Any icon already in the target cell is destroyed first, so a cell shows
                        // only one item.
                        Object.Destroy(cellData1.singleItemData.ItemContainerSelf.gameObject);
                    }

                    cellData1.hasEquipment = true;


                    data1.currLocationType = SingleItemData.CurrLocationType.InShipEquipment;
                    data1.fatherCellContainer = dropTargetCell;
                    data1.listContainerObject = null;

                    // LocationID becomes the cell's location value, and the same value indexes
                    // EquipmentDatas on the next line, keeping the slot data and the warship data
                    // in step.
                    data1.itemSlotData.LocationID = (int)cellData1.shipEquipmentLocation;

                    cellData1.singleItemData = data1;

                    father._dictSingleShipPanel[father.currWarshipID].warshipData.EquipmentDatas[(int)cellData1.shipEquipmentLocation] = data1.itemSlotData;

                    // CreateItemObj builds the icon inside the target cell. The rebuild that
                    // follows clears the right list and recreates it from current ship-bag data.
                    father._dictSingleShipPanel[father.currWarshipID].CreateItemObj(dropTargetCell.transform, data1,false);

                    InitShipItemScrollListData();

                }
                else
                {
                    dragItemButton.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
                    dragItemButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }

                break;
            case ChangeActionType.UPLOAD:
                if (isCanDo)
                {
                    SingleItemData data1 = dragItemButton.data as SingleItemData;
                    ShipEquipmentCellData cellData1 = data1.fatherCellContainer.Data as ShipEquipmentCellData;

                    // Destroys the icon in the ship cell. The slot entry in EquipmentDatas is
                    // kept, but its MItemData is cleared.
                    Object.Destroy(dragItemButton.gameObject);
                    father._dictSingleShipPanel[father.currWarshipID].warshipData.EquipmentDatas[(int)cellData1.shipEquipmentLocation].MItemData = null;
                    cellData1.hasEquipment = false;
                    cellData1.singleItemData = null;
                    InitShipItemScrollListData();
                }
                else
                {
                    dragItemButton.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
                }
                break;
        }

        // Runs after every branch, whether the change succeeded or failed. Row dragging stays off
        // until another hold enables it.
        scrollListRight.controlIsEnabled = true;
    }

    #endregion
	//##########################################################  【结束】  装备按钮拖拽  ######################################################################


    //#######################################################   【开始】 将领头像拖拽   ###################################################################

    #region 将领头像拖拽

    public void ResponseGeneralChange(bool isCanDo)
    {
        switch (changeActionType)
        {
            case ChangeActionType.LOAD:
                if (isCanDo)
                {
                    SingleGeneralData data = dragGeneralButton.data as SingleGeneralData;
                    ShipAvatarData shipAvatarData = dropTargetCell.data as ShipAvatarData;

                    if (shipAvatarData.hasGaneral)
                    {
                        shipAvatarData.singleGeneralData.generalData.HoldWarshipID = -1;
                        shipAvatarData.singleGeneralData.currLocationType = SingleGeneralData.CurrLocationType.InScrollList;
                        Object.Destroy(shipAvatarData.singleGeneralData.headContainerSelf.gameObject);
                    }

                    data.currLocationType = SingleGeneralData.CurrLocationType.InShipAvatar;
                    data.listContainerObject = null;
                    data.fatherCellContainer = dropTargetCell;
                    // HoldWarshipID and WarshipGeneralID are both updated before the rebuild, so
                    // the gray check in InitShipGeneralScrollListData sees the new pairing.
                    data.generalData.HoldWarshipID = father._dictSingleShipPanel[father.currWarshipID].warshipData.WarShipID;

                    father._dictSingleShipPanel[father.currWarshipID].warshipData.WarshipGeneralID = data.generalData.GeneralID;
                    //战船对象加载此将领头像
                    father._dictSingleShipPanel[father.currWarshipID].warshipData.HasGeneral = true;

                    shipAvatarData.hasGaneral = true;
                    shipAvatarData.singleGeneralData = data;

                    // CreateAvatarObj builds the avatar inside the ship's avatar cell. The list
                    // rebuild that follows recreates every row, and the newly assigned general's
                    // row now shows gray.
                    father._dictSingleShipPanel[father.currWarshipID].CreateAvatarObj(dropTargetCell.transform, data, true);



                    InitShipGeneralScrollListData();
                    scrollListLeft.controlIsEnabled = true;

                }
                else
                {
                    Debug.Log(" " + isCanDo);

                    dragGeneralButton.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
                }
                break;
            case ChangeActionType.UPLOAD:
                if (isCanDo)
                {
                    SingleGeneralData data = dragGeneralButton.data as SingleGeneralData;
                    ShipAvatarData shipAvatarData = data.fatherCellContainer.Data as ShipAvatarData;

                    Object.Destroy(dragGeneralButton.gameObject);

                    data.currLocationType = SingleGeneralData.CurrLocationType.InScrollList;
                    data.fatherCellContainer = null;
                    data.generalData.HoldWarshipID = -1;

                    father._dictSingleShipPanel[father.currWarshipID].warshipData.WarshipGeneralID = -1;
                    father._dictSingleShipPanel[father.currWarshipID].warshipData.HasGeneral = false;

                    shipAvatarData.hasGaneral = false;
                    shipAvatarData.singleGeneralData = null;

                    InitShipGeneralScrollListData();
                    scrollListLeft.controlIsEnabled = true;
                    father._dictSingleShipPanel[father.currWarshipID].generalInfo.Text = string.Empty;


                }
                else
                {
                    dragGeneralButton.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
                }
                break;
        }
        // Reached on every path, so the left list is enabled again even after a failed change.
        scrollListLeft.controlIsEnabled = true;
    }
    #endregion
    //#############################################################  【结束】  将领头像拖拽  ################################################################

    //物品被拖拽到指定的容器，应响应OnDrop事件--开始
    public void OnEZDragDrop_Item(EZDragDropParams parms)
    {
        dragItemButton = parms.dragObj as UIButton;

        if (parms.evt == EZDragDropEvent.DRAG_DROP)//抬起
        {
            List<UIButton> listButton = father._dictSingleShipPanel[father.currWarshipID].listEquipmentButton;
            foreach (UIButton button in listButton)
            {
                // dropTargetCell is rewritten for each cell tested, so after a successful hit it
                // holds the matched cell that ResponseEquipmentChange will read.
                dropTargetCell = button;

                ShipEquipmentCellData cellData = dropTargetCell.data as ShipEquipmentCellData;
                SingleItemData data = dragItemButton.data as SingleItemData;

                Vector3 dropPos = dropTargetCell.transform.position;
                Vector3 draPos = dragItemButton.transform.position;

                // A hit needs both world-space distances under 25. For example, a drag at (100,
                // 40) over a cell at (110, 60) gives 10 and 20, which is a hit; at (100, 70) the
                // 30 on y misses.
                float disX = Mathf.Abs(draPos.x - dropPos.x);
                float disY = Mathf.Abs(draPos.y - dropPos.y);
                Debug.Log(disX + " : " + disY);

                // A hit on a cell of another type only shows the error tip; the type check below
                // then blocks the request.
                if (disX < 25 && disY < 25 && cellData.cellType != data.cellType)
                {
                    father.father.ShowServerErrorTips(20013);
                }

                if (disX < 25 && disY < 25)//拖拽时落点判定为成功
                {
                    if (cellData.cellType == data.cellType)//拖拽落点表格类型与拖拽按钮类型相同
                    {


                        //使拖拽按钮不能进行cancel和release_off的拖拽，UI不会被再次修改位置
                        parms.dragObj.DropHandled = true;

                        int warShip = father._dictSingleShipPanel[father.currWarshipID].warshipData.WarShipID;
                        int equLocation1 = data.itemSlotData.LocationID;
                        int equLocation2 = (int)cellData.shipEquipmentLocation;

                        scrollListRight.controlIsEnabled = false;
                        SetScrollItemDraggable(false);
                        // The ship's slot is sent as the first argument and the dragged
                        // item as the second.
                        this.RequestEquipmentChange(warShip, father._dictSingleShipPanel[father.currWarshipID].warshipData.EquipmentDatas[equLocation2], data.itemSlotData);

                          changeActionType = ChangeActionType.LOAD;

                        return;

                    }
                }

            }

        }
        else if (parms.evt == EZDragDropEvent.DRAG_START)//按下
        {
            Vector3 vPos = dragItemButton.transform.localPosition;
            dragItemButton.transform.localPosition = new Vector3(vPos.x, vPos.y, -1.0f);
            dragItemButton.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
        }
        else if (parms.evt == EZDragDropEvent.DRAG_END)//拖拽结束时
        {
            // After any drag ends, this button and all list items return to non-draggable, so the
            // next drag needs another hold.
            dragItemButton.IsDraggable = false;
            dragItemButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            SetScrollItemDraggable(false);
        }
    }
    //物品被拖拽到指定的容器，应响应OnDrop事件--结束

    //物品被拖拽到滚动列表中--开始
    public void OnEZDragDrop_ItemOff(EZDragDropParams parms)
    {
        dragItemButton = parms.dragObj as UIButton;

        if (parms.evt == EZDragDropEvent.DRAG_DROP)//抬起
        {

            SingleItemData data = dragItemButton.data as SingleItemData;
            ShipEquipmentCellData cellData = data.fatherCellContainer.Data as ShipEquipmentCellData;


            Vector3 dropPos = data.fatherCellContainer.transform.position;
            Vector3 draPos = dragItemButton.transform.position;
            float disX = Mathf.Abs(draPos.x - dropPos.x);
            float disY = Mathf.Abs(draPos.y - dropPos.y);

            if (disX > 20.0f || disY > 20.0f)//拖拽时落点判定为成功
            {
                //使拖拽按钮不能进行cancel和release_off的拖拽，UI不会被再次修改位置
                parms.dragObj.DropHandled = true;

                int warShip = father._dictSingleShipPanel[father.currWarshipID].warshipData.WarShipID;
                int equLocation = (int)cellData.shipEquipmentLocation;

                scrollListRight.controlIsEnabled = false;
                SetScrollItemDraggable(false);
                // The equipped item's slot data goes first and null second, the same unequip form
                // the double-click handler sends.
                this.RequestEquipmentChange(warShip, cellData.singleItemData.itemSlotData, null);

                changeActionType = ChangeActionType.UPLOAD;

            }
        }
        else if (parms.evt == EZDragDropEvent.DRAG_START)//按下
        {
            Vector3 vPos = dragItemButton.transform.localPosition;
            dragItemButton.transform.localPosition = new Vector3(vPos.x, vPos.y, -1.0f);
        }
    }
    //物品拖拽到滚动列表中--结束

    //物品头像被拖拽到指定的容器，应响应OnDrop事件--开始
    public void OnEZDragDrop_Head(EZDragDropParams parms)
    {
        Debug.Log("OnEZDragDrop_Head");
        dragGeneralButton = parms.dragObj as UIButton;

        if (parms.evt == EZDragDropEvent.DRAG_DROP)//抬起
        {
            Debug.Log("OnEZDragDrop_Head  Dropped");

            SingleGeneralData data = dragGeneralButton.data as SingleGeneralData;

            dropTargetCell = father._dictSingleShipPanel[father.currWarshipID].btnAvatarContainer;

            Vector3 dropPos = dropTargetCell.transform.position;
            Vector3 draPos = dragGeneralButton.transform.position;

            float disX = Mathf.Abs(draPos.x - dropPos.x);
            float disY = Mathf.Abs(draPos.y - dropPos.y);

            if (disX < 50f && disY < 50f)//拖拽时落点判定为成功
            {
                //使拖拽按钮不能进行cancel和release_off的拖拽，UI不会被再次修改位置
                parms.dragObj.DropHandled = true;

                scrollListLeft.controlIsEnabled = false;
                SetScrollHeadDraggable(false);

                changeActionType = ChangeActionType.LOAD;

                int shipId = father._dictSingleShipPanel[father.currWarshipID].warshipData.WarShipID;
                int generalId = data.generalData.GeneralID;


                NetSender.Instance.RequestChangeWarshipGeneral(shipId, generalId);

            }
        }
        else if (parms.evt == EZDragDropEvent.DRAG_START)//按下
        {
            Vector3 vPos = dragGeneralButton.transform.localPosition;
            dragGeneralButton.transform.localPosition = new Vector3(vPos.x, vPos.y, -1.0f);
        }
        else if (parms.evt == EZDragDropEvent.DRAG_END)//拖拽结束时
        {
            // Ending any avatar drag makes every non-gray list head non-draggable until another
            // hold.
            SetScrollHeadDraggable(false);
        }
    }
    //物品头像被拖拽到指定的容器，应响应OnDrop事件--结束

    //物品头像被拖拽到滚动列表中--开始
    public void OnEZDragDrop_HeadOff(EZDragDropParams parms)
    {
        dragGeneralButton = parms.dragObj as UIButton;

        if (parms.evt == EZDragDropEvent.DRAG_DROP)//抬起
        {

            SingleGeneralData data = dragGeneralButton.data as SingleGeneralData;

            Vector3 dropPos = data.fatherCellContainer.transform.position;
            Vector3 draPos = dragGeneralButton.transform.position;

            float disX = Mathf.Abs(draPos.x - dropPos.x);
            float disY = Mathf.Abs(draPos.y - dropPos.y);

            if (disX > 20.0f || disY > 20.0f)//拖拽时落点判定为成功
            {
                //使拖拽按钮不能进行cancel和release_off的拖拽，UI不会被再次修改位置
                parms.dragObj.DropHandled = true;


                int shipId = father._dictSingleShipPanel[father.currWarshipID].warshipData.WarShipID;
                int generalId = data.generalData.GeneralID;
                NetSender.Instance.RequestChangeWarshipGeneral(shipId, -1);

                scrollListLeft.controlIsEnabled = false;
                SetScrollHeadDraggable(false);

                changeActionType = ChangeActionType.UPLOAD;
            }
        }
        else if (parms.evt == EZDragDropEvent.DRAG_START)//按下
        {
            Vector3 vPos = dragGeneralButton.transform.localPosition;
            dragGeneralButton.transform.localPosition = new Vector3(vPos.x, vPos.y, -1.0f);
        }
        else if (parms.evt == EZDragDropEvent.DRAG_END)//拖拽结束时
        {

            // Only this button is made non-draggable here; list heads are not touched.
            dragGeneralButton.IsDraggable = false;
        }
    }
    //物品头像拖拽到滚动列表中--结束


}
