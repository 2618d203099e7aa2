/*
 * Lists bulletin-board entries: ShowBoardInfo creates one SystemBoard per bulletin in the reply,
 * appends it to MainList, then scrolls to the top.
 */
using UnityEngine;
using sg;

public class GUISystemBb : GUIWindowForm
{
	public UIScrollList MainList;
	public SystemBoard SystemBoardPrefab;
	public override void InitializeGUI()
	{
		if (_mIsLoaded == true)
		{
			return;
		}
		_mIsLoaded = true;
		GUILevel = 10;
	}
	
	public void ShowBoardInfo (GS2C_BulletinBoard_Get_List_Res res)
	{
		foreach (GS2C_BulletinBoard_Get_List_Res.BulletinBoardInfo board in res.bulletins)
		{
			var boardPanel = (SystemBoard)Object.Instantiate(SystemBoardPrefab);
			boardPanel.UpdateDate(board);
			MainList.AddItem(boardPanel);
		}

		MainList.ScrollPosition = 0.0f;
	}
}
