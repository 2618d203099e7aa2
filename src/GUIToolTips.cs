using System;
using UnityEngine;

/// <summary>
/// The shared tooltip window. ShowTips puts a content of the given kind (SimpleTipsContent,
/// ItemTipsContent, SkillTipsContent, HQGeneralTipsContent) into the tip text and shows the window
/// at a position; with IsAutoHide it hides itself after Duration seconds. A tap on it hides it.
/// </summary>
public class GUIToolTips : GUIWindow
{
	/// <summary>
	/// The label the content writes its lines into.
	/// </summary>
	public SpriteText TipsText;

	public bool IsAutoHide = false;

	/// <summary>
	/// Seconds the tip stays up when IsAutoHide is set.
	/// </summary>
	public float Duration = 2f;

	private GUIToolTipsContent _mContent;
	private float _mShownTime;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
		{
			return;
		}
		_mIsLoaded = true;
	}

	/// <summary>
	/// Shows the content of type contentType, filled from args (see each content for its
	/// arguments). A zero size centres the tip on the screen; otherwise it is placed at pos, the
	/// world position of the control of that size it describes.
	/// </summary>
	public GUIToolTipsContent ShowTips(Type contentType, Vector3 pos, Vector2 size, params object[] args)
	{
		if (null != _mContent)
		{
			Destroy(_mContent);
			_mContent = null;
		}

		_mContent = (GUIToolTipsContent)gameObject.AddComponent(contentType);
		TipsText.Text = _mContent.GetText(args);

		if (size == Vector2.zero)
		{
			transform.localPosition = new Vector3(0.0f, 0.0f, transform.localPosition.z);
		}
		else
		{
			transform.position = new Vector3(pos.x, pos.y + size.y * 0.5f, transform.position.z);
		}

		_mShownTime = 0.0f;
		SetVisible(true);
		return _mContent;
	}

	protected override void OnClickNonFunctionalArea(IUIObject obj)
	{
		SetVisible(false);
	}

	protected override void Update()
	{
		base.Update();

		if (IsAutoHide && IsVisible)
		{
			_mShownTime += Time.deltaTime;
			if (_mShownTime >= Duration)
			{
				SetVisible(false);
			}
		}
	}
}

/// <summary>
/// Base of the tooltip contents: turns the arguments given to GUIToolTips.ShowTips into the tip
/// text.
/// </summary>
public abstract class GUIToolTipsContent : MonoBehaviour
{
	public abstract string GetText(object[] args);
}

/// <summary>
/// Plain text tip: every argument is a line of text.
/// </summary>
public class SimpleTipsContent : GUIToolTipsContent
{
	public override string GetText(object[] args)
	{
		string[] lines = new string[args.Length];
		for (int i = 0; i < args.Length; i++)
		{
			lines[i] = args[i] == null ? string.Empty : args[i].ToString();
		}
		return string.Join("\n", lines);
	}
}

/// <summary>
/// Item tip: args[0] is the ItemSlotData; shows the item's name and description.
/// </summary>
public class ItemTipsContent : GUIToolTipsContent
{
	public override string GetText(object[] args)
	{
		ItemSlotData slot = args[0] as ItemSlotData;
		if (null == slot || null == slot.MItemData)
		{
			return string.Empty;
		}
		return slot.MItemData.GetDisplayName() + "\n" + GUIFontColor.NewColorWhite + slot.MItemData.BasicData.Description;
	}
}

/// <summary>
/// Skill tip: args[0] is the SkillData; shows the skill's name and description.
/// </summary>
public class SkillTipsContent : GUIToolTipsContent
{
	public override string GetText(object[] args)
	{
		SkillData skill = args[0] as SkillData;
		if (null == skill)
		{
			return string.Empty;
		}
		return skill.BasicData.SkillName + "\n" + skill.BasicData.SkillDesc;
	}
}

/// <summary>
/// Commander tip in the headquarters: args[0] is the GeneralData; shows the commander's name,
/// profession and biography.
/// </summary>
public class HQGeneralTipsContent : GUIToolTipsContent
{
	public override string GetText(object[] args)
	{
		GeneralData general = args[0] as GeneralData;
		if (null == general)
		{
			return string.Empty;
		}
		return general.GetDisplayName() + "\n" + general.BasicData.ProfessionName + "\n" + general.BasicData.Biography;
	}
}
