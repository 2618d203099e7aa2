using UnityEngine;

/// <summary>
/// 属性图标：属性类型图标、属性名、属性值，以及变化值（正数绿色加号，负数红色）
/// </summary>
public class AttributeIcon : MonoBehaviour
{
	public enum AttributeType
	{
		AllGeneral,
		CVGeneral,
		FireGeneral,
		SSGeneral,
	}

	// 属性类型（界面上设置，或由调用者修改后 UpdateAttributeTypeIcon）
	public AttributeType AttriType = AttributeType.AllGeneral;
	// 属性名（UpdateAttributeName 后显示）
	public string AttributeName = string.Empty;

	// 类型图标，动画名与 AttributeType 的名字相同
	public PackedSprite TypeIcon;
	public SpriteText NameText;
	public SpriteText ValueText;
	public SpriteText ChangeText;

	public void UpdateAttributeName()
	{
		if (null != NameText)
			NameText.Text = AttributeName;
	}

	/// <summary>
	/// Shows the icon of AttriType and the current AttributeName.
	/// </summary>
	public void UpdateAttributeTypeIcon()
	{
		if (null != TypeIcon)
		{
			string animName = AttriType.ToString();
			if (null != TypeIcon.GetAnim(animName))
				TypeIcon.PlayAnim(animName);
		}
		UpdateAttributeName();
	}

	/// <summary>
	/// 属性名取自文字表
	/// </summary>
	public void SetAttributeName(int nameID)
	{
		AttributeName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(nameID);
		UpdateAttributeName();
	}

	public void SetArrtibuteName(int nameID)
	{
		SetAttributeName(nameID);
	}

	public void SetAttribute(int value)
	{
		if (null != ValueText)
			ValueText.Text = value.ToString();
	}

	/// <summary>
	/// A rise shows as "+N" in green, a fall as "-N" in red, and no change clears the text.
	/// </summary>
	public void SetChangeAttrbute(int change)
	{
		if (null == ChangeText)
			return;
		if (change > 0)
			ChangeText.Text = GUIFontColor.PureGreen + "+" + change;
		else if (change < 0)
			ChangeText.Text = GUIFontColor.PureRed + change;
		else
			ChangeText.Text = string.Empty;
	}

	public void Hide(bool hide)
	{
		if (null != TypeIcon)
			TypeIcon.Hide(hide);
		if (null != NameText)
			NameText.Hide(hide);
		if (null != ValueText)
			ValueText.Hide(hide);
		if (null != ChangeText)
			ChangeText.Hide(hide);
	}
}
