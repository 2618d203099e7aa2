/*
 * Runs a window with two switchable lists, the player's friends and a paged list of nearby
 * players, plus a detail panel for the selected row. InitializeGUI wires the window buttons once.
 * UpdateData rebuilds a list from records held by the game data manager, and FillItemData creates
 * one row per record. It stores the row's FriendItemData as the Data of each of the row's buttons,
 * so FriendItemBtnDelegate can recover the row from the clicked button. Each list keeps its own
 * selected row, and whichever list is active decides which selection the detail panel and
 * ship-info button use.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class GUIFriend : GUIWindowForm
{
    public GameObject FriendsListItem;
    public GameObject FriendsListItemUIContainer;
    public GameObject m_friendAttrParent;
    public UIScrollList m_friendsList;
    public UIScrollList m_nearbyList;

    public UIButton m_generalInfoBtn;
    public UIButton m_fightBtn;
    public UIButton m_shipInfoBtn;

    public PackedSprite m_avatar;
    public SpriteText m_playerName;
    public SpriteText m_playerSimpleInfo;

    public UIButton m_addFriendBtn;
    public UIButton m_nearFriendBtn;
    public SpriteText m_title;

    public GUIAddFriendDlg m_addFriendDlg;

    public SpriteText m_loadingNearbyListPrompt;
    public UIButton m_loadMoreNearbyFriend;
    

    /// <summary>
    /// Row data in the same order the rows were added to m_friendsList; DeleteFriendItem and the
    /// add-friend check search it.
    /// </summary>
    private List<FriendItemData> m_friendsData = new List<FriendItemData>();
    private List<FriendItemData> m_nearbyData = new List<FriendItemData>();
    /// <summary>
    /// One selection per list, so switching lists restores that list's last selected row in the
    /// detail panel.
    /// </summary>
    private FriendItemData m_currentSelectedItem_friend;
    private FriendItemData m_currentSelectedItem_nearby;

    /// <summary>
    /// Set before the first nearby request and not cleared anywhere in this class, so repeated
    /// switches to the nearby list do not send the request again.
    /// </summary>
    private bool m_sendingNearbyPlayerReq = false;
    /// <summary>
    /// Page index of nearby players; load-more increments it before requesting, and
    /// FillNearbyFriendData overwrites it with the page actually filled.
    /// </summary>
    private int m_currentNearbyIndex = 1;
    private int m_currentNearbyPageFriendNum = 0;

    /// <summary>
    /// Role id of the player whose ship info was last requested, written just before the request is
    /// sent.
    /// </summary>
    public int s_iPlayerId = -1;

    /// <summary>
    /// When set, an open chat window is closed on initialization, and Close reopens chat and clears
    /// the flag.
    /// </summary>
    public static bool smOpenGUIChatWhenClose = false;

    public override void InitializeGUI()
    {
        // Guard so that wiring delegates and setting texts happen only once even if InitializeGUI
        // is called again.
        if (_mIsLoaded)
            return;

        _mIsLoaded = true;

        m_generalInfoBtn.SetValueChangedDelegate(ButtonDelegate);
        m_shipInfoBtn.SetValueChangedDelegate(ButtonDelegate);
        m_fightBtn.SetValueChangedDelegate(ButtonDelegate);
        m_addFriendBtn.SetValueChangedDelegate(ButtonDelegate);
        m_nearFriendBtn.SetValueChangedDelegate(ButtonDelegate);

        GUILevel = 13;

        GUIChatForbiddenListDlg.ReadForbiddenList();

        DataTableManager t_dataTableMgr = Singleton<Globals>.Instance.MDataTableManager;

        m_title.Text = t_dataTableMgr.GetWordText(23500001);
        m_generalInfoBtn.Text = t_dataTableMgr.GetWordText(23500002);
        m_shipInfoBtn.Text = t_dataTableMgr.GetWordText(23500003);
        m_fightBtn.Text = t_dataTableMgr.GetWordText(23500005);
        m_addFriendBtn.Text = t_dataTableMgr.GetWordText(23500006);
        m_nearFriendBtn.Text = t_dataTableMgr.GetWordText(23500007);

        m_addFriendDlg.InitializeGUI();
        // The nearby list starts inactive, so the friends list is the visible one; the toggle
        // below flips both lists together, keeping exactly one of them active.
        m_nearbyList.gameObject.SetActiveRecursively(false);

        m_loadingNearbyListPrompt.Hide(true);
        m_loadMoreNearbyFriend.Hide(true);
        m_loadMoreNearbyFriend.SetValueChangedDelegate(ButtonDelegate);

        if (smOpenGUIChatWhenClose)
        {
            GUIChat t_chat = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIChat>();

             if (t_chat != null)
                 t_chat.Close();
        }
    }

    void ButtonDelegate(IUIObject _btn)
    {
        if (m_addFriendBtn == _btn)
        {
            m_addFriendDlg.SetVisible(true);
        }
        else if (m_nearFriendBtn == _btn)
        {
            DataTableManager t_dataTableMgr = Singleton<Globals>.Instance.MDataTableManager;

            string t_friendListPromptText = t_dataTableMgr.GetWordText(23500001);
            string t_nearbyPromptText = t_dataTableMgr.GetWordText(23500007);

            // The check runs before the lists are flipped below, so the button is relabelled to
            // name the list it will switch back to.
            if (!m_nearbyList.gameObject.active)
            {
                m_nearFriendBtn.Text = t_friendListPromptText;
                m_title.Text = t_nearbyPromptText;
                if (!m_sendingNearbyPlayerReq)
                {
                    m_sendingNearbyPlayerReq = true;
                    RequestNearbyFriendList();
                }

                RefreshPlayerAttr(m_currentSelectedItem_nearby);
            }
            else
            {
                m_nearFriendBtn.Text = t_nearbyPromptText;
                m_title.Text = t_friendListPromptText;

                RefreshPlayerAttr(m_currentSelectedItem_friend);
            }

            m_nearbyList.gameObject.SetActiveRecursively(!m_nearbyList.gameObject.active);
            m_friendsList.gameObject.SetActiveRecursively(!m_friendsList.gameObject.active);
        }
        else if (m_loadMoreNearbyFriend == _btn)
        {
            // Requests the next page. If that page comes back empty, FillNearbyFriendData steps
            // the index back, so a later load-more asks for the same page again.
            m_currentNearbyIndex++;
            RequestNearbyFriendList();
        }
        else if (m_shipInfoBtn == _btn)
        {
            // Uses the selection of whichever list is visible; with no selection nothing is sent.
            FriendItemData t_selectedItem = m_friendsList.gameObject.active ? m_currentSelectedItem_friend : m_currentSelectedItem_nearby;

            if (t_selectedItem != null)
            {
                s_iPlayerId = t_selectedItem.GetRoleId();
                NetSender.Instance.RequestPlayerShortInfo(s_iPlayerId); 
            }
        }
    }

    void RequestNearbyFriendList()
    {
        NetSender.Instance.RequestNearbyList(m_currentNearbyIndex);

        // The loading prompt stays up and load-more stays hidden until FillNearbyFriendData
        // handles the reply.
        m_loadingNearbyListPrompt.Hide(false);
        m_loadMoreNearbyFriend.Hide(true);
    }

    void FriendItemBtnDelegate(IUIObject _btn)
    {
        // The clicked button's Data was set to its row in FillItemData, so the cast recovers which
        // row and which of its buttons fired.
        FriendItemData t_data = (FriendItemData)((IEZDragDrop)_btn).Data;
        if (_btn == t_data.bgBtn)
        {
            // Only the visible list's previous highlight is cleared, leaving the other list's
            // selection untouched.
            if (m_friendsList.gameObject.active)
            {
                if (m_currentSelectedItem_friend != null)
                    m_currentSelectedItem_friend.SetSelectedBgVisible(false);

                m_currentSelectedItem_friend = t_data;
            }
            else
            {
                if (m_currentSelectedItem_nearby != null)
                    m_currentSelectedItem_nearby.SetSelectedBgVisible(false);

                m_currentSelectedItem_nearby = t_data;
            }

            RefreshPlayerAttr(t_data);
        }
        else if (_btn == t_data.chatBtn)
        {
            // The lambda captures the row, so the name is read when the chat window calls back.
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIChat>((gui) => gui.ChatStranger(t_data.GetFriendName()));
        }
        else if (_btn == t_data.forbiddenBtn)
        {
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((dlg) => dlg.SetDialogType(EDialogType.Friend_forbiddeng_ask, t_data.GetFriendName()), EDialogStyle.DialogOkCancel);
        }
        else if (_btn == t_data.deleteBtn)
        {
            // Friend rows confirm a deletion. On nearby rows this button was relabelled in
            // FillItemData and sends an add-friend request instead.
            if (t_data.IsFriendOrNearby())
            {
                Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog( ( dlg ) => dlg.SetDialogType(EDialogType.Friend_delete_ask, t_data.GetFriendName()) 
                                                             ,EDialogStyle.DialogOkCancel );
            }
            else
            {
                bool t_isFriend = false;
                // Matches by name, not role id: a nearby player already in m_friendsData gets
                // error prompt 10022 instead of a request.
                foreach (var item in m_friendsData)
                {
                    if (item.GetFriendName() == t_data.GetFriendName())
                    {
                        t_isFriend = true;
                        break;
                    }
                }

                if (!t_isFriend) NetSender.Instance.RequestAddFriend(t_data.GetFriendName());
                else ErrorCodePrompt(10022);
            }
        }
    }

    /// <summary>
    /// A null row hides the detail panel, for example when a list with no selection is shown.
    /// </summary>
    void RefreshPlayerAttr(FriendItemData _data)
    {
        if (_data == null)
        {
            m_friendAttrParent.SetActiveRecursively(false);
            return;
        }

        _data.SetSelectedBgVisible(true);
        m_friendAttrParent.SetActiveRecursively(true);

        m_friendAttrParent.SetActiveRecursively(true);
        m_playerName.Text = _data.GetFriendName();
        m_avatar.PlayAnim(_data.GetAvatar());

        StringBuilder t_simpleInfo = new StringBuilder();
        // For level 12, ranking 340 and location "X" the text is "Lv.12", a line break, the
        // looked-up label followed by 340, another line break and "X".
        t_simpleInfo.Append("Lv.").Append(_data.GetLevel())
                    .Append("\n").Append(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23500004)).Append(_data.GetArenaRanking())
                    .Append("\n").Append(_data.GetLocation());
        m_playerSimpleInfo.Text = t_simpleInfo.ToString();
    }

    public void UpdateData(bool _friendList, int _pageIndex = 0)
    {
        // The detail panel is hidden before refilling because the rows it was showing are about to
        // be replaced.
        m_friendAttrParent.SetActiveRecursively(false);

        if (_friendList)
        {
            FillFriendData(Singleton<Globals>.Instance.MGameDataManager.GetFriendDataList());
        }
        else
        {
            List<sg.Nearby_Friend_Res> t_nearbyData = Singleton<Globals>.Instance.MGameDataManager.GetNearbyPlayerDataList();
            // Page 0 replaces the nearby list; any other page index appends to it.
            FillNearbyFriendData(t_nearbyData, _pageIndex);
        }
    }

    /// <summary>
    /// Removes the first row with the given role id from both the scroll list and m_friendsData,
    /// and hides the detail panel if that row was selected.
    /// </summary>
    public void DeleteFriendItem(int _roleId)
    {
        foreach (FriendItemData item in m_friendsData)
        {
            if (item.GetRoleId() == _roleId)
            {
                // The loop breaks right after removing the item so that foreach does not continue
                // over the list. The row is also removed from m_friendsData.
                m_friendsList.RemoveItem(item.container, true);
                m_friendsData.Remove(item);
                if (m_currentSelectedItem_friend == item)
                {
                    m_currentSelectedItem_friend = null;
                    m_friendAttrParent.SetActiveRecursively(false);
                }
                break;
            }
        }
    }

    private void FillFriendData(List<sg.Friend_Res> _srcData)
    {
        // A full rebuild: previous rows and their data are discarded before every record is added
        // again.
        m_friendsData.Clear();
        m_friendsList.ClearList(true);
        foreach (sg.Friend_Res item in _srcData)
        {
            FillItemData(item, m_friendsData, m_friendsList, true);
        }
    }

    private void FillNearbyFriendData(List<sg.Nearby_Friend_Res> _srcData, int _pageIndex)
    {
        if (_pageIndex == 0)
        {
            m_nearbyData.Clear();
            m_nearbyList.ClearList(true);
        }

        foreach (sg.Nearby_Friend_Res item in _srcData)
        {
            FillItemData(item, m_nearbyData, m_nearbyList, false);
        }

        // The reply's size and page become the current paging state, whichever page was requested.
        m_currentNearbyPageFriendNum = _srcData.Count;
        m_currentNearbyIndex = _pageIndex;

        m_loadingNearbyListPrompt.Hide(true);
        // Load-more is offered only when exactly 50 rows arrived: 50 rows shows it, 37 rows hides
        // it.
        m_loadMoreNearbyFriend.Hide(!(_srcData.Count == 50));

        if (m_currentNearbyPageFriendNum == 0)
            m_currentNearbyIndex--;
    }

    private void FillItemData(object friend, List<FriendItemData> _itemList, UIScrollList _scrollList, bool _friendOrNearby)
    {
        // Each row comes from the FriendsListItem prefab; the child lookups below expect objects
        // named Avatar, Name, ChatBtn, ForbiddenBtn, DeleteBtn, BgBtn and SelectedBg, and a
        // missing one makes GetComponent fail on null.
        GameObject item = (GameObject)GameObject.Instantiate(FriendsListItem);
        FriendItemData t_dForm = new FriendItemData();
        _itemList.Add(t_dForm);
        
        t_dForm.avatar = item.transform.Find("Avatar").GetComponent<PackedSprite>();
        t_dForm.name = item.transform.Find("Name").GetComponent<SpriteText>();
        t_dForm.chatBtn = item.transform.Find("ChatBtn").GetComponent<UIButton>();
        t_dForm.forbiddenBtn = item.transform.Find("ForbiddenBtn").GetComponent<UIButton>();
        t_dForm.deleteBtn = item.transform.Find("DeleteBtn").GetComponent <UIButton>();
        t_dForm.bgBtn = item.transform.Find("BgBtn").GetComponent<UIButton>();
        t_dForm.selectedBg = item.transform.Find("SelectedBg").GetComponent<PackedSprite>();

        t_dForm.SetFriendData(friend, _friendOrNearby);

        if (!_friendOrNearby)
            t_dForm.deleteBtn.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23500008);

        // Every button carries the same row object as Data, which is how FriendItemBtnDelegate
        // maps a click back to its row.
        t_dForm.chatBtn.Data = t_dForm;
        t_dForm.forbiddenBtn.Data = t_dForm;
        t_dForm.deleteBtn.Data = t_dForm;
        t_dForm.bgBtn.Data = t_dForm;

        t_dForm.SetSelectedBgVisible(false);
        
        // Removing the renderer and filter means the background button draws nothing while the
        // button itself stays on the row.
        GameObject.Destroy(t_dForm.bgBtn.gameObject.GetComponent<MeshRenderer>());
        GameObject.Destroy(t_dForm.bgBtn.gameObject.GetComponent<MeshFilter>());
        t_dForm.avatar.PlayAnim(t_dForm.GetAvatar());
        t_dForm.name.Text = t_dForm.GetFriendName();

        t_dForm.bgBtn.SetValueChangedDelegate(FriendItemBtnDelegate);
        t_dForm.chatBtn.SetValueChangedDelegate(FriendItemBtnDelegate);
        t_dForm.forbiddenBtn.SetValueChangedDelegate(FriendItemBtnDelegate);
        t_dForm.deleteBtn.SetValueChangedDelegate(FriendItemBtnDelegate);

        // The row is parented under a freshly instantiated container, and the container is what
        // the scroll list holds and what DeleteFriendItem later removes.
        t_dForm.container = ((GameObject)Instantiate(FriendsListItemUIContainer, Vector3.zero, Quaternion.identity)).GetComponent<UIListItemContainer>();
        t_dForm.container.MakeChild(item);
        _scrollList.AddItem(t_dForm.container as IUIListObject);
    }

    public static void ErrorCodePrompt(int _code)
    {
        Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(_code);
    }

    public override void Close()
    {
        // The window is closed first, then chat is reopened once if the flag asked for it, with
        // the flag reset so this happens only once.
        base.Close(true);

        if (smOpenGUIChatWhenClose)
        {
            smOpenGUIChatWhenClose = false;
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIChat>(( gui ) => gui.SetVisible(true));
        }
    }
}
