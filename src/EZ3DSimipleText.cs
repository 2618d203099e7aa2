using UnityEngine;

/// <summary>
/// A plain text label over a 3D object (e.g. a building's name under EZ3DItemParent). BtnText is
/// the text it shows.
/// </summary>
public class EZ3DSimipleText : EZ3DText
{
	public SpriteText TextLabel;

	public string BtnText
	{
		get { return null != TextLabel ? TextLabel.Text : string.Empty; }
	}

	public override void SetText(string text)
	{
		TextLabel.Text = text;
	}

	public override void Reposition(Vector3 worldPos)
	{
		Vector3 guiPos = GUIManager.WorldToGUIPoint(worldPos);
		transform.localPosition = new Vector3(guiPos.x, guiPos.y, transform.localPosition.z);
	}
}
