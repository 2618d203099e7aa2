/*
 * Holds one chat line's data (sender role id, name, channel, text, device model) together with the
 * UI objects that show it. ShowOperateBtn records the requested button mode but changes button
 * visibility only while the message text is visible. GetComposedMessage builds the display string,
 * and Destroy removes the UI objects once.
 */
using System;
using UnityEngine;

public class ChatMessage
{
	public int roleId;

	public string message;

	public string player;

	public int deviceModel;

	public GUIChat.ChannelStyle channel;

	public UIListItemContainer messageContainer;

	public GameObject messageParent;

	public PackedSprite deviceModelIcon;

	public SpriteText messageText;

	public UIButton addFriendBtn;

	public UIButton forbiddenBtn;

	public UIButton cancelBtn;

	/// <summary>
	/// Mode 0 hides both buttons, 1 shows only add-friend, and 2 shows only forbidden; any other
	/// value is stored but leaves visibility unchanged.
	/// </summary>
	public int showOpBtnType;

	public void ShowOperateBtn(int _type)
	{
		this.showOpBtnType = _type;
		if (this.messageText.IsHidden())
		{
			return;
		}
		// The buttons' hide delegates are detached during the Hide calls below and restored
		// afterwards, so these calls run without them.
		SpriteRoot.SpriteHidedDelegate[] hidedDelegates = new SpriteRoot.SpriteHidedDelegate[]
		{
			this.addFriendBtn.GetHidedDelegate(),
			this.forbiddenBtn.GetHidedDelegate()
		};
		this.addFriendBtn.SetHidedDelegate(null);
		this.forbiddenBtn.SetHidedDelegate(null);
		switch (_type)
		{
		case 0:
			this.addFriendBtn.Hide(true);
			this.forbiddenBtn.Hide(true);
			break;
		case 1:
			this.addFriendBtn.Hide(false);
			this.forbiddenBtn.Hide(true);
			break;
		case 2:
			this.addFriendBtn.Hide(true);
			this.forbiddenBtn.Hide(false);
			break;
		}
		this.addFriendBtn.SetHidedDelegate(hidedDelegates[0]);
		this.forbiddenBtn.SetHidedDelegate(hidedDelegates[1]);
	}

	public string GetComposedMessage()
	{
		// The channel word is looked up by the channel's enum value, giving for example "[<channel
		// word>] [#u]player[#] : hi".
		return "[" + Singleton<Globals>.Instance.MDataTableManager.GetWordText(GUIChat.ChannelText[(int)this.channel]) + "] [#u]" + this.player + "[#] : " + this.message;
	}

	public void Destroy()
	{
		if (this.messageContainer != null)
		{
			UnityEngine.Object.Destroy(this.messageContainer.gameObject);
			UnityEngine.Object.Destroy(this.messageParent);
			UnityEngine.Object.Destroy(this.addFriendBtn.gameObject);
			UnityEngine.Object.Destroy(this.forbiddenBtn.gameObject);
			// Clearing the container makes a repeated Destroy call do nothing.
			this.messageContainer = null;
		}
	}
}
