/*
 * Handles the player dock window's buttons: add friend, PK, chat, view details and page flipping,
 * all acting on the player currently selected in the dock status. It also runs a PK cooldown
 * shared through static fields. UpDateCdTime starts the countdown, and Update decrements it by the
 * real time elapsed each frame while refreshing the cooldown label and the clear-cooldown dialog.
 * That dialog is shown and hidden by moving it, not by disabling it. Confirming the dialog sends a
 * clear-cooldown request carrying the remaining seconds and the ingot cost computed in Update.
 */
using System;


using UnityEngine;
using Object = UnityEngine.Object;

using sg;

public class GUIPlayerDock : GUIWindow
{
	public UIButton	AddFriendBtn, PKBtn, ChatBtn, CheckBtn, PageUpBtn, PageDownBtn;
    public SpriteText PageLabelText;
    public Transform ButtonsParent;
    public GameObject ClearTimeTips;
    public UIButton ClearTimeTipsOKBtn;
    public UIButton ClearTimeTipsCancelBtn;
    public SpriteText LableLeftTime;
    public SpriteText LableNeedIngot;
    /// <summary>
    /// Ingot cost last computed in Update, sent with the clear-cooldown request.
    /// </summary>
    private int  mNeedIngot = 0;

    public SpriteText CdTimeLeftLable;
    /// <summary>
    /// Static, so the remaining cooldown outlives any single window instance.
    /// </summary>
    private static float  smCdTimeLeft = 0;
    /// <summary>
    /// Time.time of the previous countdown step; the next frame's delta is measured from it.
    /// </summary>
    private static float  smCdTimeLast = 0;
    private static float  smCdTimeDelta = 0;
	
	public static string TEMPTIME = string.Empty;
	
	public static sg.GS2C_Pk_Result_Res data;
	
	public override	void InitializeGUI()
	{
		if(_mIsLoaded)
			return;
		_mIsLoaded = true;
		GUILevel =  50;
		
		AddFriendBtn.SetValueChangedDelegate(BtnEventDelegate);
		PKBtn.SetValueChangedDelegate(BtnEventDelegate);
		ChatBtn.SetValueChangedDelegate(BtnEventDelegate);
		CheckBtn.SetValueChangedDelegate(BtnEventDelegate);
        PageUpBtn.SetValueChangedDelegate(BtnEventDelegate);
        PageDownBtn.SetValueChangedDelegate(BtnEventDelegate);

        ButtonsParent.gameObject.SetActiveRecursively(false);
        
        ClearTimeTipsCancelBtn.SetValueChangedDelegate(OnClearTimeCancel);
        ClearTimeTipsOKBtn.SetValueChangedDelegate(OnClearTimeOk);
	}

    /// <summary>
    /// Hides page-up on the first page and page-down on the last, and shows a one-based page
    /// number. For example, pageIdx 0 of 3 hides page-up and displays page 1 of 3.
    /// </summary>
    public void RefreshPage(int pageIdx, int pageTotalNum)
    {
        PageUpBtn.Hide(pageIdx == 0);
        PageDownBtn.Hide (pageIdx >= pageTotalNum - 1);

        PageLabelText.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24000023), pageIdx+1, pageTotalNum);
    }
	
	/// <summary>
	/// The friend, PK and chat actions apply only when a player is selected and that player's name
	/// differs from the local player's. View details needs only a selection. The page buttons work
	/// even with no selection.
	/// </summary>
	void BtnEventDelegate(IUIObject btn)
	{
		var player = Singleton<GameStatusManager>.Instance.MPlayerDockStatus.GetCurrSelectedPlayer();
		if(player != null)
		{
			if (player.playerInfo.admiralName != 
			    Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name)
			{
				if(btn == AddFriendBtn)
				{
                    NetSender.Instance.RequestAddFriend(player.playerInfo.admiralName);
				}
				//攻打
				else if(btn == PKBtn)
				{
					//Attack request.
				    if ((int) Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID ==
				        player.playerInfo.campId)
				    {
				        Singleton<Globals>.Instance.MGUIManager.ShowErrorTips((int)EUIErrorCode.PK_On_Same_Camp);
				        return;
				    }
				    else
				    {
				        // While the cooldown is running, the PK button only brings the
				        // clear-cooldown dialog on screen (y = 0) instead of attacking.
				        if (smCdTimeLeft > 0)
				        {
                            ClearTimeTips.gameObject.transform.localPosition = new Vector3(ClearTimeTips.gameObject.transform.localPosition.x, 0, ClearTimeTips.gameObject.transform.localPosition.z);
				        }
				        else
				        {
                            GUIRadarScan.Show();
                            // The PK begin request is sent from the cutscene's completion
                            // delegate, so it goes out only after the cutscene render finishes.
                            Singleton<GameStatusManager>.Instance.MBattleStatus.GetFightCutscene().StartRender(new iTween.EventDelegate(
					            delegate()
					            {
						            NetSender.Instance.RequestPkBegin(player.playerInfo.roleId);
					            }
				            )
			            );
				        }
                    }
				}
				//聊天
				else if(btn == ChatBtn)
				{
					Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIChat>(
						delegate(GUIChat gui)
						{
							gui.ChatStranger(player.playerInfo.admiralName);
						}
					);
				}
			}
			//查看
			if(btn == CheckBtn)
			{
				NetSender.Instance.RequestPlayerShortInfo (player.playerInfo.roleId);
			}
		}
		
        if (btn == PageUpBtn)
        {
            Singleton<GameStatusManager>.Instance.MPlayerDockStatus.FlipPage(true);
        }
        else if (btn == PageDownBtn)
        {
            Singleton<GameStatusManager>.Instance.MPlayerDockStatus.FlipPage(false);
        }
		
        return;
    }

    /// <summary>
    /// Counts the static cooldown down by real elapsed time and updates the labels. For example,
    /// 125 seconds left shows "2:5" and an ingot cost of 2 + 1 = 3. Seconds are not zero-padded.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (smCdTimeLeft > 0)
        {
            smCdTimeDelta = Time.time - smCdTimeLast;
            smCdTimeLast = Time.time;
            smCdTimeLeft -= smCdTimeDelta;
            if (smCdTimeLeft <= 0)
            {
                // The label is hidden once, when the countdown crosses zero, and Update stops
                // touching it after that.
                if (!CdTimeLeftLable.IsHidden())
                    CdTimeLeftLable.Hide(true);
            }
            else
            {
                if (CdTimeLeftLable.IsHidden())
                    CdTimeLeftLable.Hide(false);
                CdTimeLeftLable.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24000006) + "(" + 
                (int) (smCdTimeLeft/60) + ":" + (int) (smCdTimeLeft%60) + ")";
                if (LableLeftTime != null && LableNeedIngot != null)
                {
                    LableLeftTime.Text = ((int) (smCdTimeLeft / 60)).ToString() + ":" + ((int)(smCdTimeLeft % 60)).ToString();
                    mNeedIngot = (int) (smCdTimeLeft/60) + 1;
                    LableNeedIngot.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24000016),mNeedIngot);
                }
            }
        }
    }

    /// <summary>
    /// Resets the countdown to curTime seconds and stamps the current time, so the first Update
    /// delta starts from now and not from a stale timestamp.
    /// </summary>
    public void UpDateCdTime(int curTime)
    {
        smCdTimeLast = Time.time;
        smCdTimeLeft = (float) curTime;
        if (smCdTimeLeft == 0 && !CdTimeLeftLable.IsHidden())
        {
            CdTimeLeftLable.Hide(true);
        }
    }

    private void OnClearTimeOk(IUIObject obj)
    {
        // The clear request is sent only with more than one second remaining; the dialog is then
        // moved off screen (y = 10000).
        if (smCdTimeLeft > 1)
        {
            NetSender.Instance.RequestPkClearCD((int)smCdTimeLeft, mNeedIngot);
            ClearTimeTips.gameObject.transform.localPosition = new Vector3(ClearTimeTips.gameObject.transform.localPosition.x, 10000, ClearTimeTips.gameObject.transform.localPosition.z);
        }
    }

    private void OnClearTimeCancel(IUIObject obj)
    {
        ClearTimeTips.gameObject.transform.localPosition = new Vector3(ClearTimeTips.gameObject.transform.localPosition.x, 10000, ClearTimeTips.gameObject.transform.localPosition.z);
    }
}
