using UnityEngine;
using sg;

public class SystemBoard : UIListItemContainer
{
	public SpriteText Title;
	public SpriteText Content;
	public PackedSprite Line;

	public void UpdateDate(GS2C_BulletinBoard_Get_List_Res.BulletinBoardInfo info)
	{
		Title.Text = info.title;
		Content.Text = info.content;
		// Puts the divider below the title and content text plus a 15 unit gap, so it follows the
		// text's rendered height.
		Line.transform.localPosition = new Vector3 (0.0f,-(Content.PixelSize.y + Title.PixelSize.y+ 15f),0.0f);
	}
}
