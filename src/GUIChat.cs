/*
 * Runs the in-game chat window. It keeps a message buffer per channel and builds a scroll-list row
 * for each incoming world, camp or army-group message. Personal (one-to-one) messages go into a
 * single separate list that is filtered by partner name when shown. InitializeGUI must run first:
 * it creates the per-channel lists, wires every button, and replays messages that GUIMainTank
 * buffered. Most handlers read the shared m_currChannel field, and the friend, block and
 * name-click handlers search only that channel's list. A static helper, ParseSystemNotifyMessage,
 * replaces tagged word-table ids in system text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class GUIChat : GUIWindowForm
{
    /// <summary>
    /// Each value is used as an index into m_messageList, m_messageArea, m_channelParentPane and
    /// ChannelText. ChnBtnUpDelegate also casts a channel button's index straight to this enum, so
    /// the button order must match these values. CHANNEL_NUM is the array length, not a channel.
    /// </summary>
    public enum ChannelStyle
    {
        e_worldChannel = 0,
        e_unionChannel = 1,
        e_campChanel = 2,
        e_armygroupChanel = 3,
        e_personalChannel = 4,
        CHANNEL_NUM = 5,
    }

    /// <summary>
    /// Trimming uses "Count &gt; 128" before each add, so a buffer settles at 129 entries. At 128
    /// nothing is removed and the add makes 129; at 129 the oldest is removed and the add restores
    /// 129.
    /// </summary>
    static readonly int MaxBufferMessageNum = 128;

    /// <summary>
    /// The lists are created in InitializeGUI. Until then every slot is null, so no append may run
    /// before initialization.
    /// </summary>
    List<ChatMessage>[] m_messageList = new List<ChatMessage>[(int)ChannelStyle.CHANNEL_NUM];

    /// <summary>
    /// Word-table ids indexed by channel value. InitializeGUI also labels channel button i with
    /// ChannelText[i], so m_channelBtn may have at most five entries.
    /// </summary>
    public static readonly int[] ChannelText =
    {
	    23300004,23300002,23300015,23300016,23300005
    };


    /// <summary>
    /// ParseSystemNotifyMessage scans for these prefixes in this order. Each tag is closed by "}"
    /// and its body is parsed as an int word id.
    /// </summary>
    static string[] ReplaceSystemPrefix = { "{PORT_NAME:", "{BUILD_NAME:", "{WARSHIP_NAME:", "{ARMYSOUL_NAME:", "{BULEPRINT_NAME:"};

    public GameObject ListContainer;
    public GameObject MessageText;
    public GameObject MessageAddFriendBtn;
    public PackedSprite DeviceModelPrefab;
	public GameObject MessageForbiddenPlayerBtn;

    public UIRadioBtn[] PersonalChatRadioBtn;
    public GameObject PersonalChatBubble;
    public GameObject PersonalChatBubble_Flip;

    public UIButton m_sendBtn;
    public UIButton[] m_channelBtn;

	public UIButton m_addFriendBtn;
	public UIButton m_addFriendBtn_ArmyGroup;
	public UIButton m_addFriendBtn_Camp;
	public UIButton m_forbiddenFriendBtn;
	public UIButton m_forbiddenFriendBtn_ArmyGroup;
	public UIButton m_forbiddenFriendBtn_Camp;

	public UIButton m_forbiddenListDlgBtn;
	public UIButton m_forbiddenListDlgBtn_ArmyGroup;
	public UIButton m_forbiddenListDlgBtn_Camp;

    public UIButton m_friendListBtn;

    public SpriteText m_currentChnIdentifier;

    public UITextField m_chatMsg;
    public UIScrollList[] m_messageArea;

    public GameObject[] m_channelParentPane;

    private ChannelStyle m_currChannel = ChannelStyle.e_worldChannel;

    GUIChatForbiddenListDlg m_forbiddenListDlg;

    /// <summary>
    /// ShowMessageOpBtn toggles this value, and AppendChat_impl applies it to each new row so new
    /// rows match the rows already shown.
    /// </summary>
    int m_currShowOpBtnStyle = 0;   // 0的话,一个都不显示,1加好友,2加黑名单

    public UIButton uiButtonAdd;
    public UIButton uiButtonView;
    public UIButton uiButtonchat;
    public Transform tsPopup;

    /// <summary>
    /// Holds the messages of all partners in arrival order, both sent and received. Display code
    /// filters it by playerName.
    /// </summary>
    private List<PersonalChatMessage> m_personalChatMessage = new List<PersonalChatMessage>();
    private SpriteText[] m_personalChatNames;
    private PackedSprite[] m_personalChatDeviceModel;
    public SpriteText m_currPersonalChatTarget;
    /// <summary>
    /// Null means no partner is selected. While it is null, sending on the personal channel does
    /// nothing, and the next personal message received opens its sender through ChatStranger.
    /// </summary>
    private string m_currPersonalChat;

    /// <summary>
    /// Set by PlayerNameClicked and read by the popup buttons in ButtonPopdlgDelegate.
    /// </summary>
    private ChatMessage cmTempPop;

    static EZValueChangedDelegate vl;

    public override void InitializeGUI()
    {
        // The _mIsLoaded guard turns repeated calls into no-ops, so delegates are not registered
        // twice.
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;

        m_forbiddenListDlg = transform.Find("ForbiddenDialog").gameObject.GetComponent<GUIChatForbiddenListDlg>();
        m_forbiddenListDlg.InitializeGUI();
		// Zeroes x and y but keeps the dialog's own z depth.
		m_forbiddenListDlg.transform.localPosition = new Vector3(0,0,m_forbiddenListDlg.transform.localPosition.z);
        m_forbiddenListDlg.gameObject.SetActiveRecursively(false);

        // Reparents the window under the GUI camera so it renders with the rest of the interface.
        transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        GUILevel = 12;

        // These lists must exist before the buffered-message replay below, because the append
        // paths index into them.
        for (int i = 0; i < m_messageList.Length; ++i)
        {
            m_messageList[i] = new List<ChatMessage>();
        }

        m_sendBtn.SetValueChangedDelegate(ButtonUpDelegate);
        m_addFriendBtn.SetValueChangedDelegate(ButtonUpDelegate);
        m_forbiddenFriendBtn.SetValueChangedDelegate(ButtonUpDelegate);
        m_forbiddenListDlgBtn.SetValueChangedDelegate(ButtonUpDelegate);
		
		m_addFriendBtn_ArmyGroup.SetValueChangedDelegate(ButtonUpDelegate);
		m_forbiddenFriendBtn_ArmyGroup.SetValueChangedDelegate(ButtonUpDelegate);
		m_forbiddenListDlgBtn_ArmyGroup.SetValueChangedDelegate(ButtonUpDelegate);
		
		m_addFriendBtn_Camp.SetValueChangedDelegate(ButtonUpDelegate);
		m_forbiddenFriendBtn_Camp.SetValueChangedDelegate(ButtonUpDelegate);
		m_forbiddenListDlgBtn_Camp.SetValueChangedDelegate(ButtonUpDelegate);

        // Button i gets the label of channel i, which is the same index ChnBtnUpDelegate later
        // converts back to a channel.
        for (int i = 0; i < m_channelBtn.Length; ++i)
        {
            UIButton btn = m_channelBtn[i];
            btn.SetValueChangedDelegate(ChnBtnUpDelegate);
            btn.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(ChannelText[i]);
        }

        m_sendBtn.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23300003);

        // These arrays run parallel to PersonalChatRadioBtn: slot i holds the name label and
        // device icon of radio button i.
        m_personalChatNames = new SpriteText[PersonalChatRadioBtn.Length];
        m_personalChatDeviceModel = new PackedSprite[PersonalChatRadioBtn.Length];

        for (int i = 0; i < PersonalChatRadioBtn.Length; ++i)
        {
            m_personalChatNames[i] = PersonalChatRadioBtn[i].transform.Find("SpriteText").gameObject.GetComponent<SpriteText>();
            m_personalChatDeviceModel[i] = PersonalChatRadioBtn[i].transform.Find("DeviceModeIcon").gameObject.GetComponent<PackedSprite>();
            PersonalChatRadioBtn[i].SetValueChangedDelegate(PersonalChatRadioValueChange);
        }

        m_currPersonalChatTarget.Hide(true);

        // Replays the chat that GUIMainTank buffered before this window existed. Union messages
        // are skipped explicitly, and camp and army-group channels have no case, so those messages
        // are not replayed either.
        GUIMainTank mainTank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
        List<ChatMessage> buffered = mainTank.GetChatBufferredMessage();

        foreach (var chatMessage in buffered)
        {
            switch (chatMessage.channel)
            {
                case ChannelStyle.e_worldChannel:
                    {
                        AppendWorldChat_impl(chatMessage);
                    }
                    break;
                case ChannelStyle.e_unionChannel:
                    break;
                case ChannelStyle.e_personalChannel:
                    {
                        // Buffered personal messages are treated as received (ownMessage false).
                        // If no partner is selected yet, the first one calls ChatStranger, which
                        // makes the window visible during initialization.
                        AddPersonalChatMessage(chatMessage.player, false, chatMessage.message, chatMessage.deviceModel);
                    }
                    break;
            }
        }

        // Opens the friend function through GUIMainTank and sets a static flag on GUIFriend.
        m_friendListBtn.SetValueChangedDelegate((obj) => {
            GUIMainTank mainTank_ = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
            mainTank_.FunctionBtnDelegate(GUIMainTank.EFunctionButtonType.Haoyou);
            GUIFriend.smOpenGUIChatWhenClose = true;
        });

		// The popup shown when a player name is clicked. Its three labels come from the word
		// table, and all three buttons share ButtonPopdlgDelegate.
		tsPopup = transform.Find("PopupButtons");
        var label1 = tsPopup.Find("buttonadd/SpriteText").gameObject.GetComponent<SpriteText>();
        label1.text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24000007);
        var label2 = tsPopup.Find("buttonview/SpriteText").gameObject.GetComponent<SpriteText>();
        label2.text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600016);
        var label3 = tsPopup.Find("buttonchat/SpriteText").gameObject.GetComponent<SpriteText>();
        label3.text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23300005);
        uiButtonAdd = tsPopup.Find("buttonadd").gameObject.GetComponent<UIButton>();
        uiButtonView = tsPopup.Find("buttonview").gameObject.GetComponent<UIButton>();
        uiButtonchat = tsPopup.Find("buttonchat").gameObject.GetComponent<UIButton>();
        uiButtonAdd.AddValueChangedDelegate(ButtonPopdlgDelegate);
        uiButtonView.AddValueChangedDelegate(ButtonPopdlgDelegate);
        uiButtonchat.AddValueChangedDelegate(ButtonPopdlgDelegate);
        // The popup starts hidden and only appears through PlayerNameClicked.
        HidePop();
    }

    /// <summary>
    /// SetVisible(true) runs first because, on the personal channel, it rebuilds the radio buttons
    /// from history and deactivates them all. Activating and naming slot 0 afterwards keeps this
    /// partner visible even with no history, replacing whatever name the rebuild put in slot 0.
    /// </summary>
    public void ChatStranger(string _playerName)
    {
        m_currPersonalChat = _playerName;
        m_currChannel = ChannelStyle.e_personalChannel;
        SetVisible(true);
        PersonalChatRadioBtn[0].gameObject.SetActiveRecursively(true);
        m_personalChatNames[0].Text = _playerName;
        PersonalChatRadioBtn[0].Value = true;
        RefreshPersonalChatTargetText();
    }

    /// <summary>
    /// Formats word 23300014 with the current partner name and shows the target label, which
    /// InitializeGUI hid.
    /// </summary>
    void RefreshPersonalChatTargetText()
    {
        m_currPersonalChatTarget.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23300014), m_currPersonalChat);
        m_currPersonalChatTarget.Hide(false);
    }

    void ButtonUpDelegate(IUIObject obj)
    {
        // Empty text sends nothing. World, camp and army-group text only goes to the server, with
        // no local row, while personal text is also added locally.
        if (obj == m_sendBtn)
        {
            if (m_chatMsg.Text.Length > 0)
            {
                if (m_currChannel == ChannelStyle.e_worldChannel)
                {
                    NetSender.Instance.RequestChatWorld(m_chatMsg.Text);
                }
                else if (m_currChannel == ChannelStyle.e_personalChannel)
                {
                    if (m_currPersonalChat != null)
                    {
                        // A sent message is stored with deviceModel 0. RefreshPersonalChatRadioBtn
                        // takes a partner's icon from their newest entry, so after sending, that
                        // partner's radio icon shows "AndroidIcon".
                        int deviceModel = 0;
                        NetSender.Instance.RequestFriendChat(m_currPersonalChat, m_chatMsg.Text);
                        AddPersonalChatMessage(m_currPersonalChat, true, m_chatMsg.Text, deviceModel);
                    }
                }
                else if (m_currChannel == ChannelStyle.e_campChanel)
                {
                    NetSender.Instance.RequestChatCamp(m_chatMsg.Text);
                }
                else if (m_currChannel == ChannelStyle.e_armygroupChanel)
                {
                    NetSender.Instance.RequestChatArmyGroup(m_chatMsg.Text);
                }

                // The field is cleared for every channel, including union and a personal channel
                // with no partner, where nothing was sent.
                m_chatMsg.Text = string.Empty;
            }
        }
        else if (obj == m_addFriendBtn || obj == m_addFriendBtn_ArmyGroup || obj == m_addFriendBtn_Camp)
        {
            ShowMessageOpBtn(true);
        }
        else if (obj == m_forbiddenFriendBtn || obj == m_forbiddenFriendBtn_ArmyGroup || obj == m_forbiddenFriendBtn_Camp)
        {
            ShowMessageOpBtn(false);
        }
        else if (obj == m_forbiddenListDlgBtn || obj == m_forbiddenListDlgBtn_ArmyGroup || obj == m_forbiddenListDlgBtn_Camp)
        {
            // Toggles the block-list dialog; SetVisible hides it again whenever the chat window is
            // shown.
            m_forbiddenListDlg.SetVisible(!m_forbiddenListDlg.IsVisible);
        }
		
        HidePop();
    }

    /// <summary>
    /// If obj matches no radio button, the previous partner is kept and the view is refreshed
    /// anyway.
    /// </summary>
    void PersonalChatRadioValueChange(IUIObject obj)
    {
        for (int i = 0; i < PersonalChatRadioBtn.Length; ++i)
        {
            UIRadioBtn btn = PersonalChatRadioBtn[i];
            if (btn == obj)
            {
                m_currPersonalChat = m_personalChatNames[i].Text;
                break;
            }
        }
        RefreshPersonalChatTargetText();
        RefreshPersonalChatMessage();
    }

    /// <summary>
    /// Rebuilds the radio buttons from history. All are deactivated first, then filled with
    /// distinct partners.
    /// </summary>
    void RefreshPersonalChatRadioBtn()
    {
        foreach (UIRadioBtn btn in PersonalChatRadioBtn)
        {
            btn.gameObject.SetActiveRecursively(false);
        }

        List<string> playerList = new List<string>();
        List<int> deviceModels = new List<int>();

        // Walks the history newest to oldest, so slot 0 is the most recent partner. For history A,
        // B, A, C the order is C, A, B, and each partner's device model comes from their newest
        // message. The walk stops once every radio button has a name.
        for (int i = m_personalChatMessage.Count - 1; i >= 0; --i)
        {
            PersonalChatMessage message = m_personalChatMessage[i];
            if (playerList.IndexOf(message.playerName) == -1)
            {
                playerList.Add(message.playerName);
                deviceModels.Add(message.deviceModel);
                // 如果显示器额度已经被填充了,就结束
                if (playerList.Count >= PersonalChatRadioBtn.Length)
                {
                    break;
                }
            }
        }

        for (int i = 0; i < playerList.Count; ++i)
        {
            // A slot whose parent is inactive is skipped, but the index still advances, so that
            // slot's partner is not shown in any other slot.
            if (!PersonalChatRadioBtn[i].transform.parent.gameObject.active)
            {
                continue;
            }

            PersonalChatRadioBtn[i].gameObject.SetActiveRecursively(true);
            m_personalChatNames[i].Text = playerList[i];
            // Device model 0 selects "AndroidIcon"; any other value selects "AppleIcon".
            m_personalChatDeviceModel[i].PlayAnim(deviceModels[i] == 0 ? "AndroidIcon" : "AppleIcon");
        }
    }

    /// <summary>
    /// Shows the current partner's messages in the personal scroll list.
    /// </summary>
    void RefreshPersonalChatMessage()
    {
        if (m_currPersonalChat == null)
        {
            return;
        }

        UIScrollList target = m_messageArea[(int)ChannelStyle.e_personalChannel];
        // we'd better not to just destroy it and craete it
        target.ClearList(false);

        // Every matching container from m_personalChatMessage is re-added right after the clear,
        // so those objects must survive it. The view then scrolls to the last one added.
        IUIListObject last = null;
        for (int i = 0; i < m_personalChatMessage.Count; ++i)
        {
            PersonalChatMessage message = m_personalChatMessage[i];
            if (message.playerName == m_currPersonalChat)
            {
                target.AddItem(message.messageContainer);
                last = message.messageContainer;
            }
        }

        if (last != null)
        {
            target.ScrollToItem(last, 0.5f);
        }
    }

    /// <summary>
    /// Converts the clicked button's index to a channel and redraws through SetVisible. If nothing
    /// matches, only the popup is hidden.
    /// </summary>
    void ChnBtnUpDelegate(IUIObject _obj)
    {
        for (int i = 0; i < m_channelBtn.Length; ++i)
        {
            if (m_channelBtn[i] == _obj)
            {
                m_currChannel = (ChannelStyle)i;
                SetVisible(true);
                break;
            }
        }
        HidePop();
    }

    /// <summary>
    /// Pressing the same kind twice turns the buttons off; pressing the other kind switches to it.
    /// For example, style 2 with add pressed becomes 1, and style 1 with add pressed becomes 0.
    /// </summary>
    void ShowMessageOpBtn(bool _add)
    {
        if (_add)
        {
            m_currShowOpBtnStyle = m_currShowOpBtnStyle == 1 ? 0 : 1;
        }
        else
        {
            m_currShowOpBtnStyle = m_currShowOpBtnStyle == 2 ? 0 : 2;
        }

        // Only rows in the current channel are updated now. Rows in other channels keep their
        // style, while new rows in any channel get the current one.
        var ls = m_messageList[(int)m_currChannel];
        foreach (var msg in ls)
        {
            msg.ShowOperateBtn(m_currShowOpBtnStyle);
        }
    }

    /// <summary>
    /// Hides the window and every partner radio button. m_currPersonalChat is kept, so reopening
    /// the personal channel returns to the same partner.
    /// </summary>
    public override void Close()
    {
        SetVisible(false);

        // hide personal target
        foreach (UIRadioBtn personalChatNameBtn in PersonalChatRadioBtn)
        {
            // 清楚personal聊天人名称
            personalChatNameBtn.gameObject.SetActiveRecursively(false);
        }
        HidePop();
    }

    /// <summary>
    /// The popup is hidden on both showing and hiding.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            // Activates only the pane of the current channel and deactivates all others.
            for (int i = 0; i < (int)ChannelStyle.CHANNEL_NUM; ++i)
            {
                m_channelParentPane[i].SetActiveRecursively(i == (int)m_currChannel);
            }

            // Header text is the channel word followed by word 23300001.
            m_currentChnIdentifier.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(ChannelText[(int)m_currChannel]) +
                Singleton<Globals>.Instance.MDataTableManager.GetWordText( 23300001);



            m_forbiddenListDlg.gameObject.SetActiveRecursively(false);

            // The personal view is rebuilt on each show because personal messages may have arrived
            // while it was hidden.
            if (m_currChannel == ChannelStyle.e_personalChannel)
            {
                RefreshPersonalChatRadioBtn();
                RefreshPersonalChatMessage();
            }
        }

        HidePop();
    }

    /// <summary>
    /// The only append path that sets roleId, which the popup's view button later sends in
    /// RequestPlayerShortInfo.
    /// </summary>
    public void AppendWorldChat(int roleID, string _playerName, string _message, int deviceModel)
    {
        ChatMessage msg = new ChatMessage();
        msg.roleId = roleID;
        msg.player = _playerName;
        msg.message = _message;
        msg.deviceModel = deviceModel;
        msg.channel = ChannelStyle.e_worldChannel;

        AppendWorldChat_impl(msg);
    }

    public void AppendCampChat(int roleID, string _playerName, string _message, int deviceModel)
    {
        ChatMessage msg = new ChatMessage();
        msg.roleId = roleID;
        msg.player = _playerName;
        msg.message = _message;
        msg.deviceModel = deviceModel;
        msg.channel = ChannelStyle.e_campChanel;
    
        // 2 is the e_campChanel value used as a raw index into the channel arrays.
        AppendWorldChat_camporarmygroup(msg, 2);
    }

    /// <summary>
    /// roleId is not set here, so the popup's view button sends whatever roleId a new ChatMessage
    /// holds. A leader value of 1 colours the text red.
    /// </summary>
    public void AppendArmyGroupChat(string _playerName, string _message, int deviceModel, int leader = -1)
    {
        ChatMessage msg = new ChatMessage();
        msg.player = _playerName;
        msg.message = _message;
        msg.deviceModel = deviceModel;
        msg.channel = ChannelStyle.e_armygroupChanel;
        
        AppendWorldChat_camporarmygroup(msg, 3, leader);
    }

    void AppendWorldChat_impl(ChatMessage _message)
    {
        UIScrollList m_messageArea_ = m_messageArea[(int)ChannelStyle.e_worldChannel];
        List<ChatMessage> m_messageList_ = m_messageList[(int)ChannelStyle.e_worldChannel];

        AppendChat_impl(m_messageArea_, m_messageList_, _message);
    }

    /// <summary>
    /// Index 3 (e_armygroupChanel) is the only one passed with isarmygroup true, so leader
    /// colouring applies only to army-group rows.
    /// </summary>
    void AppendWorldChat_camporarmygroup(ChatMessage _message,int indexofchannelstyle, int leader = -1)
    {
        UIScrollList m_messageArea_ = m_messageArea[indexofchannelstyle];
        List<ChatMessage> m_messageList_ = m_messageList[indexofchannelstyle];
	    
        if( indexofchannelstyle == 3){
            AppendChat_impl(m_messageArea_, m_messageList_, _message,leader,true);
        }
        else{
            AppendChat_impl(m_messageArea_, m_messageList_, _message,leader,false);
        }
    }

    /// <summary>
    /// Builds one scroll row for a message. Rows and list entries are added and removed here in
    /// step, so the list index of the newest message is also its row index.
    /// </summary>
    void AppendChat_impl(UIScrollList _scroll, List<ChatMessage> _list, ChatMessage _message, int leader = -1,bool isarmygroup = false)
    {
        // Drops the oldest row and entry before adding; see MaxBufferMessageNum for the resulting
        // size.
        if (_list.Count > MaxBufferMessageNum)
        {
            ChatMessage first = _list[0];
            _scroll.RemoveItem(first.messageContainer, true);
            _list.RemoveAt(0);
        }
        _list.Add(_message);

        // Each row gets its own copies of the text, add-friend, block and device-icon prefabs. The
        // message object keeps references to them for the lookup handlers.
        _message.messageContainer = (Instantiate(ListContainer) as GameObject).GetComponent<UIListItemContainer>();
        _message.messageParent = Instantiate(MessageText) as GameObject;
        _message.messageText = _message.messageParent.transform.Find("Text").GetComponent<SpriteText>();
        _message.addFriendBtn = (Instantiate(MessageAddFriendBtn) as GameObject).GetComponent<UIButton>();
		_message.forbiddenBtn = (Instantiate(MessageForbiddenPlayerBtn) as GameObject).GetComponent<UIButton>();
        _message.deviceModelIcon = Instantiate(DeviceModelPrefab) as PackedSprite;


        // Text wraps at the scroll list's visible width.
        _message.messageText.maxWidth = _scroll.viewableArea.x;
        if((leader == 1) && isarmygroup){
            _message.messageText.Color = Color.red;
        }
        else{
            _message.messageText.Color = Color.white;
        }
        // Coloured tags inside the text, which is built by GetComposedMessage, get colliders that
        // route clicks to PlayerNameClicked. The underline colour is registered as the tag colour.
        _message.messageText.m_hasColorTagCollider = true;
        _message.messageText.GetTagColorCreateList().Add(_message.messageText.underlineColor);
        _message.messageText.SetTagColorColliderDelegate(PlayerNameClicked);
        _message.messageText.Text = " " + _message.GetComposedMessage();

        _message.addFriendBtn.SetHidedDelegate(OpBtnHideDelegate);
        _message.forbiddenBtn.SetHidedDelegate(OpBtnHideDelegate);
        _message.addFriendBtn.SetValueChangedDelegate(AddFriendBtnDelegate);
        _message.forbiddenBtn.SetValueChangedDelegate(AddForbiddenPlayerDelegate);


        // The buttons and icon are parented to the text object, so they move with the row that
        // MakeChild adds to the container.
        _message.addFriendBtn.transform.parent = _message.messageParent.transform;
        _message.forbiddenBtn.transform.parent = _message.messageParent.transform;
        _message.deviceModelIcon.transform.parent = _message.messageParent.transform;

        // add friend button on the right coner of the viewpoint
        _message.addFriendBtn.transform.localPosition = new Vector3(_scroll.viewableArea.x - _message.addFriendBtn.width, -20.0f, -1.0f);
        // Both buttons sit at the same spot: right edge minus the button's width, 20 units down
        // and slightly in front. ShowOperateBtn decides which one is visible.
        _message.forbiddenBtn.transform.localPosition = new Vector3(_scroll.viewableArea.x - _message.forbiddenBtn.width, -20.0f, -1.0f);
        _message.deviceModelIcon.gameObject.transform.localPosition = new Vector3(0.0f, -20.0f, -1.0f);
        _message.deviceModelIcon.PlayAnim(_message.deviceModel == 0 ? "AndroidIcon" : "AppleIcon");
        _message.ShowOperateBtn(m_currShowOpBtnStyle);

        _message.messageContainer.MakeChild(_message.messageParent.gameObject);
        _scroll.AddItem(_message.messageContainer);
        _scroll.ScrollToItem(_list.Count - 1, 0.5f);
    }

    /// <summary>
    /// The own/received flag picks the bubble prefab and the side it sits on.
    /// </summary>
    public void AddPersonalChatMessage(string _playerName, bool _ownMessage, string _message, int deviceModel)
    {
        UIScrollList scrollList = m_messageArea[(int)ChannelStyle.e_personalChannel];

        // Uses the same trimming rule as AppendChat_impl, applied across all partners together.
        if (m_personalChatMessage.Count > MaxBufferMessageNum)
        {
            PersonalChatMessage first = m_personalChatMessage[0];
            scrollList.RemoveItem(first.messageContainer, true);
            m_personalChatMessage.RemoveAt(0);
        }

        PersonalChatMessage chatMessage = new PersonalChatMessage();
        chatMessage.message = _message;
        chatMessage.playerName = _playerName;
        chatMessage.ownMessage = _ownMessage;
        chatMessage.deviceModel = deviceModel;

        chatMessage.bubblePrefabInst = _ownMessage ? Instantiate(PersonalChatBubble) as GameObject : Instantiate(PersonalChatBubble_Flip) as GameObject;
        chatMessage.messageContainer = (Instantiate(ListContainer) as GameObject).GetComponent<UIListItemContainer>();
        chatMessage.messageBubble = chatMessage.bubblePrefabInst.transform.Find("BG").gameObject.GetComponent<Bubble>();
        chatMessage.messageBubble.SetTextMaxWidth(scrollList.viewableArea.x);
        chatMessage.messageBubble.SetText(_message);

        // 先将bubble置于中央的地方,然后再说
        float deltaX = (scrollList.viewableArea.x - chatMessage.messageBubble.Size.x) / 2;
        // deltaX is half the space left beside the bubble. With a 400-wide area and a 160-wide
        // bubble, deltaX is 120, so own bubbles sit at x 120 and received ones at x -120.
        if (_ownMessage)
        {
            chatMessage.messageBubble.transform.localPosition =
                new Vector3(deltaX, 0, chatMessage.messageBubble.transform.localPosition.z);
        }
        else
        {
            chatMessage.messageBubble.transform.localPosition =
                new Vector3(-deltaX, 0, chatMessage.messageBubble.transform.localPosition.z);
        }
        

        // BG's parent is the whole instantiated bubble prefab, so the entire bubble becomes the
        // row.
        chatMessage.messageContainer.MakeChild(chatMessage.messageBubble.transform.parent.gameObject);

        // A row goes into the scroll list only if its partner is the one on screen; others appear
        // later through RefreshPersonalChatMessage.
        if (_playerName == m_currPersonalChat)
        {
            scrollList.AddItem(chatMessage.messageContainer);
            scrollList.ScrollToItem(chatMessage.messageContainer, 0.2f);
        }

        m_personalChatMessage.Add(chatMessage);

        // With no partner selected, this message's sender is opened by ChatStranger, which also
        // shows the window and switches to the personal channel.
        if (m_currPersonalChat == null)
        {
            ChatStranger(_playerName);
        }
        else
        {
            RefreshPersonalChatRadioBtn();
        }
    }

    /// <summary>
    /// When a row's operation button is reshown, its row re-applies its stored style. The lookup
    /// covers only the current channel's list.
    /// </summary>
    void OpBtnHideDelegate(SpriteRoot _sprite, bool _hide)
    {
        if (!_hide)
        {
            var mgsls = m_messageList[(int)m_currChannel];
            foreach (var msg in mgsls)
            {
                if (_sprite == msg.addFriendBtn || _sprite == msg.forbiddenBtn)
                {
                    // 让他不要消失
                    msg.ShowOperateBtn(msg.showOpBtnType);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The sender is matched by name. Clicking your own message shows tip 23300010 for 3 seconds
    /// instead of sending a request.
    /// </summary>
    void AddFriendBtnDelegate(IUIObject _obj)
    {
        var mgsls = m_messageList[(int)m_currChannel];
        foreach (var msg in mgsls)
        {
            if (_obj == msg.addFriendBtn)
            {
                if (msg.player == Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name)
                {
                    Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(23300010, 3f);
                }
                else
                {
                    NetSender.Instance.RequestAddFriend(msg.player);
                }
                break;
            }
        }
    }

    void AddForbiddenPlayerDelegate(IUIObject _obj)
    {
		// popup dialog to block
        var mgsls = m_messageList[(int)m_currChannel];
        foreach (var msg in mgsls)
        {
            if (_obj == msg.forbiddenBtn)
            {
				// The loop variable is copied so the dialog callback captures this message. The
				// callback only sets up an OK/Cancel dialog of type Friend_forbiddeng_ask with the
				// player name; this method sends no request itself.
				var tmpMsg = msg;
				Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog dlg) => {
					dlg.SetDialogType(EDialogType.Friend_forbiddeng_ask,new object[]{tmpMsg.player});}
				,EDialogStyle.DialogOkCancel, null);
                break;
            }
        }
    }

    void PlayerNameClicked(SpriteText _spriteText, SpriteText.TagColorCollider _tagCollider)
    {
        // personal is not allowd here
        if (m_currChannel == ChannelStyle.e_personalChannel)
        {
            return;
        }

        // Finds the row whose text was clicked; clicks on your own name are ignored.
        var clsts = m_messageList[(int)m_currChannel];
        foreach (var msg in clsts)
        {
            if (_spriteText == msg.messageText)
            {
                if (msg.player != Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name)
                {
                    cmTempPop = msg;
					// The popup is placed 100 right and 20 up from the row. Restarting the
					// coroutine by name resets its 3-second auto-hide on every click.
					tsPopup.position = msg.messageParent.transform.position + new Vector3(100.0f, 20.0f, 0.0f);
                    tsPopup.gameObject.SetActiveRecursively(true);
                    StopCoroutine("HidePopButtonsDelay");
                    StartCoroutine("HidePopButtonsDelay");
                }
                break;
            }
        }
    }

    /// <summary>
    /// Input is cut to 500 characters. For each prefix, a loop moves the text before each tag to
    /// the output, looks the tag's id up in the word table, and keeps only the tail after "}". For
    /// example, "Go {PORT_NAME:12} now" becomes "Go " + word 12 + " now". If the id fails to parse,
    /// the exception is logged and the raw id text is kept.
    /// </summary>
    public static string ParseSystemNotifyMessage(string message)
    {
        if (message.Length >= 500)
        {
            message = message.Substring(0, 500);
        }
        StringBuilder replacedMessage = null;
        foreach (string prefix in ReplaceSystemPrefix)
        {
            while (true)
            {
                int index = message.IndexOf(prefix);
                if (index != -1)
                {
                    if (replacedMessage == null)
                    {
                        replacedMessage = new StringBuilder();
                    }
                    // Text before the tag is moved to the output. After the tag, message keeps
                    // only the unparsed tail; output and tail are joined after each prefix's pass.
                    replacedMessage.Append(message.Substring(0, index));

                    int end = message.IndexOf("}", index);

                    if (end != -1)
                    {
                        index = index + prefix.Length;
                        if (index >= message.Length)
                        {
                            // 这说明parse失败了
                            break;
                        }
                        string replaceMeString = message.Substring(index, end - index);
                        if (Singleton<Globals>.Instance.MDataTableManager != null)
                        {
                            try
                            {
                                replaceMeString = Singleton<Globals>.Instance.MDataTableManager.GetWordText(int.Parse(replaceMeString));
                            }
                            catch (Exception exp)
                            {
                                Debug.Log(exp.Message + "\n" + exp.StackTrace);
                            }
                        }
                        replacedMessage.Append(replaceMeString);
                        message = message.Substring(end + 1);
                    }
                    else
                    {
                        // we have not parse it success, so stop the loop
                        break;
                    }
                }
                else
                {
                    // 如果我们的搜索结果是没有找到的话，那么我们就结束当前的流程
                    break;
                }
            }
            if (replacedMessage != null)
            {
                message = replacedMessage.ToString() + message;
                replacedMessage = null;
            }
        }

        if (replacedMessage != null)
        {
            message = replacedMessage.ToString() + message;
        }

        return message;
    }

    /// <summary>
    /// All three buttons act on cmTempPop from the last name click, and the popup is hidden after
    /// any of them.
    /// </summary>
    void ButtonPopdlgDelegate(IUIObject obj)
    {
        if (obj == uiButtonAdd)
        {
            NetSender.Instance.RequestAddFriend(cmTempPop.player);
        }
        else if (obj == uiButtonchat)
        {
            ChatStranger(cmTempPop.player);
        }
        else if (obj == uiButtonView)
        {
            NetSender.Instance.RequestPlayerShortInfo(cmTempPop.roleId);
        }
        tsPopup.gameObject.SetActiveRecursively(false);
    }

    void HidePop()
    {
        tsPopup.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Started by PlayerNameClicked; hides the popup 3 seconds after the latest click unless a
    /// button hid it first.
    /// </summary>
    IEnumerator HidePopButtonsDelay()
    {
        yield return new WaitForSeconds(3.0f);
        tsPopup.gameObject.SetActiveRecursively(false);
    }
}
