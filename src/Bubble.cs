using UnityEngine;

/// <summary>
/// 聊天气泡：挂在气泡背景（BG）上，背景随文字大小伸缩。
/// ParentGameObject 是气泡所在的父物体（聊天按钮下的气泡节点，或聊天列表里的气泡实例）。
/// PopupText 在按钮上方弹出一段文字，PopupTime 秒后自动隐藏。
/// </summary>
public class Bubble : MonoBehaviour
{
	// 气泡中的文字
	public SpriteText BubbleText;
	// 文字与背景边缘的间距
	public Vector2 Margin = new Vector2(16f, 12f);
	// 弹出后显示的秒数
	public float PopupTime = 5.0f;

	private SpriteRoot _mBackground;
	private Vector2 _mSize = Vector2.zero;

	void Awake ()
	{
		if (null == BubbleText)
			BubbleText = GetComponentInChildren<SpriteText>();
		_mBackground = GetComponent(typeof(SpriteRoot)) as SpriteRoot;
	}

	/// <summary>
	/// The object the bubble belongs to; it stays shown while the bubble itself hides.
	/// </summary>
	public GameObject ParentGameObject
	{
		get { return null != transform.parent ? transform.parent.gameObject : gameObject; }
	}

	/// <summary>
	/// 背景的大小（文字大小加上边距）
	/// </summary>
	public Vector2 Size
	{
		get { return _mSize; }
	}

	/// <summary>
	/// The widest the bubble may grow; longer text wraps inside it.
	/// </summary>
	public void SetTextMaxWidth(float maxWidth)
	{
		BubbleText.maxWidth = Mathf.Max(0f, maxWidth - Margin.x * 2f);
	}

	public void SetText(string text)
	{
		BubbleText.Text = text;
		_mSize = new Vector2(BubbleText.GetWidth() + Margin.x * 2f, BubbleText.GetHeight() + Margin.y * 2f);
		if (null != _mBackground)
			_mBackground.SetSize(_mSize.x, _mSize.y);
	}

	public void SetVisible(bool visible)
	{
		if (!visible)
			CancelInvoke("HidePopup");
		gameObject.SetActiveRecursively(visible);
	}

	/// <summary>
	/// Shows text in the bubble just above a button of size btnSize (the bubble's parent sits at the
	/// button's centre), its left edge on the button's left edge; it hides after PopupTime seconds,
	/// counted again by each new popup.
	/// </summary>
	public void PopupText(string text, Vector2 btnSize)
	{
		SetVisible(true);
		SetText(text);
		transform.localPosition = new Vector3((_mSize.x - btnSize.x) * 0.5f, (btnSize.y + _mSize.y) * 0.5f, transform.localPosition.z);
		CancelInvoke("HidePopup");
		Invoke("HidePopup", PopupTime);
	}

	private void HidePopup ()
	{
		gameObject.SetActiveRecursively(false);
	}
}
