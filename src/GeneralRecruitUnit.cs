/*
 * Shows one recruitable commander as a card and sends recruit or recall requests from it. Awake
 * looks up every child widget by fixed path and gathers the five star sprites into a list.
 * UpdateData must run before the recruit button or the avatar tooltip is used, because it stores
 * the commander data both read. The card colors the name by rarity and shows the money and rank
 * requirements, half-step quality stars, and a button label and state for each recruit state.
 * Holding the avatar briefly opens a tooltip; releasing, tapping or dragging hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralRecruitUnit : MonoBehaviour
{
	/// <summary>
	/// Seconds the avatar must be held before the tooltip opens.
	/// </summary>
	private const float DelayThreshold = 0.1f;

	public GameObject MoneyIconTP;
	public GameObject RankIconTP;

	private UIButton _mRootBtn;
	
	private UIButton _mAvatarBG;
	private UIButton _mAvatarIcon;
	private PackedSprite _mIcon;
	
	private UIButton _mStarBG;
	private PackedSprite _mStar1;
	private PackedSprite _mStar2;
	private PackedSprite _mStar3;
	private PackedSprite _mStar4;
	private PackedSprite _mStar5;
	private List<PackedSprite> _mStarList;
	 
	private UIButton _mRecuitBtn;
	
	private SpriteText _mNameText;
	private SpriteText _mMoneyRequire;
	private SpriteText _mRankRequire;

	private PackedSprite _mRankIcon1;
	private PackedSprite _mRankIcon2;
	private PackedSprite _mRankIcon3;
	
	private HQGeneralData _mGeneralData;

	/// <summary>
	/// Hold time accumulated since the last PRESS.
	/// </summary>
	private float _mItemTipsDelay;
	/// <summary>
	/// True from PRESS until the tooltip opens or the press ends, so the tooltip opens at most once
	/// per press.
	/// </summary>
	private bool _mActiveItemTips;
	
	private void Awake()
	{
		_mAvatarBG = transform.FindChild("AvatarBG").GetComponent<UIButton>();
		_mAvatarIcon = _mAvatarBG.transform.FindChild("AvatarIcon").GetComponent<UIButton>();
		_mAvatarIcon.SetValueChangedDelegate(OnClickAvatarBtn);
		// The input delegate gets raw pointer events and drives the hold-to-show tooltip.
		_mAvatarIcon.AddInputDelegate(OnClickAvatarIcon);
		_mIcon = _mAvatarIcon.transform.FindChild("Icon").GetComponent<PackedSprite>();

		_mStarBG = _mAvatarBG.transform.FindChild("StarBG").GetComponent<UIButton>();
		_mStar1 = _mStarBG.transform.FindChild("Star1").GetComponent<PackedSprite>();
		_mStar2 = _mStarBG.transform.FindChild("Star2").GetComponent<PackedSprite>();
		_mStar3 = _mStarBG.transform.FindChild("Star3").GetComponent<PackedSprite>();
		_mStar4 = _mStarBG.transform.FindChild("Star4").GetComponent<PackedSprite>();
		_mStar5 = _mStarBG.transform.FindChild("Star5").GetComponent<PackedSprite>();

		_mRecuitBtn = transform.FindChild("RecuitBtn").GetComponent<UIButton>();
		_mRecuitBtn.SetValueChangedDelegate(OnClickRecuitBtn);

		_mNameText = transform.FindChild("Name").GetComponent<SpriteText>();
		_mMoneyRequire = transform.FindChild("MoneyRequire").GetComponent<SpriteText>();
		_mRankRequire = transform.FindChild("RankRequire").GetComponent<SpriteText>();
		_mRankIcon1 = transform.FindChild("RankIcon1").GetComponent<PackedSprite>();
		_mRankIcon2 = transform.FindChild("RankIcon2").GetComponent<PackedSprite>();
		_mRankIcon3 = transform.FindChild("RankIcon3").GetComponent<PackedSprite>();
		
		// The list order decides which sprite each quality step lights: Star1 first, Star5 last.
		_mStarList = new List<PackedSprite>();
		_mStarList.Add(_mStar1);
		_mStarList.Add(_mStar2);
		_mStarList.Add(_mStar3);
		_mStarList.Add(_mStar4);
		_mStarList.Add(_mStar5);
	}

	private void OnDestroy()
	{
		_mStarList.Clear();
	}

	public void UpdateData(HQGeneralData data)
	{
		_mGeneralData = data;
		// Rarity 1 and 2 get their own colors. Any other value, including 0 or anything above 2,
		// uses the third color.
		if (data.GeneralData.BasicData.RarityLevel == 1)
		{
			_mNameText.Text = GUIFontColor.White + data.GeneralData.BasicData.Name;	
		}
		else if (data.GeneralData.BasicData.RarityLevel == 2)
		{
			_mNameText.Text = GUIFontColor.NewColor3H + data.GeneralData.BasicData.Name;
		}
		else
		{
			_mNameText.Text = GUIFontColor.NewColor8H + data.GeneralData.BasicData.Name;
		}
		string needMoney = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200008);
		_mMoneyRequire.Text =GUIFontColor.NewColor11H + needMoney +  data.RecuitMoney.ToString();

		string needRank = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200009);
		_mRankRequire.Text = GUIFontColor.NewColor11H + needRank;

		ShowRankIcon(data.RecuitRankRequire);

		_mIcon.PlayAnim(data.GeneralData.BasicData.Avatar);

		ShowGeneralQualityStar(data.GeneralData.BasicData.QualityStar);
		
		// Recruitable and dismissed states leave the button enabled, while cannot-recruit and
		// recruited disable it. Any other state keeps the text and state from the previous call.
		switch(_mGeneralData.State)
		{
			case GeneralState.NOT_RECRUIT:
				string recruitText = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200001);
		    	_mRecuitBtn.Text = GUIFontColor.NewColor1H + recruitText;
                _mRecuitBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				break;
			case GeneralState.CANNOT_RECRUIT:
				string recruitText2 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200001);
		        _mRecuitBtn.Text = GUIFontColor.NewColor12H + recruitText2;
                _mRecuitBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				break;
			case GeneralState.RECRUITED:
				string recruitText3 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200010);
		        _mRecuitBtn.Text = GUIFontColor.NewColor12H + recruitText3;
                _mRecuitBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				break;
			case GeneralState.DISMISSED:
				string recruitText4 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200011);
		        _mRecuitBtn.Text = GUIFontColor.NewColor1H + recruitText4;
                _mRecuitBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				break;
			default:
				break;
		}
    }

	//显示武将的品质
	private void ShowGeneralQualityStar(int quality)
	{
		// Each two quality points make a full star, and an odd remainder adds a half star after
		// them. Quality 7 gives three full stars, a half star at index 3 and one gray star;
		// quality 4 gives two full and three gray.
		int fullStarCount = quality / 2;	
		int showHalfStarIndex = quality % 2;
		if(showHalfStarIndex == 0)
		{
			// -1 matches no index, so even qualities show no half star.
			showHalfStarIndex = -1;		
		}
		else
		{
			showHalfStarIndex = quality / 2;
		}

		int i = 0;
		// Quality 10 or more fills all five stars. An odd value above 10 puts the half-star index
		// past the list, where it has no effect.
		foreach(var star in _mStarList)
		{
			if(i < fullStarCount)
			{
				star.PlayAnim("Star");
			}
			else if(i == showHalfStarIndex)
			{
				star.PlayAnim("HalfStar");
			}
			else
			{
				star.PlayAnim("GrayStar");
			}
			++i;
		}
	}
	
	//显示武将的当前等级显示
	private void ShowRankIcon(int rankRequireLevel)
	{
		RankConfig rankConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<RankConfig>();
		RankConfig.RankElement elem = rankConfig.GetRankElement(rankRequireLevel);
		// A rank missing from the config shows "EmptyStar" in all three icon slots.
		if(elem != null)
		{
			_mRankIcon1.PlayAnim(elem.RankIcon1);
			_mRankIcon2.PlayAnim(elem.RankIcon2);
			_mRankIcon3.PlayAnim(elem.RankIcon3);
		}
		else
		{
			_mRankIcon1.PlayAnim("EmptyStar");
			_mRankIcon2.PlayAnim("EmptyStar");
			_mRankIcon3.PlayAnim("EmptyStar");
		}
	}
	private void OnClickAvatarBtn(IUIObject obj)
	{
	}

	private void OnClickAvatarIcon(ref POINTER_INFO ptr)
	{
		switch (ptr.evt)
		{
		case POINTER_INFO.INPUT_EVENT.PRESS:
			// A new press restarts the hold timer.
			_mItemTipsDelay = 0;
			_mActiveItemTips = true;
			break;
        case POINTER_INFO.INPUT_EVENT.RELEASE:
        case POINTER_INFO.INPUT_EVENT.TAP:
        case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
        case POINTER_INFO.INPUT_EVENT.DRAG:
            // Any of these ends the hold and hides the tooltip window if one exists.
            _mItemTipsDelay = 0;
            _mActiveItemTips = false;
            GUIToolTips tips = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIToolTips>();
            if (null != tips)
            {
                tips.SetVisible(false);
            }
              
            break;
		case POINTER_INFO.INPUT_EVENT.MOVE:
		case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
			break;
		case POINTER_INFO.INPUT_EVENT.NO_CHANGE:
			if (_mGeneralData == null || !_mActiveItemTips)
			{
				break;
			}

			// Adds the frame time on each NO_CHANGE event while held. At about 0.016 seconds per
			// frame, the tooltip opens after roughly seven events.
			_mItemTipsDelay += Time.deltaTime;
            if (_mItemTipsDelay >= DelayThreshold)
            {
                _mItemTipsDelay = 0;
                _mActiveItemTips = false;

				UIButton btn = (UIButton)ptr.targetObj;
				// The tooltip is placed at the pressed button's position, sized by its width and
				// height, and given the stored commander data.
				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>(gui => gui.ShowTips(typeof(HQGeneralTipsContent), btn.transform.position, new Vector2(btn.width, btn.height), new object[] { _mGeneralData }));
            }
			break;
		}
	}

	private void OnClickRecuitBtn(IUIObject obj)
	{
		int areaId = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;

		// A dismissed commander is recalled by GeneralID. Every other state sends a recruit
		// request for the current sea area by LogicID.
		if (_mGeneralData.State == GeneralState.DISMISSED)
		{
			NetSender.Instance.RequestGeneralRecall(_mGeneralData.GeneralData.GeneralID);
		}
		else
		{
			NetSender.Instance.RequestGeneralRecruit(areaId, _mGeneralData.GeneralData.BasicData.LogicID);
		}
		Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
	}
}
