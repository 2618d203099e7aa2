/*
 * Keeps a copy of a GUIWindowForm's layout fields so the form can tell whether anything changed
 * since the last Mirror call.
 */
using UnityEngine;

public class WindowFormMirror
{
	public bool hasCloseBtn;
	public float width;
	public float height;
	public float lrBorderWidth;
	public float tbBorderHeight;
	public Vector2 CornerSize;
	public Vector2 CloseButtonSize;

	public virtual void Mirror(GUIWindowForm form)
	{
		hasCloseBtn = form.hasCloseBtn;
		width = form.width;
		height = form.height;
		lrBorderWidth = form.lrBorderWidth;
		tbBorderHeight = form.tbBorderHeight;
		CornerSize = form.CornerSize;
		CloseButtonSize = form.CloseButtonSize;
	}

	public virtual bool DidChange(GUIWindowForm form)
	{
		// Returns at the first field that differs. Float fields compare exactly, but Unity's
		// Vector2 operator is approximate, so tiny changes to CornerSize or CloseButtonSize do not
		// count.
		if (form.hasCloseBtn != hasCloseBtn)
		{
			return true;
		}

		if (form.width != width)
		{
			return true;
		}

		if (form.height != height)
		{
			return true;
		}

		if (form.lrBorderWidth != lrBorderWidth)
		{
			return true;
		}

		if (form.tbBorderHeight != tbBorderHeight)
		{
			return true;
		}

		if (form.CornerSize != CornerSize)
		{
			return true;
		}

		if (form.CloseButtonSize != CloseButtonSize)
		{
			return true;
		}

		return false;
	}
}
