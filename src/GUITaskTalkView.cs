using System;
using UnityEngine;

/// <summary>
/// The talk box of the first-battle tutorial: a portrait and a line of text; a tap on it calls
/// mForTZZDelegate, which shows the next line.
/// </summary>
public class GUITaskTalkView : GUIWindow
{
	public Action mForTZZDelegate;

	public UIButton TalkBtn;
	public SpriteText TalkText;
	public PackedSprite AvatarLeft;
	public PackedSprite AvatarRight;
	public GameObject TalkRoot;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 30;
		TalkBtn.SetValueChangedDelegate(OnClickTalk);
	}

	/// <summary> side 0 shows the portrait on the left, any other value on the right. </summary>
	public void SetText(string text, string avatar, int side)
	{
		InitializeGUI();
		TalkText.Text = text;
		PackedSprite shown = side == 0 ? AvatarLeft : AvatarRight;
		PackedSprite hidden = side == 0 ? AvatarRight : AvatarLeft;
		hidden.gameObject.SetActiveRecursively(false);
		shown.gameObject.SetActiveRecursively(true);
		shown.PlayAnim(avatar);
	}

	/// <summary> Slides the talk box in from below. </summary>
	public void TalkAniIn()
	{
		Vector3 pos = TalkRoot.transform.localPosition;
		TalkRoot.transform.localPosition = new Vector3(pos.x, pos.y - 200.0f, pos.z);
		iTween.MoveTo(TalkRoot, iTween.Hash("position", pos, "time", 0.3f, "islocal", true));
	}

	private void OnClickTalk(IUIObject obj)
	{
		if (null != mForTZZDelegate)
		{
			mForTZZDelegate();
		}
	}
}
