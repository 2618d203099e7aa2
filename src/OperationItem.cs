/*
 * Shows one activity reward row and lets the player claim it. InitData stores the detail, and
 * UpdateData sets the title, the reward text and the button state from the detail's status.
 * Clicking the button sends a receive request only when the status is claimable. On a successful
 * response, the status becomes received and the row redraws itself.
 */
using UnityEngine;
using sg;

public class OperationItem : MonoBehaviour
{
	public sg.GS2C_Activity_Get_Content_Res.ActivityDetail data;

	public SpriteText textConditional;
	public SpriteText textGoodsGet;
	
	public UIButton btn;
	public SpriteText btnText;


	public void InitData(sg.GS2C_Activity_Get_Content_Res.ActivityDetail data)
	{
		this.data = data;
		UpdateData ();
	}

	private void UpdateData()
	{
		if (data == null) {
			return;
		}

		textConditional.Text = data.title;

		string tail = string.Empty;
		// A count suffix is appended only when the item can be claimed more than once.
		if (data.itemNumber > 1) {
			tail = "  可领取" + data.itemNumber + "次";
		}

		string strColor = string.Empty;
		// Each of the three statuses sets the button state, label and text colour; any other
		// status leaves the colour empty.
		if (data.status == (int)GS2C_Activity_Get_Content_Res.Status.CanreceiveType) {
			btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			btnText.Text = "不能领取";
			strColor = GUIFontColor.NewColor5H;
		} else if (data.status == (int)GS2C_Activity_Get_Content_Res.Status.ReceiveType) {
			btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			btnText.Text = "领取";
			strColor = GUIFontColor.NewColor10H;
		} else if (data.status == (int)GS2C_Activity_Get_Content_Res.Status.ReceivedType) {
			btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			btnText.Text = "已领取";
			strColor = GUIFontColor.NewColor12H;
		} 

		textGoodsGet.Text = strColor + data.content + tail;

		btn.SetValueChangedDelegate (delegate(IUIObject go) {
			// Clicks are ignored unless the row is currently claimable.
			if(data.status != (int)GS2C_Activity_Get_Content_Res.Status.ReceiveType) {
				return ;
			}

			//send req
			NetSender.Instance.C2GS_Activity_Receive_Req(data.activityItemId, delegate {
				GS2C_Activity_Receive_Res receiveRes = GameDataManager.GetServerData<GS2C_Activity_Receive_Res> ();
				if (receiveRes.errorCode == (int)EUIErrorCode.NO_ERROR) {
					data.status = (int)GS2C_Activity_Get_Content_Res.Status.ReceivedType;
					UpdateData();
				} 
			});
		});
	}
}
