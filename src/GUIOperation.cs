/*
 * Builds a tab strip of activity radio buttons from the cached activity-list server response, and
 * fills a scroll list with that activity's reward rows whenever a tab is selected. InitializeGUI
 * runs once, attaches the window to the GUI camera and creates the tabs. Selecting a tab requests
 * that activity's content from the server. The callback then rebuilds the list from the cached
 * content response. SetFirstRadioActive and SetLastRadioActive pick a tab from code, so they only
 * take effect after InitRadioBtn has filled radios.
 */
using System;
using UnityEngine;
using sg;

public class GUIOperation : GUIWindowForm
{
	public UIRadioBtn radioPrefab;
	public OperationItem singleItemPrefab;
	public UIScrollList scrollList;
	public SpriteText textTime;

	private UIRadioBtn[] radios;

	public override void InitializeGUI()
	{
		if (_mIsLoaded) {
			return;
		}
		_mIsLoaded = true;

		transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
		transform.localPosition = new Vector3(0, 0, 200.0f);
		GUILevel = 8;

		InitRadioBtn ();
	}

	/// <summary>
	/// Creates one radio button per activity, laid out left to right under the prefab's parent.
	/// Does nothing if the list response is missing or carries an error code.
	/// </summary>
	private void InitRadioBtn()
	{
		GS2C_Activity_Get_List_Res data = GameDataManager.GetServerData<GS2C_Activity_Get_List_Res> ();
		if (data == null || data.errorCode != (int)EUIErrorCode.NO_ERROR) {
			return;
		}

		Vector3 basePos = new Vector3(-404.58f, 261.7f, -1.0f);
		float offset = 10.0f;
		float width = 150.0f;
		int len = data.activities.Count;

		radios = new UIRadioBtn[len];


		int index = 0;
		foreach (GS2C_Activity_Get_List_Res.Activity activity in data.activities) {
			int activityId = activity.activityId;
			string name = activity.title;

			UIRadioBtn radio = Instantiate(radioPrefab) as UIRadioBtn;
			radios[index] = radio;
			SpriteText txt = radio.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
			txt.Text = name;
			radio.transform.parent = radioPrefab.transform.parent;
			radio.transform.localScale = Vector3.one;
			radio.SetSize(width, 34);
			// Tabs sit 160 units apart (150 wide plus a 10 gap), so the third tab (index 2) is 320
			// units right of basePos.
			radio.transform.localPosition = basePos + index * (width + offset) * Vector3.right;
			radio.Data = activityId as object;

			// Radio value changes fire both when a tab is switched on and when it is switched off,
			// so only the newly selected tab requests content.
			radio.SetValueChangedDelegate(delegate (IUIObject obj) {
				bool val = radio.Value;
				if(val) {
					int actId = Convert.ToInt32(radio.data);
					UpdateActivityItems(actId);
				}
			});

			index++;
		}
	}

	public void SetFirstRadioActive() 
	{
		if (radios == null) {
			return;
		}
		radios[0].Value = true;
	}

	public void SetLastRadioActive()
	{
		if (radios == null) {
			return;
		}
		radios[radios.Length - 1].Value = true;
	}


	/// <summary>
	/// Requests the activity's content, then in the server callback shows the begin–end time and
	/// rebuilds the scroll list from the cached response.
	/// </summary>
	public void UpdateActivityItems(int activityId)
	{
		NetSender.Instance.C2GS_Activity_Get_Content_Req (activityId,delegate {
			GS2C_Activity_Get_Content_Res data = GameDataManager.GetServerData<GS2C_Activity_Get_Content_Res> ();
			if (data != null && data.errorCode == (int)EUIErrorCode.NO_ERROR) {
				string str = string.Empty;
				// The time label shows "begin-end" only when both strings are non-empty; otherwise
				// it is cleared.
				if(data.beginTime != null && data.beginTime != string.Empty && data.endTime != null && data.endTime != string.Empty) {
					str = data.beginTime + "-" + data.endTime;
				}
				textTime.Text = str;

				scrollList.ClearList(true);

				// For activity id 5, the first three detail entries are removed before the rows
				// are built.
				if(data.activityId == 5) {
					data.details.RemoveRange(0, 3);
				}

				foreach(GS2C_Activity_Get_Content_Res.ActivityDetail detail in data.details) {
					OperationItem item = Instantiate(singleItemPrefab) as OperationItem;
					UIListItemContainer container = item.GetComponent(typeof(UIListItemContainer)) as UIListItemContainer;

					item.InitData(detail);

					scrollList.AddItem(container);
				}
				
				// Called after all items are added, so the list's camera reflects the new
				// contents.
				scrollList.UpdateCamera();
			}
		});
	}


	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
	}

	public override void Close()
	{
		base.Close(true);
	}
}
