/*
 * Shows the shop's item slots from ItemDataManager as pages of icon buttons in a scroll list, and
 * sends buy and refresh requests to the server. InitializeGUI has to run first, because it caches
 * the child controls, hooks up the button and scroll delegates, and records the viewport and cell
 * sizes that CreateIcon uses to place icons. UpdateData walks the SHOP list. It starts a page
 * container at each page boundary and passes that container to the scroll list once the page is
 * full or the last partial page is done. _mGridList maps each LocationID to its icon, so
 * UpdateIcon can refresh one slot. Pressing an icon stores its data in _mSelectItemData, and the
 * buy button reads it from there.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 黑市界面
/// </summary>
public class GUIBlackMarket : GUIWindow 
{
    public GameObject ItemTemplate;
    public GameObject ItemContainerObject;   //把物品放到一个游戏物件里面，这样不添加脚本限制

    private Transform _mRootTransform;
    private UIButton _mGUIBlackMarket;
    private SpriteText _mTitleTextST;
    private UIButton _mCloseBTN;
    private UIButton _mBuyBTN;
    private UIButton _mFlushBTN;
    private SpriteText _mRemainTimeTextST;
    private UIScrollList _mScrollList;
    private float _mScrollListWidth;
    private float _mScrollListHeight;
    private float _mGridWidth;
    private float _mGridHeight;
    private float _mGridHorizontalSpace;
    private float _mGridVerticalSpace;
    private int _mCurrentPage;
    private bool _mNeedLateUpdate;
    private ItemSlotData _mSelectItemData;
    private Dictionary<int, GameObject> _mGridList;

    protected void Awake()
    {
        base.Awake();

        _mNeedLateUpdate = false;
        _mGridList = new Dictionary<int,GameObject>();
        // InitializeGUI reads the template's size and CreateIcon clones it, so a missing prefab
        // fails here straight away.
        if (null == ItemTemplate)
        {
            throw new MissingReferenceException(
                "Forget set the item template prefab!!!");
        }
    }

    protected void OnDestroy()
    {
        base.OnDestroy();
    }

    protected void Start()
    {
        base.Start();
    }

    public override void InitializeGUI()
    {
        // Later calls return at once, so the child lookups and delegate setup happen only once per
        // window.
        if (_mIsLoaded)
        {
            return;
        }

        _mIsLoaded = true;

        //set parents
        _mRootTransform = transform;
        // The window is parented under the GUI camera and placed 10 units along that camera's
        // local z axis.
        _mRootTransform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
        _mRootTransform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
        _mGUIBlackMarket = _mRootTransform.GetComponent<UIButton>();

        //dialog title
        _mTitleTextST = _mRootTransform.FindChild("TitleText").GetComponent<SpriteText>();
        //close button
        _mCloseBTN = _mRootTransform.FindChild("CloseBtn").GetComponent<UIButton>();
        _mCloseBTN.SetValueChangedDelegate(OnClose);

        //购买按钮
        _mBuyBTN = _mRootTransform.FindChild("BuyBtn").GetComponent<UIButton>();
        _mBuyBTN.SetValueChangedDelegate(OnClickBuyBtn);

        //刷新按钮
        _mFlushBTN = _mRootTransform.FindChild("FlushBtn").GetComponent<UIButton>();
        _mFlushBTN.SetValueChangedDelegate(OnClickFlushBtn);

        //剩余时间
        _mRemainTimeTextST = _mRootTransform.FindChild("RemainTimeText").GetComponent<SpriteText>();

        //General scroll list
        _mScrollList = _mRootTransform.FindChild("ScrollListPanel").GetComponent<UIScrollList>();
        _mScrollList.AddInputDelegate(OnScrollListInput);

        // CreateIcon uses the viewport size to move the grid's origin from the page centre to its
        // top-left corner.
        _mScrollListWidth = _mScrollList.viewableArea.x;
        _mScrollListHeight = _mScrollList.viewableArea.y;

        UIRadioBtn tItemTemplateRadionBtn = ItemTemplate.GetComponent<UIRadioBtn>();
        _mGridWidth = tItemTemplateRadionBtn.width;
        _mGridHeight = tItemTemplateRadionBtn.height;

        // These gaps go between neighbouring cells in CreateIcon's position formula.
        _mGridHorizontalSpace = 1.0f;
        _mGridVerticalSpace = 2.0f;

        GUILevel = 8;

        GUIWidth = _mGUIBlackMarket.width;
        GUIHeight = _mGUIBlackMarket.height;

    }

    public void UpdateIcon(ItemSlotData data)
    {
        if (null == data)
        {
            return;
        }

        GameObject gridObject = null;
        // A slot whose LocationID has no icon yet is ignored, because icons exist only after
        // UpdateData has built them.
        if (!_mGridList.TryGetValue(data.LocationID, out gridObject))
        {
            return;
        }
        UIButton btn = gridObject.GetComponent<UIButton>();
        btn.Data = data;

        HelpUtil.SetItemIcon(btn.transform, data, true);
    }

    private void CreateIcon(GameObject parent, ItemSlotData data)
    {
        if (null == data)
        {
            return;
        }

        int tPageIndex = 0;      //第几页
        int tStartIndex = 0;       //第几页的起始位置数
        int tRow = 0;            //第几行
        int tColume = 0;         //第几列
        //calculate the page index
        tPageIndex = data.LocationID / BagDefines.MAX_GRID_COUNT_PER_PAGE;
        tStartIndex = tPageIndex * BagDefines.MAX_GRID_COUNT_PER_PAGE;
        tRow = (data.LocationID - tStartIndex) / BagDefines.COLUME_COUNT_PER_PAGE;
        tColume = (data.LocationID - tStartIndex) % BagDefines.COLUME_COUNT_PER_PAGE;

        GameObject gridObject = Instantiate(ItemTemplate) as GameObject;
        gridObject.name = data.LocationID.ToString();
        gridObject.transform.parent = parent.transform;

        // Local positions are measured from the page centre, so row 0, column 0 lands at the
        // top-left. Example: a viewport 300 wide with 60-wide cells gives startX 120, so column 0
        // sits at x = -120 and column 1 at -59.
        float startX = 0.5f * (_mScrollListWidth - _mGridWidth);
        float startY = 0.5f * (_mScrollListHeight - _mGridHeight);

        float x = (_mGridWidth + _mGridHorizontalSpace) * tColume - startX;
        // Rows go downward, so y shrinks by one cell height plus the vertical gap for each row.
        float y = -(_mGridHeight + _mGridVerticalSpace) * tRow + startY;

        gridObject.transform.localPosition = new Vector3(x, y, 0.0f);

        
        UIButton btn = gridObject.GetComponent<UIButton>();
        btn.AddInputDelegate(OnClickIcon);
        btn.Data = data;

        HelpUtil.SetItemIcon(btn.transform, data, true);
        // Add throws on a LocationID that is already in the map, which is why OnClose clears the
        // map before the window can be filled again.
        _mGridList.Add(data.LocationID, gridObject);
    }
    public void UpdateData()
    {
        List<ItemSlotData> tDataList = ItemDataManager.Instance.GetItemDataList(ItemSlotType.SHOP);
        // An empty shop list closes the window instead of showing empty pages.
        if (0 == tDataList.Count)
        {
            Close();//关闭本窗口
            return;
        }
        int tPageCount = 0;
        GameObject tPageObj = null;
        // tModCount is the number of items on the last, partial page. It is 0 when the count
        // divides evenly.
        int tModCount = tDataList.Count % BagDefines.MAX_GRID_COUNT_PER_PAGE;
        foreach (ItemSlotData tData in tDataList)
        {
            // A new container starts only at a LocationID that is a multiple of the page size, so
            // the first slot must be on such a boundary, or tPageObj is still null when CreateIcon
            // runs.
            if (tData.LocationID % BagDefines.MAX_GRID_COUNT_PER_PAGE == 0)
            {
                tPageObj = Instantiate(ItemContainerObject) as GameObject;
                tPageObj.name = "Page" + tPageCount;
                tPageObj.transform.localPosition = Vector3.zero;
            }
            CreateIcon(tPageObj, tData);
            // A page is handed to the scroll list at its last cell, or at the final item of the
            // trailing partial page. Example: page size 12 and 15 items give tModCount 3, so ID 11
            // closes page 0 and ID 14 (14 % 12 == 2) closes page 1. When tModCount is 0, only the
            // first test can match.
            if (tData.LocationID % BagDefines.MAX_GRID_COUNT_PER_PAGE == BagDefines.MAX_GRID_COUNT_PER_PAGE - 1
                 || (tData.LocationID >= tDataList.Count - tModCount
                     && tData.LocationID % BagDefines.MAX_GRID_COUNT_PER_PAGE  == tModCount - 1))
            {
                _mScrollList.AddItem(tPageObj);
                tPageCount++;
            }
        }

        // Scrolls back to the first page over 0.1 seconds.
        _mScrollList.ScrollToItem(0, 0.1f);
        
    }

    //close the GUIWindow
    private void OnClose(IUIObject obj)
    {
        // Emptying the map lets a later UpdateData add the same LocationIDs again without a
        // duplicate key.
        _mGridList.Clear();
        ItemDataManager.Instance.RemoveItemDataList(ItemSlotType.SHOP);//关闭时将开启时候的商品清掉，防止下次进来是是上次的商品
        Close();
        Globals.Instance.MSoundManager.PlaySoundEffect ("Sounds/UISounds/Button");
    }

    private void OnClickIcon(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
                {
                    // Only PRESS does anything. It records the selection for the buy button and
                    // opens a tooltip placed at the icon's position and size.
                    UIButton btn = (UIButton)ptr.targetObj;
                    _mSelectItemData = (ItemSlotData)btn.Data;
                    Globals.Instance.MGUIManager.CreateWindow<GUIToolTips>(delegate(GUIToolTips gui)
                    {
                        gui.ShowTips(typeof(ItemTipsContent), btn.transform.position, 
                                      new Vector2(btn.width, btn.height), _mSelectItemData);
                    });

                    break;
                }
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
                {
                    break;
                }

            case POINTER_INFO.INPUT_EVENT.MOVE:
                {
                    break;
                }
            default:
                break;
        }
    }

    //handle the scroll list input
    private void OnScrollListInput(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.DRAG:
                _mNeedLateUpdate = true;
                break;
            case POINTER_INFO.INPUT_EVENT.NO_CHANGE:
                break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                break;
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
                {
                    break;
                }
        }
    }
    //buy the items
    private void OnClickBuyBtn(IUIObject obj)
    {
        if (null == _mSelectItemData)
        {
            return;
        }
        // Events from any object whose name differs from the buy button's are ignored.
        if (obj.name != _mBuyBTN.name)
        {
            return;
        }
        // Requests one unit of the selected item's LogicID for the current sea area. The click
        // sound plays even when no item data is attached.
        if (null != _mSelectItemData.MItemData)
        {
            int tSeaAeraID = Globals.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
            NetSender.Instance.RequestBuyItem (tSeaAeraID, 
                                               _mSelectItemData.MItemData.BasicData.LogicID, 1);
        }
        Globals.Instance.MSoundManager.PlaySoundEffect ("Sounds/UISounds/Button");
    }

    private void OnClickFlushBtn(IUIObject obj)
    {
        if (obj.name != _mFlushBTN.name)
        {
            return;
        }
        int tSeaAreaID = Globals.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;

        // Asks for the black market refresh for the current sea area. Nothing here rebuilds the
        // grid.
        NetSender.Instance.RequestBlackMarketFlushLeftTime(tSeaAreaID, 0);
        Globals.Instance.MSoundManager.PlaySoundEffect ("Sounds/UISounds/Button");
    }
}
