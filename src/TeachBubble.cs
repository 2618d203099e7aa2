using UnityEngine;

/// <summary>
/// 新手引导气泡：一段提示文字和一个指向目标的箭头。
/// 箭头方向由 SetArrowType 决定（e_bottom 指向下方，每一档逆时针转 45 度），文字框放在箭头的另一侧。
/// 设置了 m_attachTransform 时，气泡每帧跟随该场景物体在屏幕上的位置，再加上 OffsetPos。
/// </summary>
public class TeachBubble : MonoBehaviour
{
	public enum ArrowType
	{
		e_bottom,
		e_bottomRight,
		e_right,
		e_topRight,
		e_top,
		e_topLeft,
		e_left,
		e_bottomLeft,
		e_noArrow,
	}

	// 提示文字
	public SpriteText TipsText;
	// 文字背景
	public GameObject TextBG;
	// 箭头
	public PackedSprite Arrow;
	// 文字框中心离箭头尖的距离
	public float BodyDistance = 80f;

	// 跟随的场景物体
	public Transform m_attachTransform;
	// 跟随时相对物体屏幕位置的偏移
	public Vector2 OffsetPos = Vector2.zero;

	/// <summary>
	/// Null or empty text hides the text box and leaves only the arrow.
	/// </summary>
	public void SetText(string text)
	{
		bool hasText = !string.IsNullOrEmpty(text);
		if (null != TipsText)
		{
			TipsText.Text = hasText ? text.Replace("\\n", "\n") : string.Empty;
			TipsText.gameObject.SetActiveRecursively(hasText);
		}
		if (null != TextBG)
			TextBG.SetActiveRecursively(hasText);
	}

	public void SetArrowType(ArrowType type)
	{
		if (null != Arrow)
		{
			Arrow.gameObject.SetActiveRecursively(type != ArrowType.e_noArrow);
			if (type != ArrowType.e_noArrow)
			{
				// Turning counterclockwise by 45 degrees per step from the downward arrow.
				Arrow.transform.localEulerAngles = new Vector3(0f, 0f, 45f * (int)type);
			}
		}

		// The text box sits opposite the direction the arrow points to; with no arrow it is
		// centred on the bubble.
		Vector3 bodyPos = Vector3.zero;
		if (type != ArrowType.e_noArrow)
		{
			float angle = (-90f + 45f * (int)type) * Mathf.Deg2Rad;
			bodyPos = new Vector3(-Mathf.Cos(angle) * BodyDistance, -Mathf.Sin(angle) * BodyDistance, 0f);
		}
		if (null != TextBG)
			TextBG.transform.localPosition = new Vector3(bodyPos.x, bodyPos.y, TextBG.transform.localPosition.z);
		if (null != TipsText)
			TipsText.transform.localPosition = new Vector3(bodyPos.x, bodyPos.y, TipsText.transform.localPosition.z);
	}

	void LateUpdate ()
	{
		if (null == m_attachTransform)
			return;

		Vector3 guiPos = GUIManager.WorldToGUIPoint(m_attachTransform.position);
		transform.localPosition = new Vector3(guiPos.x + OffsetPos.x, guiPos.y + OffsetPos.y, transform.localPosition.z);
	}
}
