/*
 * Runs the port defense window, which lists up to five defense teams per page, the player's own
 * team (up to three members), the inspire bonus and the player's diamond and money totals. Every
 * display method reads its state from Globals.Instance.MPortDefenseManager, so it must be called
 * again once that state changes. Awake calls InitView once to cache child objects and wire
 * buttons. InitializeGUI then parents the window, subscribes to worth updates and fills every
 * panel. Most buttons share ButtonUpDelegate, which picks an action from the EButtonType stored in
 * the button's Data; each joinable team row gets its own handler that sends a join or exit request
 * through NetSender.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using sg;

/// <summary>
/// Window form whose cached controls are filled by InitView and refreshed by the Update methods
/// below.
/// </summary>
public class GUIPortDefense : GUIWindowForm
{
	/// <summary>
	/// Values are stored in each button's Data and cast back in ButtonUpDelegate to choose the
	/// action.
	/// </summary>
	public enum EButtonType
	{
		Backward,
		Forward,
		IngotWard,
		MoneyWard,
		CreateTeam,
		BtnExitTeam,
		BtnBattleStart,
	}
	
	private UIButton btnClose;
	private Transform _mPortDefenseUI = null;
	private UIButton btnForward;
	private UIButton btnBackward;
	private UIButton btnIngotWard;
	private UIButton btnMoneyWard;
	private UIButton btnBattleStart;
	private SpriteText textJoinInfo;
	private SpriteText textInspire;
	private SpriteText cTextDiamond;
	private SpriteText cTextMoney;
	private UIButton btnCreateTeam;
	private UIScrollList portScrollList;
	private GameObject MemberGroup;
	
	/// <summary>
	/// Each five-slot array holds one entry per team row, found as BackGround8Package1 to
	/// BackGround8Package5; UpdateTeamData fills at most these five.
	/// </summary>
	private GameObject[] battleTeam = new GameObject[5];
	private SpriteText[] textPortNameArr = new SpriteText[5];
	private SpriteText[] textFortLevelArr = new SpriteText[5];
	private SpriteText[] textAttackAdditionArr = new SpriteText[5];
	private SpriteText[] textHeaderNameArr = new SpriteText[5];
	private SpriteText[] textPeopleCountArr = new SpriteText[5];
	private SpriteText[] textInfoArr = new SpriteText[5];
	private UIButton[] btnJoin = new UIButton[5];
	private List<UIRadioBtn> listRadio = new List<UIRadioBtn>();
	/// <summary>
	/// Slot 0 holds the team leader and slots 1 and 2 the other members, matching the team capacity
	/// of 3 shown in the count labels.
	/// </summary>
	private GameObject[] MemNumber = new GameObject[3];
	
	/// <summary>
	/// The guard skips InitView outside play mode or before the GUI manager exists, so the child
	/// lookups run only at runtime.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		// if in editor, return
		if (!Application.isPlaying || null == Globals.Instance.MGUIManager)
		{
			return;
		}
		InitView();
	}

	/// <summary>
	/// The _mIsLoaded flag makes repeat calls no-ops. Subscribing comes before NotifyWorthUpdate so
	/// that the update fired right after can fill the currency labels through the new handler.
	/// </summary>
	public override void InitializeGUI()
	{
		if(_mIsLoaded)
		{
			return;
		}
		_mIsLoaded = true;
		_mPortDefenseUI = gameObject.transform;
		
		//set parent
		_mPortDefenseUI.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
		// The window sits under the GUI camera at local depth 800.
		_mPortDefenseUI.localPosition = new Vector3(0f,0f,800f);

		GUILevel = 10;

		RegisterMoneyChange();
		Globals.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();

		UpdateInspireText();
		UpdateTeamData ();
		UpdateJoinTeamData ();
	}
	
	/// <summary>
	/// Looks up fixed child paths under CustomRoot and FormRoot; if a named child is absent, the
	/// chained call on the null result throws. Labels take localized text from word-table IDs.
	/// </summary>
	public void InitView()
	{
		Transform CustomRoot = transform.FindChild ("CustomRoot");
		
		Transform FormRoot = transform.FindChild ("FormRoot");
		
		cTextDiamond = FormRoot.Find ("Icon_Diamond/SpriteText").GetComponent (typeof(SpriteText)) as SpriteText;
		cTextMoney = FormRoot.Find ("MoneyIcon/SpriteText").GetComponent (typeof(SpriteText)) as SpriteText;
		
		GameObject TextGroup1 = CustomRoot.Find("TextGroup1").gameObject;
		SpriteText PortName = TextGroup1.transform.FindChild("PortName").GetComponent<SpriteText>();
		PortName.Text = GUIFontColor.NewColor6H +Globals.Instance.MDataTableManager.GetWordText(23400001);
		SpriteText FortLevel = TextGroup1.transform.FindChild("FortLevel").GetComponent<SpriteText>();
		FortLevel.Text = GUIFontColor.NewColor6H +Globals.Instance.MDataTableManager.GetWordText(23400002);
		SpriteText AttackAddition = TextGroup1.transform.FindChild("AttackAddition").GetComponent<SpriteText>();
		AttackAddition.Text = GUIFontColor.NewColor6H +Globals.Instance.MDataTableManager.GetWordText(23400003);
		SpriteText HeaderName = TextGroup1.transform.FindChild("HeaderName").GetComponent<SpriteText>();
		HeaderName.Text = GUIFontColor.NewColor6H +Globals.Instance.MDataTableManager.GetWordText(23400004);
		SpriteText PeopleCount = TextGroup1.transform.FindChild("PeopleCount").GetComponent<SpriteText>();
		PeopleCount.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23400005);


		// Caches the text fields and join button of each of the five team rows. The index is cast
		// into EButtonType as its first Data value, and UpdateTeamData later overwrites it with a
		// team ID.
		for(int i = 0; i < 5; i++){
			battleTeam[i] = CustomRoot.FindChild("BackGround8Package" + (i+1)).gameObject;
			btnJoin[i] = battleTeam[i].transform.FindChild("BtnJoin").GetComponent<UIButton>();
			btnJoin[i].Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(23400006);
			btnJoin[i].Data = (EButtonType)i;
			btnJoin[i].SetValueChangedDelegate(ButtonUpDelegate);
			GameObject TextGroup = battleTeam[i].transform.FindChild("TextGroup").gameObject;
			textPortNameArr[i] = TextGroup.transform.FindChild("PortName").GetComponent<SpriteText>();
			textFortLevelArr[i] = TextGroup.transform.FindChild("FortLevel").GetComponent<SpriteText>();
			textAttackAdditionArr[i] = TextGroup.transform.FindChild("AttackAddition").GetComponent<SpriteText>();
			textHeaderNameArr[i] = TextGroup.transform.FindChild("HeaderName").GetComponent<SpriteText>();
			textHeaderNameArr[i].SetLineSpacing(1f);
			textPeopleCountArr[i] = TextGroup.transform.FindChild("PeopleCount").GetComponent<SpriteText>();
			textInfoArr[i] = TextGroup.transform.FindChild("Info").GetComponent<SpriteText>();
		}

		btnBackward = CustomRoot.FindChild("BtnBackward").GetComponent<UIButton>();
		btnBackward.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(30000050);
		btnBackward.Data = EButtonType.Backward;
		btnBackward.SetValueChangedDelegate(ButtonUpDelegate);
		btnForward = CustomRoot.FindChild("BtnForward").GetComponent<UIButton>();
		btnForward.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(30000051);
		btnForward.Data = EButtonType.Forward;
		btnForward.SetValueChangedDelegate(ButtonUpDelegate);
		
		btnIngotWard = CustomRoot.FindChild("BtnIngotWard").GetComponent<UIButton>();
		btnIngotWard.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(23400010);
		btnIngotWard.Data = EButtonType.IngotWard;
		btnIngotWard.SetValueChangedDelegate(ButtonUpDelegate);
		// Both inspire buttons start disabled; SetInspireBtnActive enables them while inspire is
		// below 100.
		btnIngotWard.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		btnMoneyWard = CustomRoot.FindChild("BtnMoneyWard").GetComponent<UIButton>();
		btnMoneyWard.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(23400011);
		btnMoneyWard.Data = EButtonType.MoneyWard;
		btnMoneyWard.SetValueChangedDelegate(ButtonUpDelegate);
		btnMoneyWard.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		textInspire = CustomRoot.FindChild("TextInspire").GetComponent<SpriteText>();
		btnBattleStart = CustomRoot.FindChild("BtnBattleStart").GetComponent<UIButton>();
		btnBattleStart.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(23400014);
		btnBattleStart.Data = EButtonType.BtnBattleStart;
		btnBattleStart.SetValueChangedDelegate(ButtonUpDelegate);

		Transform RightPanel = CustomRoot.FindChild("RightPanel");
		btnCreateTeam = RightPanel.FindChild("BtnTeamCreate").GetComponent<UIButton>();
		btnCreateTeam.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(23400013);
		btnCreateTeam.Data = EButtonType.CreateTeam;
		btnCreateTeam.SetValueChangedDelegate(ButtonUpDelegate);
		textJoinInfo = RightPanel.FindChild ("JoinInfo").GetComponent<SpriteText> ();
		textJoinInfo.Text = GUIFontColor.White + Globals.Instance.MDataTableManager.GetWordText(23400013);
		// MemberGroup and JoinInfo take turns: UpdateJoinTeamData shows one and hides the other,
		// depending on whether the player has team members.
		MemberGroup = RightPanel.FindChild("MemberGroup").gameObject;
		MemNumber[0] = MemberGroup.transform.Find("Number1").gameObject;
		MemNumber[1] = MemberGroup.transform.Find("Number2").gameObject;
		MemNumber[2] = MemberGroup.transform.Find("Number3").gameObject;
	}
  
	/// <summary>
	/// The handler assumes args[0] is a PlayerData and rewrites both currency labels on every worth
	/// update for as long as the subscription lives.
	/// </summary>
	private void RegisterMoneyChange()
	{
		ISubscriber sub = EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_WORTH_UPDATE);
		sub.Handler = (args) => {
			PlayerData playerData = (PlayerData)args[0];
			cTextDiamond.Text = GUIFontColor.NewColor5H + playerData.WealthData.GoldIngot + "";
			cTextMoney.Text = GUIFontColor.NewColor5H + playerData.GetMoneyFormattedText();
		};
	}

	/// <summary>
	/// Pages by team ID relative to the teams now shown. For a page holding IDs 11 to 15, Backward
	/// requests from 10 and Forward from 16. Any other type sends 0. Nothing is sent while the list
	/// is empty.
	/// </summary>
	public void UpdatePageTeamData(PortDefenseManager.EPageTurnType type){
		if (Globals.Instance.MPortDefenseManager.puListTeams == null || Globals.Instance.MPortDefenseManager.puListTeams.Count < 1) {
			return;
		}
		// The manager's isPageBtnClicked flag is set before the request goes out.
		Globals.Instance.MPortDefenseManager.isPageBtnClicked=true;
		int number = Globals.Instance.MPortDefenseManager.puListTeams.Count;
		int teamID = 0;
		if(type == PortDefenseManager.EPageTurnType.Backward){
			teamID = Globals.Instance.MPortDefenseManager.puListTeams[0].teamID - 1;
		}else if(type == PortDefenseManager.EPageTurnType.Forward){
			teamID = Globals.Instance.MPortDefenseManager.puListTeams[number - 1].teamID + 1;
		}

		NetSender.Instance.ReqPortDefGetTeams(teamID,(int)type);
	}

	/// <summary>
	/// Makes no change while a defense battle is on. Otherwise it hides all five rows, then turns
	/// one row back on per team in list order.
	/// </summary>
	public void UpdateTeamData(){
		if(Globals.Instance.MPortDefenseManager.puIsDefenseBattlingOn){
			return;
		}
		for(int i = 0; i < 5; i++){
			battleTeam[i].SetActiveRecursively(false);
		}
		
		if (Globals.Instance.MPortDefenseManager.puListTeams == null || Globals.Instance.MPortDefenseManager.puListTeams.Count < 1) {
			return;
		}
		
		int j = 0;
		foreach (BI_PortDefense_Team_Mes singleTeam in Globals.Instance.MPortDefenseManager.puListTeams) {
			// A sixth team is logged as an error and it and any after it are dropped, since only
			// five rows exist.
			if (j > 4) {
				Debug.LogError ("port defense team list has more than 5 items !!!");
				break;
			}
			battleTeam [j].SetActiveRecursively (true);
			SeaAreaConfig.SeaAreaObject sea = null;
			// The port name comes from the sea-area config entry for the team's portID.
			Globals.Instance.MDataTableManager.GetConfig<SeaAreaConfig> ().GetSeaAreaElement (singleTeam.portID, out sea);
			textPortNameArr [j].Text = Globals.Instance.MDataTableManager.GetWordText (sea.PortNameID);
			textFortLevelArr [j].Text = GUIFontColor.NewColor10H + singleTeam.fortDegree;
			textAttackAdditionArr [j].Text = GUIFontColor.NewColor9H + singleTeam.attackAddition;
			textHeaderNameArr [j].Text = GUIFontColor.NewColor5H + singleTeam.teamLeaderName;
			// The member count is shown against a fixed capacity of 3, for example "2/3".
			textPeopleCountArr [j].Text = GUIFontColor.NewColor5H + singleTeam.teamMemberNumber + "/" + 3;
			// Status 0 makes the team joinable, status 3 shows a disabled button, and status 1
			// hides the button and shows an info text. Any other status leaves the button as the
			// row activation left it.
			if (singleTeam.teamStatus == 0) {
				btnJoin [j].gameObject.SetActiveRecursively (true);
				btnJoin [j].SetControlState (UIButton.CONTROL_STATE.NORMAL);
				// The team ID is stored in Data so the confirm callback below can read which team
				// was chosen.
				btnJoin [j].Data = singleTeam.teamID;
				btnJoin [j].SetValueChangedDelegate ((IUIObject btn) => {
					// A player already in a team (puJoinTeamID above 0) must confirm first. The
					// chosen team is then stored as puJoinWantedTeamID, and an exit from the
					// current team is requested instead of an enter.
					if (Globals.Instance.MPortDefenseManager.puJoinTeamID > 0) {
						Globals.Instance.MGUIManager.CreateGUIDialog (delegate(GUIDialog gui) {
							gui.SetDialogType (EDialogType.PORT_DEFENSE_EXIT_DEFENSE);
							gui.SetTextAnchor (ETextAnchor.MiddleLeft, false);
						},
						                                              EDialogStyle.DialogOkCancel,
										(GUIDialog.ConfirmDelegate) delegate() {
											Globals.Instance.MPortDefenseManager.puJoinWantedTeamID = (int)((UIButton)btn).data;
											NetSender.Instance.ReqPortDefExitTeam (Globals.Instance.MPortDefenseManager.puJoinTeamID, 
											                                       Globals.Instance.MPortDefenseManager.GetSelfMemberID ());
										}
						);
					} else {
						// puJoinTeamID is recorded right away, before any server reply, and later
						// exit, kick and battle requests use it.
						Globals.Instance.MPortDefenseManager.puJoinTeamID = singleTeam.teamID;
						NetSender.Instance.ReqPortDefEnterTeam (singleTeam.teamID);
					}
				});
			} else if (singleTeam.teamStatus == 3) {
				btnJoin [j].gameObject.SetActiveRecursively (true);
				btnJoin [j].SetControlState (UIButton.CONTROL_STATE.DISABLED);
			} else if (singleTeam.teamStatus == 1) {
				btnJoin [j].gameObject.SetActiveRecursively (false);
				textInfoArr [j].Text = GUIFontColor.NewColor8H + Globals.Instance.MDataTableManager.GetWordText (23400007);
			}
			j++;
		}
	}

	/// <summary>
	/// The battle start button is hidden first and shown again only when the player leads the team.
	/// An empty or null member list switches the right panel to join info and create mode.
	/// </summary>
	public void UpdateJoinTeamData(){
		btnBattleStart.gameObject.SetActiveRecursively (false);
		if(Globals.Instance.MPortDefenseManager.puIsDefenseBattlingOn){
			return;
		}
		if (Globals.Instance.MPortDefenseManager.puListMembers == null || Globals.Instance.MPortDefenseManager.puListMembers.Count < 1) {
			MemberGroup.SetActiveRecursively(false);
			textJoinInfo.gameObject.SetActiveRecursively(true);
			btnCreateTeam.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(23400009);
			btnCreateTeam.Data = EButtonType.CreateTeam;
			return;
		}
		// The create button becomes an exit button here. Changing Data to BtnExitTeam makes
		// ButtonUpDelegate send an exit request instead of asking for ports.
		MemberGroup.SetActiveRecursively(true);
		MemNumber[0].SetActiveRecursively(false);
		MemNumber[1].SetActiveRecursively(false);
		MemNumber[2].SetActiveRecursively(false);
		textJoinInfo.gameObject.SetActiveRecursively(false);
		btnCreateTeam.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(23400015);
		btnCreateTeam.Data = EButtonType.BtnExitTeam;

		// All three member slots are hidden before the loop turns on only the slots that get a
		// member.
		MemNumber[0].SetActiveRecursively(false);
		
		PackedSprite Avatar2 = MemNumber[1].transform.Find("PackedSprite9_2").Find("Avatar2").GetComponent<PackedSprite>();
		SpriteText SpriteText2 = MemNumber[1].transform.Find("SpriteText2").GetComponent<SpriteText>();
		UIButton Button2 = MemNumber[1].transform.Find("Button3").GetComponent<UIButton>();
		MemNumber[1].SetActiveRecursively(false);
		
		PackedSprite Avatar3 = MemNumber[2].transform.Find("PackedSprite9_3").Find("Avatar3").GetComponent<PackedSprite>();
		SpriteText SpriteText3 = MemNumber[2].transform.Find("SpriteText3").GetComponent<SpriteText>();
		UIButton Button3 = MemNumber[2].transform.Find("Button3").GetComponent<UIButton>();
		MemNumber[2].SetActiveRecursively(false);

		SpriteText SpriteTextCount = MemberGroup.transform.Find("SpriteTextCount").GetComponent<SpriteText>();

		bool isTeamLeader = false;
		// The player counts as leader only when some member is both flagged as leader and has the
		// player's PlayerID.
		foreach(BI_PortDefense_Team_Member_Mes singleMemberInfo in Globals.Instance.MPortDefenseManager.puListMembers){
			if(singleMemberInfo.isTeamLeader && singleMemberInfo.roleID == Globals.Instance.MGameDataManager.MActorData.PlayerID){
				isTeamLeader = true;
			}
		}


		// Slot 0 is reserved for the leader, so other members fill from slot 1. For members [A
		// leader, B, C], A goes to slot 0, B to 1 and C to 2, whatever their order in the list.
		int i = 1;
		foreach (BI_PortDefense_Team_Member_Mes memberInfo in Globals.Instance.MPortDefenseManager.puListMembers) {
			if(memberInfo.isTeamLeader){
				MemNumber[0].SetActiveRecursively(true);
				PackedSprite Avatar = MemNumber[0].transform.Find("PackedSprite9_1").Find("Avatar1").GetComponent<PackedSprite>();
				SpriteText SpriteText = MemNumber[0].transform.Find("SpriteText1").GetComponent<SpriteText>();
				SpriteText.Anchor = SpriteText.Anchor_Pos.Middle_Center;
				Avatar.PlayAnim(memberInfo.admiralAvatar);
				SpriteText.Text = GUIFontColor.NewColor5H + memberInfo.admiralName + "\n" + "(LV" + memberInfo.admiralDegree + ")"; 
			}else{
				MemNumber[i].SetActiveRecursively(true);
				PackedSprite Avatar = MemNumber[i].transform.Find("PackedSprite9_"+(i+1)).Find("Avatar"+(i+1)).GetComponent<PackedSprite>();
				SpriteText SpriteText = MemNumber[i].transform.Find("SpriteText"+(i+1)).GetComponent<SpriteText>();
				SpriteText.Anchor = SpriteText.Anchor_Pos.Middle_Center;
				Avatar.PlayAnim(memberInfo.admiralAvatar);
				SpriteText.Text = GUIFontColor.NewColor5H + memberInfo.admiralName + "\n" + "(LV" + memberInfo.admiralDegree + ")";
				UIButton Button = MemNumber[i].transform.Find("Button3").GetComponent<UIButton>();
				// Only a leader sees the kick button on other members. Its handler asks to delete
				// that member from the team in puJoinTeamID.
				if(isTeamLeader){
					btnBattleStart.gameObject.SetActiveRecursively(true);
					Button.SetValueChangedDelegate((IUIObject obj) => {
						NetSender.Instance.ReqPortDefDeleteMember(Globals.Instance.MPortDefenseManager.puJoinTeamID, memberInfo.memberID);
					});
				}else{
					Button.gameObject.SetActiveRecursively(false);
				}
				i++;
			}
		}

		// Also covers a leader with no other members, who gets no kick slot but still needs the
		// start button.
		if(isTeamLeader){
			btnBattleStart.gameObject.SetActiveRecursively(true);
		}

		// Shows the member total out of 3, for example "3/3" for a full team.
		SpriteTextCount.Text = GUIFontColor.NewColor5H + Globals.Instance.MPortDefenseManager.puListMembers.Count + "/" + 3;
	}
	
	/// <summary>
	/// Inspire below 100 enables both inspire buttons. At 100 or above both are disabled, so no
	/// more inspire can be bought.
	/// </summary>
	public void SetInspireBtnActive()
	{
		if(Globals.Instance.MPortDefenseManager.puDefenseInspire < 100)
		{
			btnIngotWard.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			btnMoneyWard.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
		else
		{
			btnIngotWard.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			btnMoneyWard.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		return;
	}

	/// <summary>
	/// Refreshes the button states, then shows the bonus capped at 100; an inspire of 120 is shown
	/// as "+100%".
	/// </summary>
	public void UpdateInspireText()
	{
		SetInspireBtnActive();
		int val = Globals.Instance.MPortDefenseManager.puDefenseInspire;
		if(val >100){
			val = 100;
		}
		textInspire.Text = GUIFontColor.NewColor8H + Globals.Instance.MDataTableManager.GetWordText(23400012) + "+"+val+"%";
	}

	/// <summary>
	/// Reads the EButtonType back from the sender's Data through IEZDragDrop; a null sender is
	/// ignored.
	/// </summary>
	private void ButtonUpDelegate(IUIObject obj)
	{
		if( null == obj)
		{
			return;
		}
		EButtonType type = (GUIPortDefense.EButtonType)((IEZDragDrop)obj).Data;
		switch(type)
		{
		case EButtonType.Backward:
			Debug.Log("Backward");
			UpdatePageTeamData(PortDefenseManager.EPageTurnType.Backward);
			break;
		case EButtonType.Forward:
			Debug.Log("Forward");
			UpdatePageTeamData(PortDefenseManager.EPageTurnType.Forward);
			break;
		case EButtonType.IngotWard:
			Debug.Log("IngotWard");
			// The ingot and money dialogs are opened with no confirm callback here; their dialog
			// type selects what they do.
			Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
			                                             {
				gui.SetTextAnchor(ETextAnchor.MiddleLeft, true);
				gui.SetDialogType(EDialogType.PORT_DEFENSE_INGOT, null);
			},
			                                             EDialogStyle.DialogOkCancel, null);
			break;
		case EButtonType.MoneyWard:
			Debug.Log("MoneyWard");
			Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
			                                             {
				gui.SetTextAnchor(ETextAnchor.MiddleLeft, true);
				gui.SetDialogType(EDialogType.PORT_DEFENSE_MONEY, null);
			},
			                                             EDialogStyle.DialogOkCancel, null);
			break;
		case EButtonType.CreateTeam:
			// Team creation starts by requesting the port list rather than by creating a team
			// directly.
			NetSender.Instance.ReqPortDefGetPorts();
			break;
		case EButtonType.BtnExitTeam:
			NetSender.Instance.ReqPortDefExitTeam(Globals.Instance.MPortDefenseManager.puJoinTeamID,Globals.Instance.MPortDefenseManager.GetSelfMemberID());
			break;
		case EButtonType.BtnBattleStart:
			Debug.Log("battle start");
			// More than two members means a full team of 3, so the battle request goes out at
			// once. A smaller team must first confirm the not-full warning. In both paths the
			// radar scan is shown before the request.
			if(Globals.Instance.MPortDefenseManager.puListMembers.Count > 2){
				GUIRadarScan.Show();
				NetSender.Instance.ReqPortDefBattleTeam(Globals.Instance.MPortDefenseManager.puJoinTeamID);
			}else{
				Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
				                                             {
					gui.SetDialogType(EDialogType.PORT_DEFENSE_START_BATTLE_NOFULL);
					gui.SetTextAnchor(ETextAnchor.MiddleLeft, true);

				},
				                                             EDialogStyle.DialogOkCancel,
				                                             (GUIDialog.ConfirmDelegate)delegate()
				                                             {
					GUIRadarScan.Show();
					NetSender.Instance.ReqPortDefBattleTeam(Globals.Instance.MPortDefenseManager.puJoinTeamID);
				});
			}
			break;
		}
	}

	/// <summary>
	/// Closing the window also tells the server the player has left the port defense screen.
	/// </summary>
	public override void Close ()
	{
		base.Close (true);
		NetSender.Instance.ReqPortDefExit ();
	}
}
