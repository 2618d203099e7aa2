using UnityEngine;

/// <summary>
/// Layout snapshot of a tiled window: the form's fields plus its tile counts, so that a change of
/// any count also rebuilds the frame.
/// </summary>
public class TiledWindowMirror : WindowFormMirror
{
	public bool backgroundTiled;
	public int borderTiledX;
	public int borderTiledY;
	public int backgroundTiledX;
	public int backgroundTiledY;

	public override void Mirror(GUIWindowForm form)
	{
		base.Mirror(form);

		GUITiledWindow tiled = form as GUITiledWindow;
		if (null != tiled)
		{
			backgroundTiled = tiled.backgroundTiled;
			borderTiledX = tiled.borderTiledX;
			borderTiledY = tiled.borderTiledY;
			backgroundTiledX = tiled.backgroundTiledX;
			backgroundTiledY = tiled.backgroundTiledY;
		}
	}

	public override bool DidChange(GUIWindowForm form)
	{
		if (base.DidChange(form))
		{
			return true;
		}

		GUITiledWindow tiled = form as GUITiledWindow;
		if (null == tiled)
		{
			return false;
		}

		return tiled.backgroundTiled != backgroundTiled
			|| tiled.borderTiledX != borderTiledX
			|| tiled.borderTiledY != borderTiledY
			|| tiled.backgroundTiledX != backgroundTiledX
			|| tiled.backgroundTiledY != backgroundTiledY;
	}
}
