using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using sg;

public class GUIArmyGroupInfo : GUIWindowForm
{
	/// <summary>
	/// Values stored in _mTabBtnState and _mPreTabBtnState; OpenOrCloseTab maps each one to exactly
	/// one tab GameObject.
	/// </summary>
	public enum ETabButtonState
	{
		Activity,
		Member,
		Log,
		Manager
	}

	public GameObject _mActivityTab;

	public GameObject _mMemberTab;

	public GameObject _mLogTab;

	public GameObject _mManagerTab;

	public GameObject _mDonateTab;

	public GameObject _mCastCannonsTab;

	public GameObject _mMemberItem;

	public GameObject _mMemberItemContainer;

	public GameObject _mLogItem;

	public GameObject _mLogItemContainer;

	public GameObject _mApplyingItem;

	public GameObject _mApplyingItemContainer;

	public GameObject _mGroupOwnerPackedSprite;

	public UIRadioBtn _mBtnActivity;

	public UIRadioBtn _mBtnMember;

	public UIRadioBtn _mBtnLog;

	public UIRadioBtn _mBtnManager;

	public UIButton _mBtnClose;

	public UIRadioBtn _mRaBtnDonate;

	public UIRadioBtn _mRaBtnCastCannons;

	public UIButton _mBtnDonate;

	public UIButton _mBtnCastCannons;

	public UIButton _mBtnEditNotice;

	public UIButton _mBtnDismissGroup;

	public UIButton _mBtnQuitGroup;

	public UIScrollList _mListGroupMember;

	public UIScrollList _mListGroupLog;

	public UIScrollList _mListApplyingMember;

	public SpriteText _mActivityDonateRewardTitle;

	public SpriteText _mActivityCastCannonsRewardTitle;

	public SpriteText _mMemberTxtGroupName;

	public SpriteText _mMemberTxtGroupLevel;

	public SpriteText _mTxtMemberGroupMemberCount;

	public SpriteText _mTxtMemberGroupContribute;

	public SpriteText _mManagerTxtGroupName;

	public SpriteText _mManagerTxtGroupLevel;

	public SpriteText _mManagerTxtGroupMemberCount;

	public SpriteText _mManagerTxtMemberGroupExperience;

	public SpriteText _mActivityTxtGroupName;

	public SpriteText _mActivityTxtGroupLevel;

	public SpriteText _mActivityTxtGroupGold;

	public SpriteText _mActivityTxtGroupDiamond;

	public SpriteText _mActivityTxtGroupFeats;

	public SpriteText _mActivityTxtGroupContribute;

	public UIProgressBar _mActivityLevelProgress;

	public PackedSprite _mLevelUpEffect;

	/// <summary>
	/// Row data for the member tab, kept in the same order as the rows of _mListGroupMember so that
	/// an index found here can be used to remove the matching row from the scroll list.
	/// </summary>
	private List<GroupMemberItemData> _mGroupMemberItemList = new List<GroupMemberItemData>();

	private List<GroupLogItemData> _mGroupLogItemList = new List<GroupLogItemData>();

	private Faction _mFactionData = new Faction();

	private Faction_Member _mFactionMemberData = new Faction_Member();

	private Faction_View_Contribution_Logs_Res.Faction_Contribution _mFactionLogData = new Faction_View_Contribution_Logs_Res.Faction_Contribution();

	private List<Faction_Member> _mFactionMemberDataList = new List<Faction_Member>();

	/// <summary>
	/// Row data for the manager tab's request list; appended in step with _mListApplyingMember, so
	/// RemoveApplyData can remove the same index from both.
	/// </summary>
	private List<GroupApplyingItemData> _mApplyingList = new List<GroupApplyingItemData>();

	private List<GroupMemberItemData> _mMemberList = new List<GroupMemberItemData>();

	public ETabButtonState _mTabBtnState;

	public ETabButtonState _mPreTabBtnState;

	/// <summary>
	/// Holds the current donation costs and rewards. SetLight reloads it from the game data manager
	/// before SetDonateOrCastingText reads it.
	/// </summary>
	private Faction_Donate_Daily_Info_Res _mDonateData = new Faction_Donate_Daily_Info_Res();

	private GroupMemberItemData _mCurrentSelectedItem_Member;

	public GroupApplyingItemData _mCurrentSelectedItem_Manager;

	/// <summary>
	/// Role id of the request row last agreed to or declined; -1 until a row button is pressed.
	/// SearchApplyListIndex looks rows up by this value.
	/// </summary>
	private int _mApplyRemoveId = -1;

	private Transform _mCurLight;

	private Transform _mPreLight;

	private PackedSprite _mCurBigIcon;

	private UIProgressBar _mCastProgress;

	/// <summary>
	/// Null until SetLight loads it. Pressing the cast radio button while it is still null sends a
	/// daily-info request first.
	/// </summary>
	private Faction_Casting_Guns_Daily_Info_Res _mCastingData;

	public int _mPreCastDegree;

	public bool _mIsRefreshLog = true;

	public bool _mIsRefreshApplyMember = true;

	public bool _mIsRefreshMember = true;

	/// <summary>
	/// Read by SetDonateOrCastingText: when true, the cast progress bar is filled and the level-up
	/// animation plays instead of showing the real ratio.
	/// </summary>
	public bool _mIsLevelUpEffect;

	public bool _mIsShowShine = true;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
		{
			return;
		}
		_mIsLoaded = true;
		base.GUILevel = 13;
		// Requests member info and the first 20 join requests (records 0 to 20); their results are
		// shown later through the Update* methods.
		NetSender.Instance.RequestFactionMemberInfo();
		NetSender.Instance.RequestFactionGetAllApply(0, 20);
		// The PlayerPrefs key joins today's date, the faction name and the player name. The notice
		// window therefore opens once per day per faction and player, and again the same day
		// whenever the stored bulletin text no longer matches the current one.
		if (!PlayerPrefs.HasKey(DateTime.Now.ToString("yyyy-MM-dd") + Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionName + Globals.Instance.MGameDataManager.MActorData.BasicData.Name))
		{
			PlayerPrefs.SetString(DateTime.Now.ToString("yyyy-MM-dd") + Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionName + Globals.Instance.MGameDataManager.MActorData.BasicData.Name, Globals.Instance.MGameDataManager.GetGroupData().factionBulletin.factionBulletin);
			Globals.Instance.MGUIManager.CreateWindow(delegate(GUIArmyGroupNotice gui)
			{
				gui.UpdateData(Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionName, Globals.Instance.MGameDataManager.GetGroupData().factionBulletin.factionBulletin);
			});
		}
		else if (!Globals.Instance.MGameDataManager.GetGroupData().factionBulletin.factionBulletin.Equals(PlayerPrefs.GetString(DateTime.Now.ToString("yyyy-MM-dd") + Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionName + Globals.Instance.MGameDataManager.MActorData.BasicData.Name)))
		{
			// Stores the changed bulletin under today's key before showing it, so it won't pop up
			// again until the text changes once more.
			PlayerPrefs.SetString(DateTime.Now.ToString("yyyy-MM-dd") + Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionName + Globals.Instance.MGameDataManager.MActorData.BasicData.Name, Globals.Instance.MGameDataManager.GetGroupData().factionBulletin.factionBulletin);
			Globals.Instance.MGUIManager.CreateWindow(delegate(GUIArmyGroupNotice gui)
			{
				gui.UpdateData(Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionName, Globals.Instance.MGameDataManager.GetGroupData().factionBulletin.factionBulletin);
			});
		}
		// Resets the shine flag; ButtonDelegate sets it to false the first time the manager tab
		// opens.
		_mIsShowShine = true;
		NetSender.Instance.RequestFactionCastingGunsResult();
		NetSender.Instance.RequestFactionDonateDailyInfo();
		// All buttons and radio buttons share ButtonDelegate, which tells them apart by reference.
		_mBtnActivity.SetValueChangedDelegate(ButtonDelegate);
		_mBtnMember.SetValueChangedDelegate(ButtonDelegate);
		_mBtnLog.SetValueChangedDelegate(ButtonDelegate);
		_mBtnManager.SetValueChangedDelegate(ButtonDelegate);
		_mRaBtnDonate.SetValueChangedDelegate(ButtonDelegate);
		_mRaBtnCastCannons.SetValueChangedDelegate(ButtonDelegate);
		_mBtnClose.SetValueChangedDelegate(ButtonDelegate);
		_mBtnEditNotice.SetValueChangedDelegate(ButtonDelegate);
		_mBtnDismissGroup.SetValueChangedDelegate(ButtonDelegate);
		_mBtnQuitGroup.SetValueChangedDelegate(ButtonDelegate);
		_mBtnDonate.SetValueChangedDelegate(ButtonDelegate);
		_mBtnCastCannons.SetValueChangedDelegate(ButtonDelegate);
		// Each list's scroll delegate loads the next page of 20 once the list is scrolled to its
		// end.
		_mListGroupLog.SetScrollChangeDelegate(GroupLogListDelegate);
		_mListApplyingMember.SetScrollChangeDelegate(GroupApplyMemberListDelegate);
		_mListGroupMember.SetScrollChangeDelegate(GroupMemberListDelegate);
	}

	/// <summary>
	/// Loads the next page of members once the scroll position reaches 1. A row count that is a
	/// multiple of 20 means the last page was full, so more may exist. For example, 40 rows sends a
	/// request for (40, 60). Clearing _mIsRefreshMember blocks further requests until that flag is
	/// set true again.
	/// </summary>
	public void GroupMemberListDelegate(float _mCurPos)
	{
		if (_mCurPos >= 1f && _mListGroupMember.Count % 20 == 0 && _mIsRefreshMember)
		{
			RequestAllMemberData(_mListGroupMember.Count, _mListGroupMember.Count + 20);
			_mIsRefreshMember = false;
		}
	}

	/// <summary>
	/// Same paging rule as the member list, applied to join requests. The request arguments are the
	/// current row count and that count plus 20.
	/// </summary>
	public void GroupApplyMemberListDelegate(float _mCurPos)
	{
		if (_mCurPos >= 1f && _mListApplyingMember.Count % 20 == 0 && _mIsRefreshApplyMember)
		{
			RequestManagerMemberData(_mListApplyingMember.Count, _mListApplyingMember.Count + 20);
			_mIsRefreshApplyMember = false;
		}
	}

	/// <summary>
	/// Like the member paging, but the Count / 20 &lt; 5 test stops at five pages: at 100 rows, 100
	/// / 20 = 5, so no further log requests are sent.
	/// </summary>
	public void GroupLogListDelegate(float _mCurPos)
	{
		if (_mCurPos >= 1f && _mListGroupLog.Count % 20 == 0 && _mListGroupLog.Count / 20 < 5 && _mIsRefreshLog)
		{
			RequestAllLogData(_mListGroupLog.Count, _mListGroupLog.Count + 20);
			_mIsRefreshLog = false;
		}
	}

	/// <summary>
	/// Switches the button off in three ways: its collider stops taking clicks, the given delegate
	/// is removed, and it is drawn in the DISABLED state. SetLight uses it when a daily action can
	/// no longer be taken.
	/// </summary>
	public void SetButtonActive(UIButton _mBtn, EZValueChangedDelegate _mDelegate)
	{
		_mBtn.collider.enabled = false;
		_mBtn.RemoveValueChangedDelegate(_mDelegate);
		_mBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
	}

	public void SetTitleData()
	{
		// Fills the level bar with experience over experience needed. For example, 300 / 1200
		// gives 0.25.
		_mActivityLevelProgress.Value = (float)_mFactionData.factionDegree.factionExp / (float)_mFactionData.factionDegree.nextLevelExp;
		_mActivityTxtGroupName.Text = _mFactionData.factionBase.factionName;
		_mActivityTxtGroupGold.Text = Globals.Instance.MDataTableManager.GetWordText(23100006) + " " + Globals.Instance.MGameDataManager.MActorData.WealthData.Money;
		_mActivityTxtGroupDiamond.Text = Globals.Instance.MDataTableManager.GetWordText(23100007) + " " + Globals.Instance.MGameDataManager.MActorData.WealthData.GoldIngot;
		_mActivityTxtGroupFeats.Text = Globals.Instance.MDataTableManager.GetWordText(23100008) + " " + Globals.Instance.MGameDataManager.MActorData.RankData.CurrentRankFeat;
		_mActivityTxtGroupContribute.Text = Globals.Instance.MDataTableManager.GetWordText(24500045) + " " + _mFactionMemberData.factionContribution;
		_mActivityTxtGroupLevel.Text = Globals.Instance.MDataTableManager.GetWordText(24500080) + " " + _mFactionData.factionDegree.factionDegree;
		// The member-count format text receives the current member count and the level's maximum.
		// The resulting string is shared by the member and manager tabs.
		string memberCountFormat = Globals.Instance.MDataTableManager.GetWordText(24500044);
		string memberCountText = string.Format(memberCountFormat, _mFactionData.factionCurrentNumber, _mFactionData.factionDegree.factionMaxNumber);
		_mMemberTxtGroupName.Text = _mFactionData.factionBase.factionName;
		_mTxtMemberGroupMemberCount.Text = memberCountText;
		_mTxtMemberGroupContribute.Text = Globals.Instance.MDataTableManager.GetWordText(24500045) + " " + _mFactionMemberData.factionContribution;
		_mMemberTxtGroupLevel.Text = Globals.Instance.MDataTableManager.GetWordText(24500080) + " " + _mFactionData.factionDegree.factionDegree;
		_mManagerTxtGroupMemberCount.Text = memberCountText;
		_mManagerTxtGroupName.Text = _mFactionData.factionBase.factionName;
		string experienceText = Globals.Instance.MDataTableManager.GetWordText(24500057) + " " + _mFactionData.factionDegree.factionExp + "/" + _mFactionData.factionDegree.nextLevelExp;
		_mManagerTxtMemberGroupExperience.Text = experienceText;
		_mManagerTxtGroupLevel.Text = Globals.Instance.MDataTableManager.GetWordText(24500080) + " " + _mFactionData.factionDegree.factionDegree;
		// Players other than the faction's owner role get the manager tab button moved 8 units on
		// z. SetShineShow uses the same +8 offset when it hides the shine.
		if (Globals.Instance.MGameDataManager.MActorData.PlayerID != Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionRoleId)
		{
			_mBtnManager.transform.localPosition += new Vector3(0f, 0f, 8f);
		}
	}

	/// <summary>
	/// SetLight must load the data field first, because SetDonateOrCastingText reads that field. A
	/// degree of -1 forces level 5 and disables the action button. The donate tab's big icon
	/// follows the level. The cast tab's big icon follows resultDegree instead.
	/// </summary>
	public void SetLight(int level, bool isDonate)
	{
		if (isDonate)
		{
			_mDonateData = Globals.Instance.MGameDataManager.GetDonateData();
			SetDonateOrCastingText(_mDonateTab);
			if (_mDonateData.donateDegree == -1)
			{
				level = 5;
				SetButtonActive(_mBtnDonate, ButtonDelegate);
			}
			SetLightVisiable(_mDonateTab, level);
			SetBigIconValueChange(_mDonateTab, level);
		}
		else
		{
			_mCastingData = Globals.Instance.MGameDataManager.GetCastData();
			SetDonateOrCastingText(_mCastCannonsTab);
			if (_mCastingData.castingGunsDegree == -1)
			{
				level = 5;
				SetButtonActive(_mBtnCastCannons, ButtonDelegate);
			}
			SetLightVisiable(_mCastCannonsTab, level);
			SetBigIconValueChange(_mCastCannonsTab, _mCastingData.resultDegree);
		}
	}

	/// <summary>
	/// Fills the material, cost and reward texts of the donate or cast tab. Which tab is meant is
	/// decided only by whether the GameObject's name contains "Donate". Every field starts at -1,
	/// so a degree left at -1 falls into the branch that shows only fixed texts.
	/// </summary>
	public void SetDonateOrCastingText(GameObject _mGo)
	{
		SpriteText materialTitleTxt = _mGo.transform.FindChild("GroupMaterialTitleTxt").GetComponent<SpriteText>();
		SpriteText addTitleTxt = _mGo.transform.FindChild("GroupAddTitleTxt").GetComponent<SpriteText>();
		SpriteText needTitleTxt = _mGo.transform.FindChild("GroupNeedTitleTxt").GetComponent<SpriteText>();
		string materialTitle = string.Empty;
		string needTitle = string.Empty;
		string addTitle = string.Empty;
		int money = -1;
		int ingot = -1;
		int degree = -1;
		int castingPoint = -1;
		int feat = -1;
		int contribution = -1;
		int factionExp = -1;
		int receiveMoney = -1;
		if (_mGo.name.Contains("Donate"))
		{
			money = _mDonateData.donateMoney;
			ingot = _mDonateData.donateIngot;
			degree = _mDonateData.donateDegree;
			feat = _mDonateData.receiveFeat;
			contribution = _mDonateData.receiveFactionContribution;
			factionExp = _mDonateData.receiveFactionExp;
			receiveMoney = _mDonateData.receiveMoney;
		}
		else
		{
			// The progress bar is found as a child named after the tab itself plus "Progress".
			_mCastProgress = _mGo.transform.FindChild(_mGo.name + "Progress").GetComponent<UIProgressBar>();
			if (_mIsLevelUpEffect)
			{
				_mCastProgress.Value = 1f;
				_mLevelUpEffect.gameObject.active = true;
				_mLevelUpEffect.PlayAnim("LevelUp");
				// When the level-up animation finishes, LevelUpEffectCompleteDelegate hides it and
				// sets the bar back to the real point ratio.
				_mLevelUpEffect.SetAnimCompleteDelegate(LevelUpEffectCompleteDelegate);
			}
			else
			{
				_mCastProgress.Value = (float)_mCastingData.resultCastingGunsPointNowLevel / (float)_mCastingData.nextLevelCastingGunsPoint;
			}
			money = _mCastingData.castingGunsMoney;
			ingot = _mCastingData.castingGunsIngot;
			degree = _mCastingData.castingGunsDegree;
			castingPoint = _mCastingData.receiveCastingGunsPoint;
			feat = _mCastingData.receiveFeat;
			contribution = _mCastingData.receiveFactionContribution;
			factionExp = _mCastingData.receiveFactionExp;
			receiveMoney = _mCastingData.receiveMoney;
			// With no casting left today, the material title comes from the result degree:
			// resultDegree 2 reads text entry 24500075 + 2 - 1 = 24500076, and a resultDegree of 0
			// reads 24500090. This title stays in place because the later else branch does not
			// overwrite it for the cast tab.
			if (degree < 0)
			{
				if (_mCastingData.resultDegree != 0)
				{
					materialTitle = Globals.Instance.MDataTableManager.GetWordText(24500075 + _mCastingData.resultDegree - 1);
				}
				else
				{
					materialTitle = Globals.Instance.MDataTableManager.GetWordText(24500090);
				}
				materialTitleTxt.Text = materialTitle;
			}
		}
		if (degree >= 0)
		{
			// The text entry is offset by degree, so degree 1 reads 24500070 and degree 3 reads
			// 24500072.
			materialTitle = Globals.Instance.MDataTableManager.GetWordText(24500070 + degree - 1);
			// A money cost of zero means the cost is shown in ingots; any other value shows it in
			// money.
			if (money == 0)
			{
				needTitle = string.Format(Globals.Instance.MDataTableManager.GetWordText(24500035), Globals.Instance.MDataTableManager.GetWordText(10810264) + "x" + ingot);
			}
			else
			{
				needTitle = string.Format(Globals.Instance.MDataTableManager.GetWordText(24500035), Globals.Instance.MDataTableManager.GetWordText(10820258) + "x" + money);
			}
			string expReward = Globals.Instance.MDataTableManager.GetWordText(24500057) + "x" + factionExp;
			// The cast tab puts casting points in front of the experience reward. It also replaces
			// the degree-based material title with the result-degree title used above.
			if (_mGo.name.Contains("CastCannons"))
			{
				string pointReward = Globals.Instance.MDataTableManager.GetWordText(24500089) + "x" + castingPoint;
				expReward = pointReward + "," + expReward;
				if (_mCastingData.resultDegree != 0)
				{
					materialTitle = Globals.Instance.MDataTableManager.GetWordText(24500075 + _mCastingData.resultDegree - 1);
				}
				else
				{
					materialTitle = Globals.Instance.MDataTableManager.GetWordText(24500090);
				}
			}
			string featReward = Globals.Instance.MDataTableManager.GetWordText(23100008) + "x" + feat;
			string contributionReward = Globals.Instance.MDataTableManager.GetWordText(24500045) + "x" + contribution;
			string moneyReward = Globals.Instance.MDataTableManager.GetWordText(10820258) + "x" + receiveMoney;
			// The newline puts the money reward on its own line inside the reward format.
			string rewards = featReward + "," + contributionReward + ",\n" + moneyReward;
			addTitle = string.Format(Globals.Instance.MDataTableManager.GetWordText(24500036), expReward, rewards);
			addTitleTxt.Text = addTitle;
			materialTitleTxt.Text = materialTitle;
			needTitleTxt.Text = needTitle;
		}
		else
		{
			// The donate tab shows two fixed texts. The cast tab changes only the cost text and
			// keeps the material title set earlier. In both cases the reward text is cleared.
			if (_mGo.name.Contains("Donate"))
			{
				materialTitleTxt.Text = Globals.Instance.MDataTableManager.GetWordText(24500074);
				needTitleTxt.Text = Globals.Instance.MDataTableManager.GetWordText(24500086);
			}
			else
			{
				needTitleTxt.Text = Globals.Instance.MDataTableManager.GetWordText(24500087);
			}
			addTitleTxt.Text = string.Empty;
		}
	}

	/// <summary>
	/// Registered as an animation-complete callback in SetDonateOrCastingText; it reads
	/// _mCastingData and _mCastProgress as they are when the animation ends.
	/// </summary>
	private void LevelUpEffectCompleteDelegate(SpriteBase sprite)
	{
		_mLevelUpEffect.gameObject.active = false;
		_mCastProgress.Value = (float)_mCastingData.resultCastingGunsPointNowLevel / (float)_mCastingData.nextLevelCastingGunsPoint;
	}

	/// <summary>
	/// Caches the faction and the player's own member record. SetTitleData reads both, so
	/// SetBaseData must run before it.
	/// </summary>
	public void SetBaseData()
	{
		SetFactionData(Globals.Instance.MGameDataManager.GetGroupData());
		SetFactionMemberData(Globals.Instance.MGameDataManager.GetMemberData());
	}

	private void SetFactionData(Faction _mData)
	{
		_mFactionData = _mData;
	}

	private void SetFactionMemberData(Faction_Member _mData)
	{
		_mFactionMemberData = _mData;
	}

	private void SetFactionLogData(Faction_View_Contribution_Logs_Res.Faction_Contribution _mData)
	{
		_mFactionLogData = _mData;
	}

	/// <summary>
	/// Brings the light for the given level forward (z = -4.5) and pushes the previous level's
	/// light back (z = 4). For index 3 on the donate tab, PackedSpriteDonate3Light comes forward
	/// and PackedSpriteDonate2Light moves back. Index 1 has no previous light to move.
	/// </summary>
	private void SetLightVisiable(GameObject go, int index)
	{
		string prefix = string.Empty;
		if (go.name.Contains("Donate"))
		{
			prefix = "Donate";
		}
		else
		{
			prefix = "CastCannons";
		}
		_mCurLight = go.transform.FindChild("PackedSprite" + prefix + index + "Light");
		_mCurLight.localPosition = new Vector3(_mCurLight.localPosition.x, _mCurLight.localPosition.y, -4.5f);
		if (index > 1)
		{
			_mPreLight = go.transform.FindChild("PackedSprite" + prefix + (index - 1) + "Light");
			_mPreLight.localPosition = new Vector3(_mPreLight.localPosition.x, _mPreLight.localPosition.y, 4f);
		}
	}

	/// <summary>
	/// Sets the large icon's animation by index. The donate tab subtracts one first, so level 3
	/// plays animation 2. The cast tab uses its index unchanged.
	/// </summary>
	private void SetBigIconValueChange(GameObject go, int index)
	{
		string prefix = string.Empty;
		if (go.name.Contains("Donate"))
		{
			index--;
			prefix = "Donate";
		}
		else
		{
			prefix = "CastCannons";
		}
		_mCurBigIcon = go.transform.FindChild("PackedSprite" + prefix).GetComponent<PackedSprite>();
		_mCurBigIcon.PlayAnim(index);
	}

	/// <summary>
	/// Deactivates the tab recorded in _mPreTabBtnState, then activates the one in _mTabBtnState.
	/// Callers must set the new state before calling and copy it into _mPreTabBtnState afterwards,
	/// or the next switch will hide the wrong tab.
	/// </summary>
	public void OpenOrCloseTab()
	{
		switch (_mPreTabBtnState)
		{
		case ETabButtonState.Activity:
			_mActivityTab.SetActiveRecursively(false);
			break;
		case ETabButtonState.Member:
			_mMemberTab.SetActiveRecursively(false);
			break;
		case ETabButtonState.Log:
			_mLogTab.SetActiveRecursively(false);
			break;
		case ETabButtonState.Manager:
			_mManagerTab.SetActiveRecursively(false);
			break;
		}
		switch (_mTabBtnState)
		{
		case ETabButtonState.Activity:
			_mActivityTab.SetActiveRecursively(true);
			break;
		case ETabButtonState.Member:
			_mMemberTab.SetActiveRecursively(true);
			break;
		case ETabButtonState.Log:
			_mLogTab.SetActiveRecursively(true);
			break;
		case ETabButtonState.Manager:
			_mManagerTab.SetActiveRecursively(true);
			break;
		}
	}

	private void ButtonDelegate(IUIObject _btn)
	{
		// Radio buttons raise this event when they turn off as well as when they turn on. Only the
		// turn-on event is handled, so each selection runs once.
		if (_btn.GetType() == typeof(UIRadioBtn))
		{
			UIRadioBtn radioBtn = _btn as UIRadioBtn;
			if (!radioBtn.Value)
			{
				return;
			}
		}
		else if (_btn.GetType() == typeof(UIButton))
		{
			Debug.Log("uibutton btn ");
		}
		if (_btn == _mBtnActivity)
		{
			_mTabBtnState = ETabButtonState.Activity;
			OpenOrCloseTab();
			// Opening the activity tab always shows its donate sub-tab: the cast sub-tab is hidden
			// and the donate radio button is selected.
			_mCastCannonsTab.SetActiveRecursively(false);
			_mRaBtnDonate.Value = true;
			_mRaBtnCastCannons.Value = false;
			_mPreTabBtnState = _mTabBtnState;
		}
		else if (_btn == _mBtnMember)
		{
			_mTabBtnState = ETabButtonState.Member;
			OpenOrCloseTab();
			// For the owner, the quit button is moved 8 units on z and its collider disabled.
			// Checking that the collider is still enabled keeps the offset from being added again
			// on each visit. TransferSuccessUpdate undoes both.
			if (Globals.Instance.MGameDataManager.MActorData.PlayerID == Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionRoleId && _mBtnQuitGroup.collider.enabled)
			{
				_mBtnQuitGroup.transform.localPosition += new Vector3(0f, 0f, 8f);
				_mBtnQuitGroup.collider.enabled = false;
			}
			_mPreTabBtnState = _mTabBtnState;
			// A non-empty list whose row count is a multiple of 20 is kept as it is. Any other
			// count, including zero or a partly filled page such as 13 rows, is cleared and
			// reloaded from record 0.
			if (_mListGroupMember.Count > 0 && _mListGroupMember.Count % 20 == 0)
			{
				return;
			}
			_mListGroupMember.ClearList(true);
			_mMemberList.Clear();
			_mCurrentSelectedItem_Member = null;
			RequestAllMemberData(0, 20);
		}
		else if (_btn == _mBtnLog)
		{
			_mTabBtnState = ETabButtonState.Log;
			OpenOrCloseTab();
			_mPreTabBtnState = _mTabBtnState;
			// The log list is loaded only while empty; after that, rows are added only by
			// scrolling.
			if (_mListGroupLog.Count > 0)
			{
				return;
			}
			RequestAllLogData(0, 20);
		}
		else if (_btn == _mBtnManager && Globals.Instance.MGameDataManager.MActorData.PlayerID == Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionRoleId)
		{
			_mTabBtnState = ETabButtonState.Manager;
			_mIsShowShine = false;
			OpenOrCloseTab();
			_mPreTabBtnState = _mTabBtnState;
			if (_mListApplyingMember.Count > 0 && _mListApplyingMember.Count % 20 == 0)
			{
				return;
			}
			InitApplyList();
		}
		else if (_btn == _mBtnClose)
		{
			Close(true);
		}
		// Handles buttons that belong to the current tab's content; a tab button press also passes
		// through here and matches none of them.
		switch (_mTabBtnState)
		{
		case ETabButtonState.Activity:
			if (_btn == _mRaBtnDonate)
			{
				_mCastCannonsTab.SetActiveRecursively(false);
				_mDonateTab.SetActiveRecursively(true);
			}
			else if (_btn == _mRaBtnCastCannons)
			{
				if (_mCastingData == null)
				{
					NetSender.Instance.RequestFactionCastingGunsDailyInfo();
				}
				_mCastCannonsTab.SetActiveRecursively(true);
				_mDonateTab.SetActiveRecursively(false);
				_mLevelUpEffect.gameObject.active = false;
			}
			else if (_btn == _mBtnDonate)
			{
				// At degree 1 the donation is sent at once; at any other degree the player
				// confirms first in an OK/Cancel dialog of type DONATE_CONFIRM.
				if (_mDonateData.donateDegree == 1)
				{
					NetSender.Instance.RequestFactionDonate();
				}
				else
				{
					Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dlg)
					{
						dlg.SetDialogType(EDialogType.DONATE_CONFIRM);
						dlg.SetTextAnchor(ETextAnchor.MiddleLeft);
					}, EDialogStyle.DialogOkCancel);
				}
			}
			else if (_btn == _mBtnCastCannons)
			{
				if (_mCastingData.castingGunsDegree == 1)
				{
					NetSender.Instance.RequestFactionCastingGuns();
				}
				else
				{
					Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dlg)
					{
						dlg.SetDialogType(EDialogType.CAST_GUNS_CONFIRM);
						dlg.SetTextAnchor(ETextAnchor.MiddleLeft);
					}, EDialogStyle.DialogOkCancel);
				}
			}
			break;
		case ETabButtonState.Member:
			if (_btn == _mBtnQuitGroup)
			{
				Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dlg)
				{
					dlg.SetDialogType(EDialogType.QUIT_GROUP);
					dlg.SetTextAnchor(ETextAnchor.MiddleLeft);
				}, EDialogStyle.DialogOkCancel);
			}
			break;
		case ETabButtonState.Manager:
			if (_btn == _mBtnEditNotice)
			{
				Globals.Instance.MGUIManager.CreateWindow(delegate(GUIArmyGroupNoticeEdit gui)
				{
					gui.SetNoticeText(Globals.Instance.MGameDataManager.GetGroupData().factionBulletin.factionBulletin);
				});
			}
			else if (_btn == _mBtnDismissGroup)
			{
				Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dlg)
				{
					dlg.SetDialogType(EDialogType.DISMISS_GROUP);
					dlg.SetTextAnchor(ETextAnchor.MiddleLeft);
				}, EDialogStyle.DialogOkCancel);
			}
			break;
		}
		Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
	}

	/// <summary>
	/// Handles every button on a member row. Each button's Data holds its row object, which is how
	/// the row is found again. Expel and transfer store the target's id and name in the game data
	/// manager when their dialog opens, so the dialog's result can act on them, and
	/// RemoveMemberData later finds the expelled row through GetExpelId.
	/// </summary>
	private void MemberListItemButtonDelegate(IUIObject _btn)
	{
		GroupMemberItemData groupMemberItemData = (GroupMemberItemData)((IEZDragDrop)_btn).Data;
		if (_btn == groupMemberItemData._mBtnExpel)
		{
			Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.EXPEL_MEMBER_TIP);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft);
			}, EDialogStyle.DialogOkCancel);
			Globals.Instance.MGameDataManager.SetExpelId(groupMemberItemData.GetRoleId());
			Globals.Instance.MGameDataManager.SetRoleName(groupMemberItemData.GetRoleName());
		}
		else if (_btn == groupMemberItemData._mBtnTransferOwner)
		{
			Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.TRANSFER_OWNER_TIP);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft);
			}, EDialogStyle.DialogOkCancel);
			Globals.Instance.MGameDataManager.SetTransferId(groupMemberItemData.GetRoleId());
			Globals.Instance.MGameDataManager.SetRoleName(groupMemberItemData.GetRoleName());
		}
		else if (_btn == groupMemberItemData._mBtnBg)
		{
			// The newly pressed row gets SetSelectBgVisiable(false), and the row that was selected
			// before gets true. Pressing the selected row again changes nothing.
			if (_mCurrentSelectedItem_Member == null)
			{
				SetMemberSelectVisiable(groupMemberItemData, false);
			}
			else if (_mCurrentSelectedItem_Member != groupMemberItemData)
			{
				_mCurrentSelectedItem_Member.SetSelectBgVisiable(true, Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionRoleId);
				SetMemberSelectVisiable(groupMemberItemData, false);
			}
			_mCurrentSelectedItem_Member = groupMemberItemData;
		}
		Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
	}

	private void SetMemberSelectVisiable(GroupMemberItemData t_data, bool _mIsVisiable)
	{
		t_data.SetSelectBgVisiable(_mIsVisiable, Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionRoleId);
	}

	/// <summary>
	/// After a request row is removed, selects the row before it; if the first of two or more was
	/// removed, selects the next one; with one row, clears the selection.
	/// </summary>
	public void SelectReviewItem()
	{
		// Finds the row whose role id equals _mApplyRemoveId. If none matches, the index is -1 and
		// the selection is left as it is.
		int index = SearchApplyListIndex(_mApplyingList);
		if (index > 0)
		{
			// Index 3 selects row 2, the row above the one being removed.
			_mApplyingList[index - 1].SetSelectBgVisiable(false);
			_mCurrentSelectedItem_Manager = _mApplyingList[index - 1];
		}
		else if (index == 0)
		{
			if (_mApplyingList.Count >= 2)
			{
				_mApplyingList[1].SetSelectBgVisiable(false);
				_mCurrentSelectedItem_Manager = _mApplyingList[1];
			}
			else if (_mApplyingList.Count == 1)
			{
				_mCurrentSelectedItem_Manager = null;
			}
		}
	}

	/// <summary>
	/// Both arguments are passed through unchanged; the paging code sends the current row count and
	/// that count plus 20.
	/// </summary>
	public void RequestAllMemberData(int startRoleId, int limitRoleId)
	{
		NetSender.Instance.RequestFactionGetAlllMember(startRoleId, limitRoleId);
	}

	public void UpdateMemberData()
	{
		FillMemberDataList(Globals.Instance.MGameDataManager.GetMemberItemData());
	}

	/// <summary>
	/// Clears the scroll list, the parallel row list and the selection together before asking for
	/// records 0 to 20, so the two lists stay the same length.
	/// </summary>
	public void InitApplyList()
	{
		_mListApplyingMember.ClearList(true);
		_mApplyingList.Clear();
		_mCurrentSelectedItem_Manager = null;
		RequestManagerMemberData(0, 20);
	}

	public void UpdateApplyData()
	{
		FillApplyData(Globals.Instance.MGameDataManager.GetApplyItemData());
	}

	public void UpdateLogData()
	{
		FillLogDataList(Globals.Instance.MGameDataManager.GetLogItemData());
	}

	/// <summary>
	/// Removes the matching row at the same index from both the data list and the scroll list,
	/// keeping them aligned. Does nothing when no row has _mApplyRemoveId.
	/// </summary>
	public void RemoveApplyData()
	{
		int index = SearchApplyListIndex(_mApplyingList);
		if (index != -1)
		{
			_mApplyingList.RemoveAt(index);
			_mListApplyingMember.RemoveItem(index, true);
		}
	}

	private int SearchApplyListIndex(List<GroupApplyingItemData> _mList)
	{
		for (int i = 0; i < _mList.Count; i++)
		{
			if (_mList[i].GetRoleId() == _mApplyRemoveId)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Runs after ownership has moved to someone else. It reverses the quit button's z offset and
	/// re-enables its collider, which ButtonDelegate had changed for the owner. It then reloads the
	/// member info and the first 20 members.
	/// </summary>
	public void TransferSuccessUpdate()
	{
		_mCurrentSelectedItem_Member = null;
		_mBtnQuitGroup.transform.localPosition -= new Vector3(0f, 0f, 8f);
		_mBtnQuitGroup.collider.enabled = true;
		NetSender.Instance.RequestFactionMemberInfo();
		_mListGroupMember.ClearList(true);
		_mMemberList.Clear();
		NetSender.Instance.RequestFactionGetAlllMember(0, 20);
	}

	/// <summary>
	/// Finds the expelled member through the id stored in the game data manager and removes that
	/// row from both lists. It also clears the selection, since that may have pointed at the
	/// removed row.
	/// </summary>
	public void RemoveMemberData()
	{
		int index = SearchMemberListIndex(_mMemberList);
		if (index != -1)
		{
			_mMemberList.RemoveAt(index);
			_mListGroupMember.RemoveItem(index, true);
			_mCurrentSelectedItem_Member = null;
		}
	}

	private int SearchMemberListIndex(List<GroupMemberItemData> _mList)
	{
		for (int i = 0; i < _mList.Count; i++)
		{
			if (_mList[i].GetRoleId() == Globals.Instance.MGameDataManager.GetExpelId())
			{
				return i;
			}
		}
		return -1;
	}

	public void FillApplyData(List<Faction_Member> _mList)
	{
		foreach (Faction_Member item in _mList)
		{
			UpdateManagerMemberData(item, _mListApplyingMember);
		}
	}

	public void FillMemberDataList(List<Faction_Member> _mList)
	{
		foreach (Faction_Member item in _mList)
		{
			FillMemberData(item, _mListGroupMember);
		}
	}

	public void FillLogDataList(List<Faction_View_Contribution_Logs_Res.Faction_Contribution> _mList)
	{
		foreach (Faction_View_Contribution_Logs_Res.Faction_Contribution item in _mList)
		{
			FillAllLogData(item, _mListGroupLog);
		}
	}

	/// <summary>
	/// Builds one member row from the item prefab and adds it to the given scroll list, recording
	/// its data in _mMemberList in the same order.
	/// </summary>
	public void FillMemberData(Faction_Member _mData, UIScrollList _scrollList)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(_mMemberItem);
		// The owner badge is attached to whichever row is added first, when the list is still
		// empty. This relies on the first record of the first page being the owner.
		if (_scrollList.Count == 0)
		{
			Transform transform = ((GameObject)UnityEngine.Object.Instantiate(_mGroupOwnerPackedSprite)).transform;
			transform.parent = gameObject.transform;
		}
		GroupMemberItemData groupMemberItemData = new GroupMemberItemData();
		groupMemberItemData.SetFactionMemberData(_mData);
		_mMemberList.Add(groupMemberItemData);
		groupMemberItemData._mBtnBg = gameObject.transform.Find("BgBtn").GetComponent<UIButton>();
		groupMemberItemData._mPsSelectBg = gameObject.transform.Find("SelectedBg").GetComponent<PackedSprite>();
		groupMemberItemData._mBtnExpel = gameObject.transform.Find("ExpelBtn").GetComponent<UIButton>();
		groupMemberItemData._mBtnTransferOwner = gameObject.transform.Find("TransferOwnerBtn").GetComponent<UIButton>();
		groupMemberItemData._mTxtName = gameObject.transform.Find("MemberListNameTxt").GetComponent<SpriteText>();
		groupMemberItemData._mTxtLevel = gameObject.transform.Find("MemberListLevelTxt").GetComponent<SpriteText>();
		groupMemberItemData._mTxtContributeValue = gameObject.transform.Find("MemberListContributeTxt").GetComponent<SpriteText>();
		groupMemberItemData._mTxtLastLoginTime = gameObject.transform.Find("MemberListLoginTimeTxt").GetComponent<SpriteText>();
		groupMemberItemData._mTxtName.Text = groupMemberItemData.GetRoleName();
		groupMemberItemData._mTxtLevel.Text = "Lv." + groupMemberItemData.GetRoleDegree();
		groupMemberItemData._mTxtContributeValue.Text = groupMemberItemData.GetFactionContribution().ToString();
		groupMemberItemData._mTxtLastLoginTime.Text = HelpUtil.JsTime2CSharp(groupMemberItemData.GetLastLoginTime());
		groupMemberItemData._mBtnBg.SetValueChangedDelegate(MemberListItemButtonDelegate);
		groupMemberItemData._mBtnExpel.SetValueChangedDelegate(MemberListItemButtonDelegate);
		groupMemberItemData._mBtnTransferOwner.SetValueChangedDelegate(MemberListItemButtonDelegate);
		// Each button's Data points back to the row object, so MemberListItemButtonDelegate can
		// recover the row from whichever button was pressed.
		groupMemberItemData._mBtnBg.Data = groupMemberItemData;
		groupMemberItemData._mBtnExpel.Data = groupMemberItemData;
		groupMemberItemData._mBtnTransferOwner.Data = groupMemberItemData;
		groupMemberItemData.container = ((GameObject)UnityEngine.Object.Instantiate(_mMemberItemContainer)).GetComponent<UIListItemContainer>();
		groupMemberItemData.container.MakeChild(gameObject);
		_scrollList.AddItem(groupMemberItemData.container);
	}

	public void RequestAllLogData(int startRecordNo, int limitRecordNum)
	{
		NetSender.Instance.RequestFactionViewContributionLogs(startRecordNo, limitRecordNum);
	}

	/// <summary>
	/// Builds one log row. Unlike the other lists, log rows are not kept in a parallel list,
	/// because none is ever looked up again.
	/// </summary>
	public void FillAllLogData(Faction_View_Contribution_Logs_Res.Faction_Contribution _mData, UIScrollList _scrollList)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(_mLogItem);
		GroupLogItemData groupLogItemData = new GroupLogItemData();
		groupLogItemData.SetFactionLogData(_mData);
		groupLogItemData._mTxtMessage = gameObject.transform.Find("LogItemTxt").GetComponent<SpriteText>();
		string logFormat = Globals.Instance.MDataTableManager.GetWordText(24500056);
		string expText = Globals.Instance.MDataTableManager.GetWordText(24500057);
		expText = expText + "x" + groupLogItemData.GetReceiveFactionExp();
		string contributionText = string.Empty;
		string featText = string.Empty;
		// Feat and contribution texts appear only when non-zero. The feat text ends with a comma;
		// for example, feat 5 with contribution 0 leaves just the feat text followed by a comma.
		// Experience is always shown.
		if (groupLogItemData.GetReceiveFeat() != 0)
		{
			featText = Globals.Instance.MDataTableManager.GetWordText(10810260) + "x" + groupLogItemData.GetReceiveFeat() + ",";
		}
		if (groupLogItemData.GetReceiveFactionContribution() != 0)
		{
			contributionText = Globals.Instance.MDataTableManager.GetWordText(24500045) + "x" + groupLogItemData.GetReceiveFactionContribution();
		}
		// Format arguments in order: the time without seconds, the name, the combined
		// feat/contribution text, and the experience text.
		string message = string.Format(logFormat, HelpUtil.JsTime2CSharpWithoutSeconds(groupLogItemData.GetCreateTime()), groupLogItemData.GetAdmiralName(), featText + contributionText, expText);
		groupLogItemData._mTxtMessage.Text = message;
		groupLogItemData.container = ((GameObject)UnityEngine.Object.Instantiate(_mLogItemContainer)).GetComponent<UIListItemContainer>();
		groupLogItemData.container.MakeChild(gameObject);
		_scrollList.AddItem(groupLogItemData.container);
	}

	/// <summary>
	/// Agree and decline both record the row's role id in _mApplyRemoveId before sending the
	/// request. Only agree also stores the role name. The row-press branch uses the same selection
	/// switching as the member list.
	/// </summary>
	private void ManagerListItemButtonDelegate(IUIObject _btn)
	{
		GroupApplyingItemData groupApplyingItemData = (GroupApplyingItemData)((IEZDragDrop)_btn).Data;
		if (_btn == groupApplyingItemData._mBtnAgree)
		{
			_mApplyRemoveId = groupApplyingItemData.GetRoleId();
			Globals.Instance.MGameDataManager.SetRoleName(groupApplyingItemData.GetRoleName());
			NetSender.Instance.RequestIsApprove(_mApplyRemoveId, true);
		}
		else if (_btn == groupApplyingItemData._mBtnDisagree)
		{
			_mApplyRemoveId = groupApplyingItemData.GetRoleId();
			NetSender.Instance.RequestIsApprove(_mApplyRemoveId, false);
		}
		else if (_btn == groupApplyingItemData._mBtnBg)
		{
			if (_mCurrentSelectedItem_Manager == null)
			{
				SetManagerSelectVisiable(groupApplyingItemData, false);
			}
			else if (_mCurrentSelectedItem_Manager != groupApplyingItemData)
			{
				_mCurrentSelectedItem_Manager.SetSelectBgVisiable(true);
				SetManagerSelectVisiable(groupApplyingItemData, false);
			}
			_mCurrentSelectedItem_Manager = groupApplyingItemData;
		}
		Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
	}

	private void SetManagerSelectVisiable(GroupApplyingItemData t_data, bool _mIsVisiable)
	{
		t_data.SetSelectBgVisiable(_mIsVisiable);
	}

	public void RequestManagerMemberData(int startRoleId, int limitRoleId)
	{
		NetSender.Instance.RequestFactionGetAllApply(startRoleId, limitRoleId);
	}

	/// <summary>
	/// Showing the shine starts its animation and moves it 8 units toward -z; hiding stops it and
	/// moves it 8 units back. Calls should alternate, since repeated calls of one kind keep adding
	/// to the offset.
	/// </summary>
	public void SetShineShow(bool isShow)
	{
		PackedSprite shine = _mBtnManager.transform.FindChild("Shine").GetComponent<PackedSprite>();
		if (isShow)
		{
			shine.PlayAnim(shine.name);
			shine.transform.localPosition -= new Vector3(0f, 0f, 8f);
		}
		else
		{
			shine.StopAnim();
			shine.transform.localPosition += new Vector3(0f, 0f, 8f);
		}
	}

	/// <summary>
	/// Builds one join-request row, appends its data to _mApplyingList, and adds the row to the
	/// scroll list so both keep the same order.
	/// </summary>
	public void UpdateManagerMemberData(Faction_Member _mData, UIScrollList _scrollList)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(_mApplyingItem);
		GroupApplyingItemData groupApplyingItemData = new GroupApplyingItemData();
		groupApplyingItemData.SetFactionData(_mData);
		_mApplyingList.Add(groupApplyingItemData);
		groupApplyingItemData._mBtnBg = gameObject.transform.Find("BgBtn").GetComponent<UIButton>();
		groupApplyingItemData._mPsSelectBg = gameObject.transform.Find("SelectedBg").GetComponent<PackedSprite>();
		groupApplyingItemData._mBtnAgree = gameObject.transform.Find("AgreeBtn").GetComponent<UIButton>();
		groupApplyingItemData._mBtnDisagree = gameObject.transform.Find("DisagreeBtn").GetComponent<UIButton>();
		groupApplyingItemData._mTxtName = gameObject.transform.Find("ApplyingListNameTxt").GetComponent<SpriteText>();
		string nameFormat = Globals.Instance.MDataTableManager.GetWordText(24500060);
		string roleName = groupApplyingItemData.GetRoleName();
		// Pads the name with spaces up to 16 GB2312 bytes so the level column lines up. For
		// example, a 6-byte name gets 10 spaces, while a name of 16 bytes or more gets none.
		int byteCount = Encoding.GetEncoding("GB2312").GetByteCount(roleName);
		for (int i = 0; i < 16 - byteCount; i++)
		{
			roleName += " ";
		}
		string nameText = string.Format(nameFormat, roleName, "Lv." + groupApplyingItemData.GetRoleDegree());
		groupApplyingItemData._mTxtName.Text = nameText;
		groupApplyingItemData._mBtnBg.SetValueChangedDelegate(ManagerListItemButtonDelegate);
		groupApplyingItemData._mBtnAgree.SetValueChangedDelegate(ManagerListItemButtonDelegate);
		groupApplyingItemData._mBtnDisagree.SetValueChangedDelegate(ManagerListItemButtonDelegate);
		groupApplyingItemData._mBtnBg.Data = groupApplyingItemData;
		groupApplyingItemData._mBtnAgree.Data = groupApplyingItemData;
		groupApplyingItemData._mBtnDisagree.Data = groupApplyingItemData;
		// The first row added to an empty list becomes the selected request.
		if (_scrollList.Count == 0)
		{
			groupApplyingItemData.SetSelectBgVisiable(false);
			_mCurrentSelectedItem_Manager = groupApplyingItemData;
		}
		groupApplyingItemData.container = ((GameObject)UnityEngine.Object.Instantiate(_mApplyingItemContainer)).GetComponent<UIListItemContainer>();
		groupApplyingItemData.container.MakeChild(gameObject);
		_scrollList.AddItem(groupApplyingItemData.container);
	}
}
