/*
 * Implements a paged, searchable faction list. GUIArmyGroup requests list pages of 20 through
 * NetSender. The reply is fed in through UpdateData or FillGroupList, which wraps each Faction in
 * a GroupItemData row holding that row's widgets. Controls are shown or hidden by moving them
 * along z rather than by enabling or disabling them. _mIsClear decides whether a reply replaces
 * the list or extends it, and _mIsRefreshNewItem stops repeated page requests while scrolling.
 * _mFactionId holds the faction ids the player has applied to, and _mAddItem remembers the row
 * whose join button was last pressed so SetApplyingShow can mark it.
 */
using System.Collections.Generic;
using UnityEngine;
using sg;

/// <summary>
/// One row of the group list: the widgets found on the row prefab plus the Faction it displays.
/// Every Get method reads straight from that Faction, so SetGroupData must be called before any of
/// them.
/// </summary>
public class GroupItemData
{
    public UIListItemContainer _mUIListContainer;
    public PackedSprite _mPsSelectedBg;
    public SpriteText _mTxtName;
    public SpriteText _mTxtLevel;
    public SpriteText _mTxtCount;
    public SpriteText _mTxtOwner;
    public PackedSprite _mTxtApplying; 
    public UIButton _mBtnJoin;
    public UIButton _mBtnCheck;
    public UIButton _mBtnBg;
    /// <summary>
    /// Set true once the player has applied to this faction. It decides whether a selected row
    /// shows the join button or the applying text.
    /// </summary>
    public bool _mIsApplying = false;

    private Faction groupData;

    /// <summary>
    /// This and the next three setters keep x, set y to 0, and move z to 10 for true and to -4 for
    /// false; the selected background uses -3 instead of -4. Elsewhere in this document, false is
    /// passed to bring a control up on the selected row and true to push it back.
    /// </summary>
    public void SetTxtApplyingVisiable(bool _mVisiable)
    {
        _mTxtApplying.transform.localPosition = _mVisiable ? new Vector3(_mTxtApplying.transform.localPosition.x, 0, 10.0f)
                                                           : new Vector3(_mTxtApplying.transform.localPosition.x, 0, -4.0f);
    }

    public void SetBtnJoinVisiable(bool _mVisiable)
    {
        _mBtnJoin.transform.localPosition = _mVisiable ? new Vector3(_mBtnJoin.transform.localPosition.x, 0, 10.0f)
                                                       : new Vector3(_mBtnJoin.transform.localPosition.x, 0, -4.0f);
    }

    public void SetBtnCheckVisiable(bool _mVisiable)
    {
        _mBtnCheck.transform.localPosition = _mVisiable ? new Vector3(_mBtnCheck.transform.localPosition.x, 0, 10.0f)
                                                        : new Vector3(_mBtnCheck.transform.localPosition.x, 0, -4.0f);
    }

    public void SetSelectBgVisiable(bool _mVisiable)
    {
        _mPsSelectedBg.transform.localPosition = _mVisiable ? new Vector3(_mPsSelectedBg.transform.localPosition.x, 0, 10.0f)
                                                            : new Vector3(_mPsSelectedBg.transform.localPosition.x, 0, -3.0f);
    }

    public void SetGroupData(object _mData)
    {
        // The cast throws InvalidCastException if anything other than a Faction is passed.
        groupData = (Faction)_mData;
    }

    public string GetGroupName()
    {
        // These getters dereference nested parts of the Faction, so a null factionBase,
        // factionDegree or factionBulletin throws here.
        return groupData.factionBase.factionName;
    }

    public int GetGroupLevel()
    {
        return groupData.factionDegree.factionDegree;
    }
    
    public int GetGroupCurrentCount()
    {
        return groupData.factionCurrentNumber;
    }

    public int GetGroupMaxCount()
    {
        return groupData.factionDegree.factionMaxNumber;
    }

    public string GetGroupOwner()
    {
        return groupData.factionBase.factionRoleName;
    }

    public int GetGroupId()
    {
        return groupData.factionId;
    }

    public string GetGroupNotice()
    {
        return groupData.factionBulletin.factionBulletin;
    }
}

public class GUIArmyGroup : GUIWindowForm
{
    public UIButton _mBtnSearchGroup;
    public UIButton _mBtnCreateGroup;

    public SpriteText _mTxtGroupListTitle;
    public UITextField _mTxtSearchGroupName;

    public UIScrollList _mListGroupItemData;
    public GameObject _mGroupListItem;
    public GameObject _mGroupListItemUIContainer;
    public UIButton _mBtnCloseGroup;

    /// <summary>
    /// Rows are kept only in the scroll list; this list is never filled in this class.
    /// </summary>
    private List<GroupItemData> _mGroupItemList = new List<GroupItemData>();
    private GroupItemData _mCurrentSelectedItem_group;
    /// <summary>
    /// Faction ids the player has applied to. SetFactionId replaces the whole list reference.
    /// </summary>
    private List<int> _mFactionId = new List<int>();
    public GroupItemData _mAddItem;
    /// <summary>
    /// Cleared after a scroll-triggered page request so the same scroll end does not request again.
    /// Nothing in this class sets it back to true.
    /// </summary>
    public bool _mIsRefreshNewItem = true;
    /// <summary>
    /// True makes FillGroupList empty the list before adding rows. A search sets it to true, and
    /// scroll paging sets it to false.
    /// </summary>
    public bool _mIsClear = true;

    public override void InitializeGUI()
    {
        if (_mIsLoaded)
            return;

        _mIsLoaded = true;

        GUILevel = 13;

        _mBtnSearchGroup.SetValueChangedDelegate(ButtonDelegate);
        _mBtnCreateGroup.SetValueChangedDelegate(ButtonDelegate);
        _mBtnCloseGroup.SetValueChangedDelegate(ButtonDelegate);

        _mListGroupItemData.SetScrollChangeDelegate(GroupItemListDelegate);
        
        string groupTitle = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500007);
        string levelTitle = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500008);
        string countTitle = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500009);
        string ownerTitle = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500010);

        // The fixed spaces and the tab line the four column titles up with the row text fields.
        _mTxtGroupListTitle.Text = groupTitle + "     " + levelTitle + "  " + countTitle + "\t  " + ownerTitle;

        // Requests the first page: no name filter, starting at record 0, with 20 as the limit.
        RequestFillGroupList(string.Empty, 0, 20);
    }

    public void GroupItemListDelegate(float curPos)
    {
        // Paging fires only at the scroll end (curPos >= 1), when the row count is a multiple of
        // 20, and while _mIsRefreshNewItem allows it. For example, 40 rows request start 40 with
        // limit 60. A short page such as 35 rows stops further requests.
        if (curPos >= 1 && (_mListGroupItemData.Count % 20 == 0) && _mIsRefreshNewItem)
        {
          _mIsClear = false;

          // If the search field still holds the word-table placeholder text, the page is requested
          // with an empty name instead of the placeholder.
          if (_mTxtSearchGroupName.Text.Equals(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500004)))
          {
            RequestFillGroupList(string.Empty, _mListGroupItemData.Count, _mListGroupItemData.Count + 20);
          }
          else
          {
            RequestFillGroupList(_mTxtSearchGroupName.Text, _mListGroupItemData.Count, _mListGroupItemData.Count + 20);
          }

          _mIsRefreshNewItem = false;
        }
    }

    public void UpdateData()
    {
      // Whether this replaces or extends the list depends on _mIsClear at the time of the call.
      FillGroupList(Singleton<Globals>.Instance.MGameDataManager.GetGroupListData());
    }

    public void SetFactionId(List<int> _mId)
    {
      _mFactionId = _mId;
    }

    public bool IsApplying(int _mId)
    {
      foreach (int id in _mFactionId)
      {
        if (id == _mId)
        {
          return true;
        }
      }

      return false;
    }

    void ButtonDelegate(IUIObject _btn)
    {
      if (_mBtnCreateGroup == _btn)
      {
        // The create window opens with an empty setup callback, so nothing is passed to it.
        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUICreateGroup>(delegate(GUICreateGroup gui)
        {
          
        });
      }
      else if (_mBtnSearchGroup == _btn)
      {
          _mIsClear = true;
          // A search sends the field text as it is, even when it is the placeholder, and restarts
          // at record 0.
          RequestFillGroupList(_mTxtSearchGroupName.Text, 0, 20);
      }
      else if (_mBtnCloseGroup == _btn)
      {
          base.Close(true);
      }

      // The click sound plays for any sender, even one matching none of the three buttons.
      Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    void GroupListItemButtonDelegate(IUIObject _btn)
    {
      // FillGroupListData stores each row's GroupItemData in its buttons' Data, which is how the
      // clicked row is found. The cast requires the sender to implement IEZDragDrop.
      GroupItemData t_data = (GroupItemData)((IEZDragDrop)_btn).Data;

      if(_btn == t_data._mBtnJoin){
        RequestJoinGroup(t_data.GetGroupId());
        // The row is remembered so SetApplyingShow can update it later.
        _mAddItem = t_data;
      }
      else if(_btn == t_data._mBtnCheck){
        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIArmyGroupNotice>(delegate (GUIArmyGroupNotice gui) {
          gui.UpdateData(t_data.GetGroupName(), t_data.GetGroupNotice());
        });
      }
      else if(_btn == t_data._mBtnBg){
        // With no selection, only the clicked row is selected. With a different row selected, that
        // row's background and buttons are pushed back with true first. Clicking the current row
        // again changes nothing on screen.
        if(_mCurrentSelectedItem_group == null){
          SetSelectVisiable(t_data, t_data._mIsApplying);
        }
        else if(_mCurrentSelectedItem_group != t_data){
          _mCurrentSelectedItem_group.SetSelectBgVisiable(true);
          _mCurrentSelectedItem_group.SetBtnJoinVisiable(true);
          _mCurrentSelectedItem_group.SetBtnCheckVisiable(true);
          SetSelectVisiable(t_data, t_data._mIsApplying);
        }

        _mCurrentSelectedItem_group = t_data;
      }

      Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    /// <summary>
    /// _mAddItem is null until a Join button has been pressed, so this must follow a join click. It
    /// leaves the row in the same state InitApplying gives an applied faction: applying text up and
    /// join button pushed back.
    /// </summary>
    public void SetApplyingShow()
    {
      _mAddItem.SetTxtApplyingVisiable(false);
      _mAddItem.SetBtnJoinVisiable(true);
      _mAddItem._mIsApplying = true;
    }

    public void RequestJoinGroup(int factionId)
    {
      NetSender.Instance.RequestFactionApplyAdd(factionId);
    }

    /// <summary>
    /// The background and check button are brought up. An applying row then also gets its applying
    /// text up and its join button back; a non-applying row gets its join button up and its text
    /// back.
    /// </summary>
    private void SetSelectVisiable(GroupItemData t_data, bool _mIsVisiable)
    {
      t_data.SetSelectBgVisiable(false);
      t_data.SetBtnJoinVisiable(_mIsVisiable);
      t_data.SetBtnCheckVisiable(false);

      t_data.SetTxtApplyingVisiable(!_mIsVisiable);
    }

    private void RequestFillGroupList(string factionName, int startRecordNo, int limitRecordNum)
    {
      // Both numbers go to NetSender unchanged.
      NetSender.Instance.RequestFactionGetAllFaction(factionName, startRecordNo, limitRecordNum);
    }

    public void FillGroupList(List<Faction> _mList)
    {
      if (_mIsClear)
      {
        // The selection is reset because the previously selected row is no longer in the list.
        _mListGroupItemData.ClearList(true);
        _mCurrentSelectedItem_group = null;
      }

      for (int i = 0; i < _mList.Count; i++)
      {
        FillGroupListData(_mList[i], _mListGroupItemData);
      }
    }

    public void InitApplying(GroupItemData item)
    {
      // Only rows whose faction id is in _mFactionId are changed. Other rows keep the state
      // FillGroupListData gave them.
      if (_mFactionId.Count > 0 && _mFactionId != null)
      {
        bool _mIsApplying = IsApplying(item.GetGroupId());
        if (_mIsApplying)
        {
          item.SetTxtApplyingVisiable(!_mIsApplying);
          item.SetBtnJoinVisiable(_mIsApplying);
          item._mIsApplying = _mIsApplying;
        }
      }
    }

    /// <summary>
    /// Builds one row. It copies the prefab, finds its named children (each must exist), binds the
    /// Faction and pushes every control back. It then points each button's Data at the row, fills
    /// the texts and wires the buttons. Finally it wraps the row in a copied container, adds it to
    /// the list and applies any applying state.
    /// </summary>
    public void FillGroupListData(object group, UIScrollList _scrollList)
    {
      GameObject tmp = (GameObject)GameObject.Instantiate(_mGroupListItem);
      GroupItemData ItemData = new GroupItemData();
      ItemData._mPsSelectedBg = tmp.transform.Find("SelectedBg").GetComponent<PackedSprite>();
      ItemData._mTxtName = tmp.transform.Find("NameText").GetComponent<SpriteText>();
      ItemData._mTxtLevel = tmp.transform.Find("LevelText").GetComponent<SpriteText>();
      ItemData._mTxtCount = tmp.transform.Find("CountText").GetComponent<SpriteText>();
      ItemData._mTxtOwner = tmp.transform.Find("OwnerText").GetComponent<SpriteText>();
      ItemData._mTxtApplying = tmp.transform.Find("GroupApplyingText").GetComponent<PackedSprite>();
      ItemData._mBtnJoin = tmp.transform.Find("JoinGroupBtn").GetComponent<UIButton>();
      ItemData._mBtnCheck = tmp.transform.Find("CheckGroupBtn").GetComponent<UIButton>();
      ItemData._mBtnBg = tmp.transform.Find("BgBtn").GetComponent<UIButton>();

      ItemData.SetGroupData(group);

      ItemData.SetSelectBgVisiable(true);
      ItemData.SetBtnJoinVisiable(true);
      ItemData.SetBtnCheckVisiable(true);

      ItemData._mBtnJoin.Data = ItemData;
      ItemData._mBtnCheck.Data = ItemData;
      ItemData._mBtnBg.Data = ItemData;

      ItemData._mTxtName.Text = ItemData.GetGroupName();
      ItemData._mTxtLevel.Text = ItemData.GetGroupLevel().ToString();
      // Shows current over maximum members, for example 12 and 30 produce "12/30".
      ItemData._mTxtCount.Text = ItemData.GetGroupCurrentCount().ToString() + "/" + ItemData.GetGroupMaxCount().ToString();
      ItemData._mTxtOwner.Text = ItemData.GetGroupOwner();

      ItemData._mBtnJoin.SetValueChangedDelegate(GroupListItemButtonDelegate);
      ItemData._mBtnCheck.SetValueChangedDelegate(GroupListItemButtonDelegate);
      ItemData._mBtnBg.SetValueChangedDelegate(GroupListItemButtonDelegate);

      // The first row added to an empty list, including right after ClearList, starts selected.
      // When a page is appended to a non-empty list, the existing selection stays.
      if (_scrollList.Count == 0)
      {
        ItemData.SetSelectBgVisiable(false);
        ItemData.SetBtnJoinVisiable(false);
        ItemData.SetBtnCheckVisiable(false);
        _mCurrentSelectedItem_group = ItemData;
      }

      ItemData._mUIListContainer = ((GameObject)GameObject.Instantiate(_mGroupListItemUIContainer)).GetComponent<UIListItemContainer>();

      ItemData._mUIListContainer.MakeChild(tmp);
      // The applying text starts pushed back. InitApplying below may bring it up for factions the
      // player already applied to.
      ItemData.SetTxtApplyingVisiable(true);
      _scrollList.AddItem(ItemData._mUIListContainer);

      InitApplying(ItemData);
    }
}
