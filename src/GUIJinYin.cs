/*
 * Treasure draw window, plus the small scroll-list helper it uses for its logs. CreateUI builds
 * the prize grid from the server's initial data, placing each prize by its 1-based position, and
 * fills the global log list. The count toggles choose how many prizes a draw takes: 1, 10 or 50. A
 * click sends the draw request and starts per-frame random highlighting in Update. CreateResult
 * marks the result as received and restarts the timer; Update then highlights the real prize slots
 * and appends the personal log. TScrollList clones a hidden template per row, writes split text
 * into named children and reports row clicks by index.
 */
using UnityEngine;
using System.Collections.Generic;
using sg;


/// <summary>
/// Lottery panel. A draw request sets isCanRandom and CreateResult sets it again; Update then
/// shuffles highlights until the one-second timer runs out, and only then shows the server's
/// result.
/// </summary>
public class GUIJinYin : GUIWindowForm
{
    #region UI
    public TScrollList tScrollList;
    public TScrollList tScrollList1;
    public PackageItemIcon[] itemIconList;
    public UIButton randomButton;
    public UIButton bangBtn;
    public SpriteText lableSearch;
    public UIStateToggleBtn[] stateToggleBtnList;
    #endregion

    #region member
    /// <summary>
    /// True from the click until the result is displayed; while it is true, Update animates and the
    /// count toggles refuse changes.
    /// </summary>
    private bool isCanRandom = false;
    /// <summary>
    /// Set only by CreateResult, once the server result has arrived; Update waits for it before
    /// ending the animation.
    /// </summary>
    private bool isRev = false;
    /// <summary>
    /// Seconds of animation left. CreateResult resets it to one, so the real result appears on the
    /// first frame after one second has passed since it arrived.
    /// </summary>
    private float randomDur = 1.0f;

    /// <summary>
    /// Prizes per draw, taken from the selected toggle: 1, 10 or 50.
    /// </summary>
    private int randomNum = 1;

    #endregion
    //--------------------------------------------------------------------------------
    #region interface

    public GUIJinYin()
    {
    }

    public override void InitializeGUI()
    {
        // Guarded by _mIsLoaded so the camera parenting and delegates are set up only once.
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;
        transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        GUILevel = 15;
		((AutoSpriteControlBase)randomButton).SetValueChangedDelegate(OnRandomClick);
		bangBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        // Each toggle stores its own index in Data, which OnStateToggleClick casts back. The first
        // toggle is selected by calling the handler directly, which sets randomNum to 1.
        for (int i = 0; i < stateToggleBtnList.Length;i++ )
            {
			((AutoSpriteControlBase)stateToggleBtnList[i]).SetValueChangedDelegate(OnStateToggleClick);
			((AutoSpriteControlBase)stateToggleBtnList[i]).Data = i;
                if (i == 0)
                {
                    OnStateToggleClick(stateToggleBtnList[i]);
                }
            }
    }

    public void CreateUI()
    {
        GS2C_TreasureIsland_Initial_Res res = GameDataManager.GetServerData<GS2C_TreasureIsland_Initial_Res>();
        ItemConfig mItemConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>();
        // Each prize goes into the icon slot at prizePosition - 1, so position 3 fills
        // itemIconList[2]. The loop stops at the first entry whose list index or slot lies past
        // the icon array, and skips entries whose item id is missing from the item config.
        for (int i = 0; i < res.treasureDics.Count; i++)
        {
            if (i >= itemIconList.Length) break;
            if (res.treasureDics[i].prizePosition-1 >= itemIconList.Length) break;
            ItemConfig.ItemElement itemInfo = null;
            mItemConfig.GetItemElement(res.treasureDics[i].itemId, out itemInfo);
            if (itemInfo == null) continue;

            PackageItemIcon item = itemIconList[res.treasureDics[i].prizePosition - 1];
			// The animation is played only if the sprite has one named after the item's icon.
			if (item.Icon.GetAnim(itemInfo.Icon) != null)
			item.Icon.PlayAnim(itemInfo.Icon);
            // The label reads as color prefix, item name, "X" and formatted count; the separate
            // count text is cleared because the amount is already in the name.
            item.Name.Text = PackageUnit.GetItemDataNameColor(res.treasureDics[i].quality) + Singleton<Globals>.Instance.MDataTableManager.GetWordText(itemInfo.NameID) + "X" + HelpUtil.GetMoneyFormattedText(res.treasureDics[i].itemNum); ;
            item.Count.Text = "";
        }
        /*list1*/
        tScrollList1.ClearList(true);
        // For each global log, the first prize whose position equals the log's hit id supplies the
        // text, and a log that matches no prize adds no row. The ';' separator together with
        // isOther true puts the role name in Lable0 and the prize text in Lable1.
        for (int i = 0; i < res.treasureGlobalLogs.Count; i++)
            {
            for (int j = 0; j < res.treasureDics.Count; j++)
	                    {
            ItemConfig.ItemElement itemqiu1 = null;
            mItemConfig.GetItemElement(res.treasureDics[j].itemId, out itemqiu1);
            if (itemqiu1 == null) continue;

            if (res.treasureDics[j].prizePosition == res.treasureGlobalLogs[i].hitPrizeId)
            {
                string str1 = res.treasureGlobalLogs[i].roleName + ";" + PackageUnit.GetItemDataNameColor(res.treasureDics[j].quality) + Singleton<Globals>.Instance.MDataTableManager.GetWordText(itemqiu1.NameID) + "X" + HelpUtil.GetMoneyFormattedText(res.treasureDics[j].itemNum); ;
                tScrollList1.AddItem(str1, true);
                break;
            }
        }
        }
        tScrollList1.ScrollToTop();

        // Shows the owned count of one fixed item id; CreateResult and the temp-pack close handler
        // refresh it the same way.
        lableSearch.Text = "" + ItemDataManager.Instance.GetItemNumById(1899000001);
    }

    public void CreateResult()
    {
        // Marks the result as arrived; Update keeps shuffling for one more second before showing
        // it.
        isCanRandom = true;
        randomDur = 1.0f;
        isRev = true;
        lableSearch.Text = "" + ItemDataManager.Instance.GetItemNumById(1899000001);
    }

    /// <summary>
    /// Called when the draw request is refused: no result comes, so the animation stops and the
    /// draw button and count toggles work again.
    /// </summary>
    public void CancelDraw()
    {
        isCanRandom = false;
        isRev = false;
        // An empty list unchecks, clears and unhighlights every icon.
        RandomIcon(new List<int>());
    }

    public void RandomIcon(List<int> list)
    {
        // Counts how often each slot index appears, since a multi-prize draw can hit the same slot
        // more than once. For example [3, 3, 7] shows 2 on icon 3 and 1 on icon 7.
        Dictionary<int, int> dic = new Dictionary<int, int>();
            foreach( int index in list)
            {
                    if (dic.ContainsKey(index))
                    {
                        dic[index]++;
                    }
                    else
                    {
                        dic.Add(index, 1);
                    }
            }

        // Every icon is reset first, so only the slots in this call's list stay highlighted;
        // indices at or past the icon count are never reached by this loop.
        for (int i = 0; i < itemIconList.Length; i++)
        {
            PackageItemIcon item = itemIconList[i];
            item.OwnBtn.Checked = false;
            item.Count.Text = "";
            item.SetItemHighLight(false);
            if (dic.ContainsKey(i))
            { 
                item.OwnBtn.Checked = true;
                item.Count.Text = "" + dic[i];
                item.SetItemHighLight(true, 1);
            }
        }
    }

    #endregion
    //--------------------------------------------------------------------------------
    #region Event handler
    private void OnRandomClick(IUIObject obj)
    {
        // Ignored while a draw is running. Clearing isRev makes Update wait for CreateResult
        // before ending. randomDur is not reset here, so the shuffle continues until CreateResult
        // restarts the timer.
        if (!isCanRandom)
        {
            isRev = false;
            isCanRandom = true;
            NetSender.Instance.C2GS_TreasureIsland_Lottery_Req(randomNum);
        }


    }

	private void OnStateToggleClick(IUIObject obj)
    {
		UIStateToggleBtn btn = (UIStateToggleBtn)obj;
        if (btn == null || btn.Data == null)
        {
            return;
        }
        int curState = (int)btn.Data;
        // During a draw the clicked toggle is set back to state 0, and randomNum keeps its
        // previous value.
        if (isCanRandom) //正在抽的时候开关按钮失效
        {
            stateToggleBtnList[curState].SetState(0);
            return;
        }
        // Only the clicked toggle ends in state 1. Index 1 selects 10 prizes, index 2 selects 50,
        // and any other index selects 1.
        for (int i = 0; i < stateToggleBtnList.Length; i++)
        {
            if (i != curState)
            {
                stateToggleBtnList[i].SetState(0);
            }
            else
            {
                stateToggleBtnList[i].SetState(1);
                if (curState == 1)
                {
                    randomNum = 10;
                }
                else if (curState == 2)
                {
                    randomNum = 50;
                }
                else
                {
                    randomNum = 1;
                }
            }
        }
    }

    private void Update()
    {
        if (isCanRandom)
        {
            // Counts down every frame from the click on, but the animation ends only once the
            // result flag is set and the timer has run out.
            randomDur -= Time.deltaTime;
            List<int> list = new List<int>();
        
            if (randomDur < 0 && isRev)
            {
                isCanRandom = false;
                GS2C_TreasureIsland_Lottery_Res res = GameDataManager.GetServerData<GS2C_TreasureIsland_Lottery_Res>();
                GS2C_TreasureIsland_Initial_Res Initialres = GameDataManager.GetServerData<GS2C_TreasureIsland_Initial_Res>();
                for (int i = 0; i < res.prizeId.Count; i++)
                {
                    // prizeId is 1-based, so prizeId 5 highlights itemIconList[4]. A value below 1
                    // is logged and mapped to slot 0.
                    int index = res.prizeId[i] - 1;
                    if (index < 0)
                    {
                        Debug.LogError("res.prizeId[i] = " + res.prizeId[i]);
                        index = 0;
                    }
                    list.Add(index);
                }
                ItemConfig _mItemConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>();
                // Appends one row per personal log entry as name, ':' and formatted amount;
                // entries with unknown item ids add no row.
                for (int i = 0; i < res.treasureLogs.Count; i++)
                {
                    int itemid = res.treasureLogs[i].itemName;
                    ItemConfig.ItemElement _ItemObj = null;
                    _mItemConfig.GetItemElement(itemid, out _ItemObj);
                    if (_ItemObj == null) continue;
                    string str = Singleton<Globals>.Instance.MDataTableManager.GetWordText(_ItemObj.NameID) + ":" + HelpUtil.GetMoneyFormattedText(res.treasureLogs[i].itemNum);;
                    UIListItemContainer container = tScrollList.AddItem(str, true);
                    Transform jiangt = container.gameObject.transform.FindChild("Slider");
                    // The newest row's Slider child is placed at z -1 and every older row's at z
                    // 3, giving the last entry a different depth from the rest.
                    if (i == res.treasureLogs.Count - 1)
                    {
                        jiangt.localPosition = new Vector3(jiangt.localPosition.x, jiangt.localPosition.y, -1);
                    }
                    else
                    {
                        jiangt.localPosition = new Vector3(jiangt.localPosition.x, jiangt.localPosition.y, 3);
                    }
                }
                // Keeps at most 30 rows by dropping the oldest from the top.
                while (tScrollList.Count > 30)
                {
                    tScrollList.RemoveAt(0);
                }
                // When the temp pack popup opens, the item count label is refreshed again once it
                // closes.
                if (GUITempPack.CheckTempPackToPopup())
                {
                    GUITempPack.onCloseEvent = () =>
                    {
                        lableSearch.Text = "" + ItemDataManager.Instance.GetItemNumById(1899000001);
                    };
                }

            }
            else
            {
                // Before the result arrives, each frame highlights randomNum random slots in
                // 0..19, because the integer Random.Range excludes its upper bound; repeated picks
                // show as counts.
                for (int i = 0; i < randomNum; i++)
                {
                    int index = Random.Range(0, 20);
                    list.Add(index);
                }
            }
            // Runs in both branches: random picks during the shuffle, and the real prize slots on
            // the final frame.
            RandomIcon(list);
            
        }
    }

    public void GetCorl()
    {
    }

    #endregion
}


/// <summary>
/// Wrapper over a UIScrollList found among its children; it builds rows by cloning the itemPfb
/// template.
/// </summary>
public class TScrollList : MonoBehaviour
{
    public delegate void OnItemsClickDel(int index,IUIObject obj);

    public GameObject itemPfb;

	/// <summary>
	/// Static, so one selected check button is shared by every TScrollList; selecting a row in one
	/// list unchecks the previous selection in any other.
	/// </summary>
	private static UICheckButton checkBtn = null;

    private UIScrollList scrollList;

    /// <summary>
    /// Set only by AddItems; rows added directly through AddItem use whichever callback was set
    /// last.
    /// </summary>
    private OnItemsClickDel OnItemsClick;

    private void Awake()
    {
        if (scrollList == null)
        {
            scrollList = this.GetComponentInChildren<UIScrollList>();
             
        }
        if (itemPfb != null)
        {
            // The template is deactivated so it never shows as a row itself; AddItem activates
            // each clone.
            itemPfb.SetActiveRecursively(false);
        }
    }

    public void ClearList(bool destroy)
    {
        scrollList.ClearList(destroy);
    }

    public void ScrollToTop(int pos = 0)
    {
        scrollList.ScrollPosition = pos;
        scrollList.UpdateCamera();
    }

	public UIListItemContainer AddItem<T>(T str, bool isOther = false)
    {
        // Returns null when no template is assigned.
        if (itemPfb == null)
        {
            return null;
        }
        GameObject item = (GameObject)Instantiate(itemPfb);
        if (item != null)
        {
            item.SetActiveRecursively(true);
			UIListItemContainer container = item.GetComponent<UIListItemContainer>();
			if (container == null)
				container = item.AddComponent<UIListItemContainer>();
            if (str is string)
            {
                string strr = str as string;
                // Non-string values add a row without label text. Strings are split on ',' or,
                // when isOther is true, on ';', and part i goes to the child named "Lable" + i.
                // For example "Ann;Gold X5" sets Lable0 to Ann and Lable1 to Gold X5; parts
                // without a matching child are dropped.
                string[] strs = strr.Split(',');
                if (isOther)
                    strs = (str as string).Split(';');
                for (int i = 0; i < strs.Length; i++)
                {
                    Transform tf = item.transform.FindChild("Lable" + i);
                    if (tf != null)
                    {
                        SpriteText tx = tf.GetComponent<SpriteText>();
                        if (tx != null)
                        {
                            tx.Text = strs[i];
                        }
                    }
                }
            }

            // Each button receives the row's index, which is the list count before this row is
            // added. find is set only by check buttons, so a row without them runs both the
            // plain-button and the radio-button searches.
            bool find = false;
            UICheckButton[] btns = item.GetComponentsInChildren<UICheckButton>();
            for (int i = 0; i < btns.Length; i++)
            {
                btns[i].SetValueChangedDelegate(OnClick);
				btns[i].Data = scrollList.Count;
                find = true;
            }

			if (!find)
			{
				UIButton[] btns1 = item.GetComponentsInChildren<UIButton>();
				for (int i = 0; i < btns1.Length; i++)
				{
					btns1[i].SetValueChangedDelegate(OnClick);
					btns1[i].Data = scrollList.Count;
				}
			}

			if (!find)
			{
				UIRadioBtn[] btns2 = item.GetComponentsInChildren<UIRadioBtn>();
				for (int i = 0; i < btns2.Length; i++)
				{
					btns2[i].SetValueChangedDelegate(OnClick);
					btns2[i].Data = scrollList.Count;
				}
			}

            if (container != null)
            {
                scrollList.AddItem(container);
                scrollList.ScrollPosition = scrollList.Count - 1;
				scrollList.UpdateCamera();

                return container;
            }


        }
        return null;
    }

    public void AddItems<T>(T[] strs, OnItemsClickDel onClick = null)
    {
        // Replaces the click callback, clears any existing rows, adds the new ones and then
        // scrolls back to the top.
        OnItemsClick = onClick;
        if (scrollList != null)
        {
            if (scrollList.Count > 0)
            {
                ClearList(true);
            }
        }
        for (int i = 0; i < strs.Length; i++)
        {
            AddItem(strs[i]);
        }
        scrollList.ScrollPosition = 0;
    }
    
    public bool RemoveAt(int index)
    {
        // The removed row is destroyed; the method returns true in every case.
        scrollList.RemoveItem(index, true);
        return true;
    }

    public int Count
    {
        get
        {
            return scrollList.Count;
        }
    }

    public void SetEffect(int effect = 0)
    {
        // Alternates row backgrounds: the first sprite of odd rows becomes fully transparent and
        // that of even rows opaque. Stops at the first row with no sprite, leaving later rows
        // unchanged.
        for (int i = 0; i < scrollList.Count; i++)
        {
            IUIListObject container = scrollList.GetItem(i);
            AutoSpriteBase[] mSpriteList = container.transform.GetComponentsInChildren<AutoSpriteBase>(true);

            if (mSpriteList == null || mSpriteList.Length == 0)
                return;

            AutoSpriteBase mSprite = mSpriteList[0];
            if (mSprite != null)
            {
                if (i % 2 == 1)
                {
                    mSprite.Color = new Color(1, 1, 1, 0);
                }
                else
                {
                    mSprite.Color = new Color(1, 1, 1, 1);
                }
            }
        }
    }

    private void OnClick(IUIObject obj)
    {
        AutoSpriteControlBase btn = obj as AutoSpriteControlBase;
        if (btn.Data == null)
        {
            return;
        }

		// Unchecks the previous selection and hides its background if its alpha is exactly 0.9.
		// The clicked row's check button then becomes the selection, and its background is shown
		// at alpha 0.9 if it was hidden.
		if (checkBtn != null) 
		{
			checkBtn.Checked = false;
            if (checkBtn.color.a == 0.9f)
            {
                checkBtn.Color = new Color(1, 1, 1, 0);//background
            }
		}
		checkBtn = btn.transform.GetComponentInChildren<UICheckButton>();
		if (checkBtn != null) 
		{
			checkBtn.Checked = true;
            if (checkBtn.color.a == 0)
            {
                checkBtn.Color = new Color(1, 1, 1, 0.9f);//background
            }
		}
       
        // Passes the row index stored in Data to the callback set by AddItems.
        if (OnItemsClick != null)
        {
            OnItemsClick((int)btn.Data, obj);
        }
    }
}
