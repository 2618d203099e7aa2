/*
 * Shows a modal confirmation dialog whose prompt text, button labels and OK action are chosen by
 * an EDialogType value plus a positional object array of arguments. InitializeGUI (guarded to run
 * once) finds the child widgets and lays out OK and Cancel, and must run before SetDialogType,
 * which pauses the current game status, builds the prompt in UpdateData and, if the user earlier
 * ticked don't-show-again for that type, runs OnOk at once without waiting for a click. OnOk,
 * OnCancel and OnClickGotoBtn perform per-type actions such as network requests or window changes
 * and then close the dialog. Close resumes a paused copy except when an EXIT_COPY dialog is closed
 * through OK. A static list, saved to a text file under the persistent data path, records which
 * types the user chose not to see again, and static PopupYesNoDlg/PopupYesDlg helpers build
 * dialogs driven by caller-supplied delegates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GUIDialog : GUIWindow
{
	/// <summary>
	/// State names passed to UIStateToggleBtn.SetToggleState; InitializeGUI puts the
	/// don't-show-again toggle into the Select state.
	/// </summary>
	public static string TOGGLE_STATE_NORMAL = "Normal";
	public static string TOGGLE_STATE_SELECT = "Select";
	private Transform _mRootTransform;
	private UIButton _mGUIDialog;
	private EDialogStyle _dialogStyle;
	private SpriteText _mTipsTextST;
	private UIButton _mOkBTN;
	private UIButton _mCancelBTN;
	private UIButton _mCheckBoxBTN;

	public UIButton _mGotoBtn;
	private UIStateToggleBtn _mCheckTipsBTN;
	private SpriteText _mCheckBoxTextBTN;
	private EDialogType _mDialogType;
	/// <summary>
	/// Holds the SetDialogType arguments by position. Each dialog type reads its own slots with
	/// direct casts, so a caller must pass the exact boxed types (an int boxed as int, a long as
	/// long) or the unboxing cast throws InvalidCastException; too few arguments throws
	/// IndexOutOfRangeException.
	/// </summary>
	private object[] _mDatas;
	/// <summary>
	/// Cooldown and prices computed in UpdateData and sent unchanged by OnOk, so the request
	/// carries the same figures the prompt showed.
	/// </summary>
	private long _mArenaReduceCD;
	private int _mArenaReduceCDPrice;
	private int mArenaIncreasePrice;

	public static bool BattleFailedDlgPopuped = true;

	// 记录统计数据, 避免每个函数都单独定义一次
	private object[] mStaticticsTmpData = new object[10];

	// 是否为点击ok、cancel按键触发关闭
	private bool mOKOrCancelClose = true;
	/// <summary>
	/// The leading slash lets the name be appended directly to Application.persistentDataPath;
	/// WritePopTipsConfig and ReadPopTipsConfig build the same path.
	/// </summary>
	private static readonly string PoptipsConfigFilename = "/NewGUIDialogPopupAgainConfig.txt";
//-------------------------pop tips config---------------------------
	private class PopTips
	{
		/// <summary>
		/// One remembered choice: popTips true means the type still pops up, false means the user
		/// asked not to see it again.
		/// </summary>
		public EDialogType dialogType;
		public bool popTips = true;

		public PopTips(EDialogType _type, bool _popuped)
		{
			dialogType = _type;
			popTips = _popuped;
		}
	}
	/// <summary>
	/// Process-wide list shared by every dialog instance. SetPopTipsDontShowAgain adds at most one
	/// entry per type, ReadPopTipsConfig replaces the whole contents from disk, and lookups are
	/// linear and stop at the first matching entry.
	/// </summary>
	private static System.Collections.Generic.List<PopTips> _mIsPopTips = new System.Collections.Generic.List<PopTips>();

	/// <summary>
	/// One-shot hook consumed by Close: when set, Close invokes it, clears it and returns instead
	/// of running the normal close and copy-resume logic.
	/// </summary>
	public static iTween.EventDelegate AddBloodDlgEvent = null;

	public override void InitializeGUI()
	{
		// _mIsLoaded makes repeated calls no-ops, so widget lookups and delegate binding happen
		// once per instance.
		if (_mIsLoaded)
		{
			return;
		}
		_mIsLoaded = true;
		
		_mRootTransform = transform;
		// Parenting comes before setting localPosition, so the offset of 10 along z is measured in
		// the GUI camera's local space.
		_mRootTransform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
		_mRootTransform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);

		// Child names must match the prefab exactly; Transform.FindChild returns null for a
		// missing child, and the GetComponent call on it then throws.
		_mGUIDialog = _mRootTransform.GetComponent<UIButton>();
		_mTipsTextST = _mRootTransform.FindChild("SpriteText").GetComponent<SpriteText>();
		_mTipsTextST.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor1H));
		
		_mOkBTN = _mRootTransform.FindChild("Button1OK").GetComponent<UIButton>();
		_mOkBTN.SetValueChangedDelegate(OnOk);
		_mOkBTN.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22100012);
		_mOkBTN.spriteText.Anchor = SpriteText.Anchor_Pos.Middle_Center;
		_mOkBTN.spriteText.transform.localPosition = new Vector3(0f, 3f, -1f);
		_mOkBTN.spriteText.SetCharacterSize(24.0f);
		// Both buttons start hidden; the InitializeGUI(EDialogStyle) call below re-enables the
		// ones the default style needs.
		_mOkBTN.gameObject.SetActiveRecursively(false);
		
		_mCancelBTN = _mRootTransform.FindChild("Button1Cancel").GetComponent<UIButton>();
		_mCancelBTN.SetValueChangedDelegate(OnCancel);
		_mCancelBTN.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22100013);
		_mCancelBTN.spriteText.Anchor = SpriteText.Anchor_Pos.Middle_Center;
		_mCancelBTN.spriteText.transform.localPosition = new Vector3(0f, 3f, -1f);
		_mCancelBTN.spriteText.SetCharacterSize(24.0f);
		_mCancelBTN.gameObject.SetActiveRecursively(false);

		_mCheckTipsBTN = _mRootTransform.FindChild("Toggle1").GetComponent<UIStateToggleBtn>();
		// The colour prefix is prepended to the looked-up word text, so the label carries its own
		// colour markup.
		_mCheckTipsBTN.Text = GUIFontColor.NewColor9H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200023);
		_mCheckTipsBTN.spriteText.Anchor = SpriteText.Anchor_Pos.Middle_Left;
		_mCheckTipsBTN.spriteText.transform.localPosition = new Vector3(30f, 5f, 0f);
		_mCheckTipsBTN.spriteText.SetCharacterSize(20.0f);

		_mCheckTipsBTN = _mRootTransform.FindChild("Toggle1").GetComponent<UIStateToggleBtn>();
		// The toggle starts in the Select state and hidden; the chosen style, SetTextAnchor or a
		// static popup helper decides whether it is shown.
		_mCheckTipsBTN.SetToggleState(TOGGLE_STATE_SELECT);
		_mCheckTipsBTN.gameObject.SetActiveRecursively(false);

		// _mGotoBtn is not looked up among the children here, so it must already reference a
		// button when this runs or this call throws.
		_mGotoBtn.SetValueChangedDelegate(OnClickGotoBtn);
		
		// Default layout is OK plus Cancel with the toggle visible; callers can call
		// InitializeGUI(style) again to switch layout.
		InitializeGUI(EDialogStyle.DialogOkCancel);
		GUILevel = 0;
		
		// A running copy is paused while the dialog is open; Close resumes it, except when an
		// EXIT_COPY dialog is closed through OK.
		if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
		{
			Singleton<GameStatusManager>.Instance.MCopyStatus.Pause();
		}
	}
	
	/// <summary>
	/// Shows and positions the buttons for a style. Only DialogOkCancel enables the toggle, and
	/// only DialogOkCancel and DialogOk move OK, so the Goto styles keep whatever OK position was
	/// set before (after the first InitializeGUI that is the OkCancel spot at x -133.46). A style
	/// without a case changes nothing except the stored style.
	/// </summary>
	public void InitializeGUI(EDialogStyle style)
	{
		_dialogStyle = style;

		switch (style)
		{
			case EDialogStyle.DialogOkCancel:
				{
					_mCheckTipsBTN.gameObject.SetActiveRecursively(true);
					_mCancelBTN.gameObject.SetActiveRecursively(true);
					_mOkBTN.gameObject.SetActiveRecursively(true);
					_mGotoBtn.gameObject.SetActiveRecursively(false);
					// OK sits left of centre to leave room for Cancel; DialogOk below centres it
					// at x 0 instead.
					_mOkBTN.transform.localPosition = new Vector3(-133.46f, -100.26f, -1f);
				}
				break;
			case EDialogStyle.DialogOk:
				{
					_mOkBTN.transform.localPosition = new Vector3(0f, -100.26f, -1f);
					_mOkBTN.gameObject.SetActiveRecursively(true);
					_mCancelBTN.gameObject.SetActiveRecursively(false);
					_mGotoBtn.gameObject.SetActiveRecursively(false);
				}
				break;
			case EDialogStyle.DialogOkGoto:
				{
					_mOkBTN.gameObject.SetActiveRecursively(true);
					_mCancelBTN.gameObject.SetActiveRecursively(false);
					_mGotoBtn.gameObject.SetActiveRecursively(true);
				}
				break;
			case EDialogStyle.DialogOkCancelGoto:
				{
					_mOkBTN.gameObject.SetActiveRecursively(true);
					_mCancelBTN.gameObject.SetActiveRecursively(true);
					_mGotoBtn.gameObject.SetActiveRecursively(true);
					// Goto is centred horizontally, keeps its prefab y, and is pulled to z -1 like
					// the other buttons.
					_mGotoBtn.transform.localPosition = new Vector3(0, _mGotoBtn.transform.localPosition.y, -1);
				}
				break;
		}
	}

	/// <summary>
	/// Shows or hides the toggle and moves the prompt: y 71 when the toggle is visible, y 32
	/// without it, so the text does not overlap the checkbox. Both anchors use a middle-centre
	/// anchor and differ only in text alignment; for any other anchor value only the toggle
	/// visibility changes.
	/// </summary>
	public void SetTextAnchor(ETextAnchor anchor, bool hasToggle = false)
	{
		_mCheckTipsBTN.gameObject.SetActiveRecursively(hasToggle);

		switch (anchor)
		{
			case ETextAnchor.MiddleCenter:
				{
					_mTipsTextST.Anchor = SpriteText.Anchor_Pos.Middle_Center;
					_mTipsTextST.SetAlignment(SpriteText.Alignment_Type.Center);
					if (hasToggle)
					{
						_mTipsTextST.transform.localPosition = new Vector3(0f, 71f, -0.1f);
					}
					else
					{
						_mTipsTextST.transform.localPosition = new Vector3(0f, 32f, -0.1f);
					}
				}
				break;
			case ETextAnchor.MiddleLeft:
				{
					_mTipsTextST.Anchor = SpriteText.Anchor_Pos.Middle_Center;
					_mTipsTextST.SetAlignment(SpriteText.Alignment_Type.Left);
					if (hasToggle)
					{
						_mTipsTextST.transform.localPosition = new Vector3(0f, 71f, -0.1f);
					}
					else
					{
						_mTipsTextST.transform.localPosition = new Vector3(0f, 32f, -0.1f);
					}
				}
				break;
		}



	}

	/// <summary>
	/// Builds the prompt for _mDialogType from word-table texts and the positional _mDatas values,
	/// and for some types relabels OK, Cancel, Goto or the toggle. Types without a case leave the
	/// current text unchanged. A few cases store values here (prices, cooldown, bag cost) that OnOk
	/// later sends, so this must run before OnOk; SetDialogType guarantees that order.
	/// </summary>
	public void UpdateData()
	{
		switch (_mDialogType)
		{
			case EDialogType.SELL_ITEM:
				// _mDatas[0] is the slot; the price shown is unit sell price times stack count,
				// e.g. 50 × 3 = 150.
				ItemSlotData itemSlotData = (ItemSlotData)_mDatas[0];
				if (itemSlotData != null && itemSlotData.MItemData != null)
				{
					_mTipsTextST.Text = GetSellPromptText(PackageUnit.GetItemDataNameColor(itemSlotData.MItemData) + itemSlotData.MItemData.BasicData.Name, itemSlotData.MItemData.BasicData.SellPrice * itemSlotData.MItemData.BasicData.Count);
				}
				// The toggle is hidden for selling, so OnOk never records don't-show-again for
				// this type.
				_mCheckTipsBTN.gameObject.SetActiveRecursively(false);
				break;
			case EDialogType.ADD_BATTLE_NUM:
				if (Singleton<Globals>.Instance.MGameDataManager.MActorData.TodayBuyBattleNum == -1) // -1 means you are not vip
				{
					_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000034);
				}
				else
				{
					// The price grows with today's purchases: none bought costs (0 + 1) × 2 = 2,
					// three bought costs (3 + 1) × 2 = 8. OnOk sends this same value.
					mArenaIncreasePrice = (Singleton<Globals>.Instance.MGameDataManager.MActorData.TodayBuyBattleNum + 1) * 2;
					_mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900028), mArenaIncreasePrice);
				}
				break;
			case EDialogType.REDUCE_BATTLE_CD:
				// _mDatas[0] must be a boxed long. Integer division happens before the +1, so 125
				// s gives 125 / 60 = 2, then 3, making the price 3; any remaining cooldown under
				// 60 s costs 1. The cooldown sent later is padded by 3, here 128.
				_mArenaReduceCDPrice = Mathf.FloorToInt((long)_mDatas[0] / 60 + 1);
				_mArenaReduceCD = (long)_mDatas[0] + 3;
				_mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900027), _mArenaReduceCDPrice);
				break;
			case EDialogType.EXTEND_BAG:
				// _mDatas[0] is the slot type as int and _mDatas[1] the clicked slot; with no slot
				// the method returns and the text stays as it was.
				int slotType = (int)_mDatas[0];
				ItemSlotData slotData = (ItemSlotData)_mDatas[1];
				if (slotData == null)
				{
					return;
				}
				int selectIndex = slotData.LocationID;

				// Ends up as the highest LocationID among unlocked slots of that type, or 0 when
				// none is unlocked.
				int unlockedIndex = 0;
				List<ItemSlotData> items = ItemDataManager.Instance.GetItemDataList((ItemSlotType)slotType);
				foreach (ItemSlotData item in items)
				{
					if (item.IsUnLock())
						unlockedIndex = (unlockedIndex > item.LocationID) ? unlockedIndex : item.LocationID;
				}
				// Example: clicking slot 15 while slot 12 is the highest unlocked gives num 3 and
				// a cost of CalculateUnLockIngot(15) minus CalculateUnLockIngot(12), so only the
				// slots in between are charged.
				int num = selectIndex - unlockedIndex;
				int unlockIngot = BagDefines.CalculateUnLockIngot(selectIndex) - BagDefines.CalculateUnLockIngot(unlockedIndex);
				

				string template = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000033);
				template = GUIFontColor.ReBuildFormat(_mTipsTextST, template);
				string prompt = string.Format(template, GUIFontColor.NewColor4H + unlockIngot.ToString() +
					Singleton<Globals>.Instance.MDataTableManager.GetWordText(21700016), GUIFontColor.NewColorWhite + num, GUIFontColor.NewColorWhite + num);
				_mTipsTextST.Text = prompt;
				// The cost is kept here so OnOk can send exactly the amount the prompt showed.
				mStaticticsTmpData[0] = unlockIngot;
				break;
			case EDialogType.HQ_DISMISS_GENERAL:
				// The prompt is concatenated in order: general name, a word text, the warship name
				// when the general has one, then two more word texts.
				HQGeneralData generalData = (HQGeneralData)_mDatas[0];

				string prefix = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200020);
				string prompt1 = generalData.GeneralData.BasicData.Name;

				prompt1 += prefix;

				WarshipData warship = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(generalData.GeneralData.GeneralID);
				if (null != warship)
				{
					prompt1 += warship.BasicData.Name;
				}

				prefix = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200021);

				prompt1 += prefix;

				prefix = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200022);

				prompt1 += prefix;
				_mTipsTextST.Text = prompt1;
				break;

			case EDialogType.DISMISS_GENERAL:
				// The template, after ReBuildFormat on the text widget, is filled with the
				// general's display name in both branches of the warship check.
				GeneralData generalData1 = (GeneralData)_mDatas[0];
				string prefix1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000032);
				prefix1 = GUIFontColor.ReBuildFormat(_mTipsTextST, prefix1);
				string prompt2 = string.Empty;
				WarshipData wd = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(generalData1.GeneralID);
				if (null != wd)
				{
					prompt2 = string.Format(prefix1, generalData1.GetDisplayName());
				}
				else
				{
					prompt2 = string.Format(prefix1, generalData1.GetDisplayName());
				}
				_mTipsTextST.Text = prompt2;
				break;
			case EDialogType.SWEEP_SPEED:
				// _mDatas[0] is the acceleration cost as int; OnOk compares the same value with
				// the player's gold ingots before sending.
				string prompt3 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100019), (int)_mDatas[0]);
				_mTipsTextST.Text = prompt3;
				break;
			case EDialogType.PORT_INVEST:
				// _mDatas[0] and [1] fill the template; OnOk sends [1] as the investment amount.
				string prompt4 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400024), 
					_mDatas[0], _mDatas[1]);
				_mTipsTextST.Text = prompt4;
				break;
			case EDialogType.PORT_INVEST_OK:
				string prompt51 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400020);
				// Four word texts are joined; the last three are formatted with _mDatas[0] to [3].
				string prompt52 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400021), _mDatas[0]);
				string prompt53 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400022), _mDatas[1], _mDatas[2]);
				string prompt54 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400023), _mDatas[3]);
				_mTipsTextST.Text = prompt51 + prompt52 + prompt53 + prompt54;
				break;
			case EDialogType.TASKDAILY_IMMEDIATELY:
				// The template IDs come from the daily task data rather than fixed numbers;
				// _mDatas[0] is the cost OnOk sends with the accelerate request.
				string prompt6 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mDefaultDesID11), _mDatas[0]);
				_mTipsTextST.Text = prompt6;
				break;
			case EDialogType.TASKDAILY_GAVEUP:
				string prompt7 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mDefaultDesID14));
				_mTipsTextST.Text = prompt7;
				break;
			case EDialogType.CARD_GOLD_REINFORCE:
				string prompt8 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21600030);
				_mTipsTextST.Text = prompt8;
				break;
			case EDialogType.CARD_ACTIVE_SLOT:
				string prompt9 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21600038);
				_mTipsTextST.Text = prompt9;
				break;
			case EDialogType.FREE_ADD_BLOOD:
				string prompt10 = null;
				// New players get a fixed prompt and no toggle, so OnOk cannot record
				// don't-show-again for them; others see the template filled with _mDatas[0] as
				// int.
				if (GameDefines.IsNewPlayer())
				{
					prompt10 = GUIFontColor.NewColor1H +Singleton<Globals>.Instance.MDataTableManager.GetWordText(22900006);
					_mCheckTipsBTN.gameObject.SetActiveRecursively(false);
				}
				else
				prompt10 = string.Format(GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22900001), (int)_mDatas[0]);
				_mTipsTextST.Text = prompt10;
				break;
			case EDialogType.INGOT_ADD_BLOOD:
				// _mDatas[0] is the cost as int; OnOk checks it against Money before sending.
				string prompt11 = string.Format(GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22900002), (int)_mDatas[0]);
				_mTipsTextST.Text = prompt11;
				break;

			case EDialogType.MULTIPLE_LOGIN:
				// The as cast yields null for a non-string argument instead of throwing.
				string prompt13 = _mDatas[0] as string;
				_mTipsTextST.Text = prompt13;
				break;
			case EDialogType.CHECK_VERSION:
				string prompt14 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23200003);
				prompt14 = GUIFontColor.ReBuildFormat(_mTipsTextST, prompt14);
				// The download URL is shown in the prompt; OK opens the same URL and quits the
				// game.
				string prompt15 = string.Format(prompt14, GUIFontColor.NewColor7H + GameDefines.DownloadSkipToUrl);
				_mTipsTextST.Text = prompt15;
				break;
			case EDialogType.CHECK_NETWORK:
				string prompt16 = _mDatas[0] as string;
				_mTipsTextST.Text = prompt16;
				break;
			case EDialogType.QUIT_GAME:
				string prompt17 = _mDatas[0] as string;
				_mTipsTextST.Text = GUIFontColor.NewColor1H + prompt17;
				break;
			case EDialogType.BUY_OIL_INGOT:
				// _mDatas[0] must be a boxed int ingot count.
				int ingot = (int)_mDatas[0];
				_mTipsTextST.Text = GUIFontColor.NewColor1H + string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(20000014), ingot).ToString();
				break;
			case EDialogType.BATTLE_FAILED_PROMPT:
				string prompt18 = _mDatas[0] as string;
				_mTipsTextST.Text = prompt18;
				break;
			case EDialogType.PORT_DEFENSE_INGOT:
				_mTipsTextST.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400018);
				break;

			case EDialogType.PORT_DEFENSE_MONEY:
				_mTipsTextST.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400019);
				break;

			case EDialogType.PORT_DEFENSE_EXIT_DEFENSE:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400020);
				break;

			case EDialogType.PORT_DEFENSE_START_BATTLE_NOFULL:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400017);
				break;

			case EDialogType.PORT_VIE_INGOT_INSPIRE:
				// Port vie inspires reuse the port defense inspire texts; only the request OnOk
				// sends differs.
				_mTipsTextST.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400018);
				break;

			case EDialogType.PORT_VIE_MONEY_INSPIRE:
				_mTipsTextST.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400019);
				break;

			case EDialogType.PORT_VIE_ORDER:
				_mTipsTextST.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600020);
				break;

			case EDialogType.JUNHUN_UNSEAL_BAG:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400019);
				break;

			case EDialogType.JUNHUN_GOLD_DIG:
				// The cost shown is _mDatas[1]; OnOk sends _mDatas[0] together with it.
				int ingotCost = (int)_mDatas[1];
				string digPrompt = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700017), ingotCost);
				_mTipsTextST.Text = digPrompt;
				break;

			case EDialogType.JUNHUN_BUY_TREASURE_MAP:
				int totalIngot = (int)_mDatas[0];
				string buyPrompt = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700018), totalIngot);
				_mTipsTextST.Text = buyPrompt;
				break;
			case EDialogType.Friend_delete_ask:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23500010);
				break;
			case EDialogType.Friend_forbiddeng_ask:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23500011);
				break;
			case EDialogType.TEMP_BAG:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText( 21000012 );
				break;

			case EDialogType.INGOT_EXCHANGE:
				int consumeIngot = Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.consumeIngot;
				int getMoney = Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.getMoney;
				string prompt19 = null;
				// curExchangeTimes selects the template: 1 picks one text and any other value the
				// other, while OnOk only sends a request for 1 or 10.
				if( Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.curExchangeTimes == 1 )
				{
					prompt19 = string.Format( Singleton<Globals>.Instance.MDataTableManager.GetWordText( 23800011 ), consumeIngot, getMoney );
				}
				else
				{
					prompt19 = string.Format( Singleton<Globals>.Instance.MDataTableManager.GetWordText( 23800012 ), consumeIngot, getMoney );
				}
				_mTipsTextST.Text = prompt19;
				break;

			case EDialogType.TASK_BATTLE:
				// Reads the latest PK result from the server data; with none the text stays
				// unchanged. The attacker's outcome picks the template, and the win template also
				// shows honour and reputation gained.
				sg.GS2C_Pk_Result_Res res = GameDataManager.GetServerData<sg.GS2C_Pk_Result_Res>();
				if(null != res)
				{
					string prompt20 = string.Empty;
					if (res.Attacker_Is_Win)
					{
						prompt20 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24000017), res.Attacked_Admiral_Name, res.Win_Honor, res.Win_Reputation, GUIPlayerDock.TEMPTIME);
					}
					else
					{
						prompt20 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24000018), res.Attacked_Admiral_Name, GUIPlayerDock.TEMPTIME);
					}
					_mTipsTextST.Text = prompt20;
				}
				break;

			case EDialogType.TASK_NOBATTLE:
				// Uses the result kept by GUIPlayerDock and keys on the defender's outcome; when
				// it is null the text stays unchanged.
				if (null != GUIPlayerDock.data)
				{
					sg.GS2C_Pk_Result_Res res_ = GUIPlayerDock.data;
					if (null != res_)
					{
						string prompt21 = string.Empty;
						if (res_.Attacked_Is_Win)
						{
							prompt21 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24000019), res_.Attacker_Admiral_Name, GUIPlayerDock.TEMPTIME);
						}
						else
						{
							prompt21 = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24000020), res_.Attacker_Admiral_Name, res_.Loss_Reputation, GUIPlayerDock.TEMPTIME);
						}
						_mTipsTextST.Text = prompt21;
					}
				}
				break;

			case EDialogType.JUNHUN_EXP:
				string prompt22 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700035);
				_mTipsTextST.Text = prompt22;
				break;

			case EDialogType.TEACH_WARN:
				// Both the prompt and the OK label come from the caller, in _mDatas[0] and [1].
				_mTipsTextST.Text = (string)_mDatas[0];
				_mOkBTN.Text = (string)_mDatas[1];
				break;

			case EDialogType.JUNHUN_ONEKEY:
				string prompt23 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700036);
				_mTipsTextST.Text = prompt23;
				break;

			case EDialogType.JUNHUN_SWALLOW:
				// _mDatas[0] is a serial passed through to OnOk's request; [1] and [2] are the two
				// soul items, whose MItemData and JunHunData are dereferenced without checks.
				int serial = (int)_mDatas[0];
				ItemSlotData fromItem = (ItemSlotData)_mDatas[1];
				ItemSlotData toItem = (ItemSlotData)_mDatas[2];

				ArmySoulConfig.ArmySoulElement fromArmySoulElement = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ArmySoulConfig>().GetArmySoulElement(fromItem.MItemData.BasicData.LogicID, fromItem.MItemData.JunHunData.Level);
				ArmySoulConfig.ArmySoulElement toArmySoulElement = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ArmySoulConfig>().GetArmySoulElement(toItem.MItemData.BasicData.LogicID, toItem.MItemData.JunHunData.Level);

				string srcName, desName;
				int totalExp = 0;
				int levelAdd = 0;
				// The item with equal or higher rarity receives and the other is absorbed; on a
				// tie fromItem receives.
				if (fromItem.MItemData.BasicData.RarityLevel >= toItem.MItemData.BasicData.RarityLevel)
				{
					srcName = fromItem.MItemData.GetDisplayName() + GUIFontColor.NewColorEnd;
					desName = toItem.MItemData.GetDisplayName() + GUIFontColor.NewColorEnd;

					// Rarity bonus of the absorbed item: white 0, green 30, blue 60, purple 120,
					// orange 720, anything else 1440.
					int addedExp = 0;
					if (toItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.WHITE)
						addedExp = 0;
					else if (toItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.GREEN)
						addedExp = 30;
					else if (toItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.BLUE)
						addedExp = 60;
					else if (toItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.PURPLE)
						addedExp = 120;
					else if (toItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.ORANGE)
						addedExp = 720;
					else
						addedExp = 720 * 2;

					// Example: absorbing a blue item with 100 total exp and Additional_Exp 0 gives
					// 100 + 0 + 60 = 160; if the receiver has 500 and its threshold Exp is 600,
					// then 660 > 600 and levelAdd becomes the receiver's level plus one.
					totalExp = toItem.MItemData.JunHunData.TotalExp + toArmySoulElement.Additional_Exp + addedExp;
					if (totalExp + fromItem.MItemData.JunHunData.TotalExp > fromArmySoulElement.Exp)
						levelAdd = fromItem.MItemData.JunHunData.Level + 1;
				}
				else
				{
					// Mirror of the branch above with fromItem as the absorbed item and toItem
					// receiving.
					desName = fromItem.MItemData.GetDisplayName() + GUIFontColor.NewColorEnd;
					srcName = toItem.MItemData.GetDisplayName() + GUIFontColor.NewColorEnd;

					int addedExp = 0;
					if (fromItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.WHITE)
						addedExp = 0;
					else if (fromItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.GREEN)
						addedExp = 30;
					else if (fromItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.BLUE)
						addedExp = 60;
					else if (fromItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.PURPLE)
						addedExp = 120;
					else if (fromItem.MItemData.BasicData.RarityLevel == ItemRarityLevel.ORANGE)
						addedExp = 720;
					else
						addedExp = 720 * 2;

					totalExp = fromItem.MItemData.JunHunData.TotalExp + fromArmySoulElement.Additional_Exp + addedExp;
					if (totalExp + toItem.MItemData.JunHunData.TotalExp > toArmySoulElement.Exp)
						levelAdd = toItem.MItemData.JunHunData.Level + 1;
				}

				string junHunPrompt;
				// levelAdd holds a level number, not a delta; any positive value picks the
				// template that also shows it.
				if (levelAdd > 0)
				{
					junHunPrompt = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700033), 
						srcName, desName, srcName, totalExp, levelAdd);
				}
				else
				{

					junHunPrompt = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700031), srcName, desName, srcName, totalExp);
				}

				// When both items carry Additional_Exp, a separate text replaces the prompt, and
				// OnOk sends no swallow request for that pair.
				if (fromArmySoulElement.Additional_Exp != 0 && toArmySoulElement.Additional_Exp != 0)
				{
					junHunPrompt = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700034);
				}
				_mTipsTextST.Text = junHunPrompt;
				break;

			case EDialogType.LANTU_SHIP:
				// Only _mDatas[1] is displayed here; OnOk reads [0] as the slot and [2] as the
				// blueprint engineer data.
				string strSlot = (string)_mDatas[1];

				_mTipsTextST.Text = strSlot;
				break;

			case EDialogType.EQUIPMENT_REINFORCE:
				string strReinforce = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900045);
				_mTipsTextST.Text = strReinforce;
				break;
			case EDialogType.EQUIPMENT_REINFORCE_BATCH:
				// _mDatas[0] is a boxed int count placed in the template.
				int junginCount = (int)_mDatas[0];
				string strMaterialReinforce = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000269), junginCount);
				_mTipsTextST.Text = strMaterialReinforce;
				break;

			case EDialogType.EXIT_COPY:
				// The score from _mDatas[0] is coloured before formatting. Closing this type
				// through OK leaves the copy paused, as Close explains.
				int score = (int)_mDatas[0];
				string prompt24 = GUIFontColor.ReBuildFormat(_mTipsTextST, Singleton<Globals>.Instance.MDataTableManager.GetWordText(20400015));
				string prompt25 = string.Format(prompt24, GUIFontColor.NewColor9H + score);
				_mTipsTextST.Text = prompt25;
				break;
			case EDialogType.FORBID_SELL_SHIP:
				string prompt26 = (string)_mDatas[0];
				_mTipsTextST.Text = prompt26;
				break;
			case EDialogType.SELL_SHIP:
				WarshipData warshipData = (WarshipData)_mDatas[0];
				if (warshipData != null)
				{
					_mTipsTextST.Text = GetSellPromptText(warshipData.GetDisplayName(), warshipData.BasicData.SellPrice);
				}
				break;
			case EDialogType.USE_GOLD_POTION:
				string prompt27 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000031);
				prompt27 = GUIFontColor.ReBuildFormat(_mTipsTextST, prompt27);

				string name1 = (string)_mDatas[0];
				string value1 = (string)_mDatas[1];
				string value2 = (string)_mDatas[2];
				// value1 is passed twice, as the second and third arguments, and value2 as the
				// fourth, each behind its colour prefix.
				string prompt28 = string.Format(prompt27, new object[]{GUIFontColor.NewColor4H+name1, GUIFontColor.NewColor5H+value1, GUIFontColor.NewColor5H+value1,
					GUIFontColor.NewColor5H+value2});

				_mTipsTextST.Text = prompt28;
				break;
			case EDialogType.TECH_SUCCESS:
				GameData.TechInfo info = (GameData.TechInfo)_mDatas[0];

				string prompt29 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000030);
				prompt29 = GUIFontColor.ReBuildFormat(_mTipsTextST, prompt29);

				// Technology name, degree and a suffix word text form the first argument; the
				// coloured description is the second.
				string prompt30 = string.Format(prompt29, GUIFontColor.NewColor9H+info.TechnologyName+info.TechnologyDegree+
					Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600008), GUIFontColor.NewColor10H + info.TechnologyDesc);
				_mTipsTextST.Text = prompt30;
				break;
			case EDialogType.TECH_FORMATION_SUCCESS:
				GameData.TechInfo info2 = (GameData.TechInfo)_mDatas[0];

				string prompt31 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000030);
				prompt31 = GUIFontColor.ReBuildFormat(_mTipsTextST, prompt31);

				string prompt32 = string.Format(prompt31, GUIFontColor.NewColor9H+info2.TechnologyName+info2.TechnologyDegree+
					Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600008), GUIFontColor.NewColor10H + info2.TechnologyDesc);
				_mTipsTextST.Text = prompt32;
				_mGotoBtn.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000029);

			// Also refreshes an open formation window so it reflects the new technology; with none
			// open nothing more happens.
			GUIFormation gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIFormation>();
			if (gui != null)
			{
				gui.InitFormationRadioData ();
				gui.UpdateFormationMap(gui.currOperateFormationData);
			}

				break;
			case EDialogType.TECH_NORMAL_RESEARCH:
				GameData.TechInfo info3 = (GameData.TechInfo)_mDatas[0];

				string prompt33 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000028);
				prompt33 = GUIFontColor.ReBuildFormat(_mTipsTextST, prompt33);

				string prompt34 = prompt33;
				_mTipsTextST.Text = prompt34;
				break;
			case EDialogType.TECH_NEEDVIP_RESEARCH:
				GameData.TechInfo info4 = (GameData.TechInfo)_mDatas[0];

				string prompt35 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000027);
				prompt35 = GUIFontColor.ReBuildFormat(_mTipsTextST, prompt35);

				// Fixed literal arguments fill this template; Goto is relabelled, and
				// OnClickGotoBtn opens the store for this type.
				string prompt36 = string.Format(prompt35, GUIFontColor.NewColor9H+"VIP4", GUIFontColor.NewColor8H+"2");
				_mTipsTextST.Text = prompt36;
				_mGotoBtn.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000026);
				break;
            case EDialogType.SWITCH_SERVER:
                string prompt37 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24300052);
                _mTipsTextST.Text = prompt37;
                break;
            case EDialogType.LOGOUT_GUEST:
                string prompt38 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24300057);
                _mTipsTextST.Text = prompt38;
                // All three buttons are relabelled; for this type Goto starts the
                // guest-to-official conversion.
                _mOkBTN.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24300054);
                _mCancelBTN.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24300055);
                _mGotoBtn.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24300053);
                break;
            case EDialogType.LOGOUT:
                string prompt39 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24300051);
				// On the FLAndroid output version a literal prompt replaces the table text.
				if (GameDefines.OutputVerDefs == OutputVersionDefs.FLAndroid)
				{
					prompt39 = "确定要进入账号管理页面吗?";
				}
                _mTipsTextST.Text = prompt39;
                break;
            case EDialogType.GUEST_PAY:
                string prompt40 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24300056);
                _mTipsTextST.Text = prompt40;
                _mGotoBtn.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24300053);
                break;
			
			case EDialogType.RANK_REWARD:
				string prompt41 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000024);
				prompt41 = GUIFontColor.ReBuildFormat(_mTipsTextST, prompt41);
				string prompt42 = string.Format(prompt41, GUIFontColor.NewColor9H+Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000009));
				_mTipsTextST.Text = prompt42;
				_mGotoBtn.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000025);
				break;
			case EDialogType.DIAMOND_REWARD:
				string prompt43 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22200002);
				prompt43 = GUIFontColor.ReBuildFormat(_mTipsTextST, prompt43);
				string prompt44 = string.Format(prompt43, GUIFontColor.NewColor9H+"30");
				_mTipsTextST.Text = prompt44;
				break;
			case EDialogType.ARENA_VIEW_LOG:
				sg.GS2C_Arena_Attacked_Log_Res.Arena_Attacked_Log log = (sg.GS2C_Arena_Attacked_Log_Res.Arena_Attacked_Log)_mDatas[0];
				string format1 = string.Empty;
				string prompt45 = string.Empty;
				// A non-zero rank change picks the template that also shows the new rank; the
				// battle time goes through JsTime2CSharp before display.
				if (log.rankChange != 0)
				{
					format1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900048);
					format1 = GUIFontColor.ReBuildFormat(_mTipsTextST, format1);
					prompt45 = string.Format(format1, GUIFontColor.NewColor3H+log.admiralName, log.rankNumNow, GUIFontColor.NewColor8H+HelpUtil.JsTime2CSharp(log.battleTime));
				}
				else
				{
					format1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900049);
					format1 = GUIFontColor.ReBuildFormat(_mTipsTextST, format1);
					prompt45 = string.Format(format1, GUIFontColor.NewColor3H+log.admiralName, GUIFontColor.NewColor8H+HelpUtil.JsTime2CSharp(log.battleTime));
				}
				_mTipsTextST.Text = prompt45;
				// The toggle label is changed for this type only.
				_mCheckTipsBTN.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20500002);
				break;
			case EDialogType.ELITE_COPY_REFRESH:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20000015);
				break;
			case EDialogType.ND_FORCE_UPDATE:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000022);
				break;
			case EDialogType.ND_NORMAL_UPDATE:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000023);
				break;
			case EDialogType.PORT_SWEEP_AVATAR_NOT_IN_SHIP:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100025);
				break;
			case EDialogType.FORMATION_AVATAR_NOT_IN_SHIP:
				_mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20800035);
				break;
			case EDialogType.JOIN_GROUP_FAIL:
                // Needs an open GUIArmyGroup window with _mAddItem set, since the group name and
                // owner are read from it.
                GUIArmyGroup guiArmyGroup = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIArmyGroup>();
				string format2 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500016);
				string prompt46 = string.Format(format2, guiArmyGroup._mAddItem.GetGroupName(), guiArmyGroup._mAddItem.GetGroupOwner());
				_mTipsTextST.Text = prompt46;
				break;
            case EDialogType.APPLY_MEMBER_FAIL:
                string format3 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500085);
                string prompt47 = string.Format(format3, Singleton<Globals>.Instance.MGameDataManager.GetRoleName());
                _mTipsTextST.Text = prompt47;
                break;
            case EDialogType.APPLY_MEMBER_HAVE_GROUP:
                string format4 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500067);
                string prompt48 = string.Format(format4, Singleton<Globals>.Instance.MGameDataManager.GetRoleName());
                _mTipsTextST.Text = prompt48;
                break;
            case EDialogType.TRANSFER_OWNER_TIP:
                string format5 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500050);
                string prompt49 = string.Format(format5, Singleton<Globals>.Instance.MGameDataManager.GetRoleName());
                _mTipsTextST.Text = prompt49;
                break;
           case EDialogType.EXPEL_MEMBER_TIP:
                string format6 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500052);
                string prompt50 = string.Format(format6, Singleton<Globals>.Instance.MGameDataManager.GetRoleName());
                _mTipsTextST.Text = prompt50;
                break;
            case EDialogType.QUIT_GROUP:
                string format7 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500055);
                string quitGroupPrompt = string.Format(format7, Singleton<Globals>.Instance.MGameDataManager.GetGroupData().factionBase.factionName);
                _mTipsTextST.Text = quitGroupPrompt;
                break;
            case EDialogType.DISMISS_GROUP:
                string format8 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500065);
                string dismissGroupPrompt = string.Format(format8, Singleton<Globals>.Instance.MGameDataManager.GetGroupData().factionBase.factionName);
                _mTipsTextST.Text = dismissGroupPrompt;
                break;
            case EDialogType.FACTION_IN_BATTLE:
                string factionInBattlePrompt = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600085);
                _mTipsTextST.Text = factionInBattlePrompt;
                break;
            case EDialogType.MONEY_NOT_ENOUGH:
                string format9 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500025);
                // The value shown is a fixed literal, not read from game data; the level case
                // below works the same way.
                string prompt55 = string.Format(format9, 1000000);
                _mTipsTextST.Text = prompt55;
                break;
            case EDialogType.LEVEL_NOT_ENOUGH:
                string format10 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500023);
                string prompt56 = string.Format(format10, 30);
                _mTipsTextST.Text = prompt56;
                break;
            case EDialogType.FORBIDDEN_GROUP_NAME:
                string prompt57 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500021);
                _mTipsTextST.Text = prompt57;
                break;
            case EDialogType.GROUP_NAME_SHORT:
                string prompt58 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500082);
                _mTipsTextST.Text = prompt58;
                break;
            case EDialogType.GROUP_NAME_LONG:
                string prompt59 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500083);
                _mTipsTextST.Text = prompt59;
                break;
            case EDialogType.LEAVE_GROUP_TIME_NOT_ENOUGH:
                string format11 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500081);
                string prompt60 = string.Format(format11, Singleton<Globals>.Instance.MGameDataManager.GetRoleName());
                _mTipsTextST.Text = prompt60;
                break;
            case EDialogType.FORBIDDEN_GROUP_NOTICE:
                string prompt61 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500084);
                _mTipsTextST.Text = prompt61;
                break;
            case EDialogType.GROUP_MEMBER_FULL:
                string format12 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500069);
                string prompt62 = string.Format(format12, Singleton<Globals>.Instance.MGameDataManager.GetRoleName());
                _mTipsTextST.Text = prompt62;
                break;
            case EDialogType.GROUP_DISMISS_SUCCESS:
                string prompt63 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500002); ;
                _mTipsTextST.Text = prompt63;
                break;
            case EDialogType.DONATE_CONFIRM:
                string confirmText1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500038);
                // The argument is a word text, the letter x and the ingot amount from donate data,
                // e.g. text followed by x50.
                string format13 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810264) + "x" +
                                  Singleton<Globals>.Instance.MGameDataManager.GetDonateData().donateIngot;
                string prompt64 = string.Format(confirmText1, format13);
                _mTipsTextST.Text = prompt64;
                break;
            case EDialogType.CAST_GUNS_CONFIRM:
                string confirmText2 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500043);
                string format14 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810264) + "x" +
                                  Singleton<Globals>.Instance.MGameDataManager.GetCastData().castingGunsIngot;
                string prompt65 = string.Format(confirmText2, format14);
                _mTipsTextST.Text = prompt65;
                break;
            case EDialogType.INGOT_NOT_ENOUGH:
                string prompt66 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500088);
                 _mOkBTN.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000021);
                _mTipsTextST.Text = prompt66;
                break;
            case EDialogType.DONATE_FULL:
                string prompt67 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500086);
                _mTipsTextST.Text = prompt67;
                break;
            case EDialogType.SEARCH_NULL:
                string prompt68 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500018);
                _mTipsTextST.Text = prompt68;
                break;
            case EDialogType.HUHANG_QIANGJIE:
                string prompt69 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24400039);
                _mTipsTextST.Text = prompt69;
                break;
            case EDialogType.EXPLORATION_SKIP_COST:
                int cost = (int)_mDatas[0];
                // Built by concatenating two word texts around the cost rather than with
                // string.Format.
                string prompt70 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000019)+cost.ToString()+Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000020);
                _mTipsTextST.Text = prompt70;
                break;
            case EDialogType.SOCIATY_BATTLE_REWARD:
                _mOkBTN.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22200014);
                // Four boxed ints from _mDatas[0] to [3] fill the reward text; OK is relabelled
                // too.
                int score2 = (int)_mDatas[0];
                int bestkill = (int) _mDatas[1];
                int prestige = (int) _mDatas[2];
                int hebin = (int) _mDatas[3];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600010), score2, bestkill, prestige, hebin);
                break;
            case EDialogType.SOCIATY_BATTLE_MINGESAI_END:
                _mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600041);
                break;
            case EDialogType.SOCIATY_BATTLE_MINGESAI_TINGZHAN:
                // All cases of a switch share one scope, so sec, f1, f2, f3 and t1 declared in
                // these cases are reassigned by the later JUESAI cases; each case writes them
                // before reading.
                string f1 = (string) _mDatas[0];
                int f2 = (int) _mDatas[1];
                string f3 = (string) _mDatas[2];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600043), f1, f2, f3);
                break;
            case EDialogType.SOCIATY_BATTLE_MINGESAI_CHENGGONG:
                string t1 = (string) _mDatas[0];
                string t2 = (string) _mDatas[1];
                string t3 = (string) _mDatas[2];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600037), t1, t2, t3);
                break;
            case EDialogType.SOCIATY_BATTLE_MINGESAI_SHIBAI:
                string t11 = (string) _mDatas[0];
                string t12 = (string) _mDatas[1];
                string t13 = (string) _mDatas[2];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600039), t11, t12, t13);
                break;
            case EDialogType.SOCIATY_BATTLE_MINGESAI_PREPARE:
                int sec = (int) _mDatas[0];
                string group = (string) _mDatas[1];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600047), sec, group);
                break;
            case EDialogType.SOCIATY_BATTLE_MINGESAI_SHOULEI_SHIBAI:
                string t21 = (string) _mDatas[0];
                string t22 = (string) _mDatas[1];
                string t23 = (string) _mDatas[2];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600049), t21, t22, t23);
                break;
            case EDialogType.SOCIATY_BATTLE_JUESAI_PREPARE:
                 sec = (int) _mDatas[0];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600068), sec);
                break;
            case EDialogType.SOCIATY_BATTLE_JUESAI_END:
                _mTipsTextST.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600063);
                break;
            case EDialogType.SOCIATY_BATTLE_JUESAI_TINGZHAN:
                 // The argument order differs from the earlier stop case: the int comes first in
                 // _mDatas.
                 f2 = (int) _mDatas[0];
                 f1 = (string) _mDatas[1];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600067), f2, f1);
                break;
            case EDialogType.SOCIATY_BATTLE_JUESAI_CHENGGONG:
                t1 = (string) _mDatas[0];
                f3 = (string) _mDatas[1];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600060), t1, f3);
                break;
            case EDialogType.SOCIATY_BATTLE_JUESAI_SHIBAI:
                f3 = (string) _mDatas[0];
                t1 = (string) _mDatas[1];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600061), f3, t1);
                break;
            case EDialogType.SOCIATY_BATTLE_JUESAI_SHOULEI_SHIBAI:
                f3 = (string) _mDatas[0];
                t1 = (string) _mDatas[1];
                _mTipsTextST.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600069), f3, t1);
                break;
		}

	}
	/// <summary>
	/// Shared by SELL_ITEM and SELL_SHIP: the template gets the name and the price formatted by
	/// HelpUtil.GetMoneyFormattedText behind a colour prefix.
	/// </summary>
	private string GetSellPromptText(string name, int price)
	{
		string prefix = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21600098);
		prefix = GUIFontColor.ReBuildFormat(_mTipsTextST, prefix);
		return string.Format(prefix, name, GUIFontColor.NewColor5H +HelpUtil.GetMoneyFormattedText(price));
	}
	
	/// <summary>
	/// Sets the dialog background size; buttons and texts are scaled by fixed factors of 1, so
	/// their own sizes stay as they were.
	/// </summary>
	public void SetSize(float width, float height)
	{
		float factorWidth  = 1f;
		float factorHeight = 1f;

		_mGUIDialog.width  = width;
		_mGUIDialog.height = height;
		
		SetButtonScale(_mOkBTN, factorWidth, factorHeight);
		SetButtonScale(_mCancelBTN, factorWidth, factorHeight);

		SetTextScale(_mTipsTextST, factorWidth, factorHeight);
		// _mCheckBoxTextBTN is never assigned in this class, so it is skipped while unset.
		if (_mCheckBoxTextBTN != null)
		{
			SetTextScale(_mCheckBoxTextBTN, factorWidth, factorHeight);
		}
	}
	
	/// <summary>
	/// Entry point after creation: stores the type and arguments, pauses the current game status if
	/// there is one, and builds the prompt. If the user earlier ticked don't-show-again for this
	/// type, OnOk runs at once, performing the action and closing the dialog without a click.
	/// InitializeGUI must have run first, because UpdateData writes to the widgets it finds.
	/// </summary>
	public void SetDialogType(EDialogType type, params object[] args)
	{
		_mDialogType = type;
		_mDatas = args;
		if (Singleton<GameStatusManager>.Instance.MCurrentGameStatus != null)
		{
			Singleton<GameStatusManager>.Instance.MCurrentGameStatus.Pause();
		}
		UpdateData();
        // Checking after UpdateData matters: cases such as EXTEND_BAG and REDUCE_BATTLE_CD compute
        // the values OnOk sends.
        if (IsPopTipsDontShowAgain(_mDialogType))
        {
            OnOk(null);
        }
	}
	
	// 设置按钮缩放比例
	private void SetButtonScale(UIButton btn, float wFactor, float hFactor)
	{
		// Multiplies in place, so repeated calls compound: two calls with 1.5 give 2.25 times the
		// original.
		btn.width  *= wFactor;
		btn.height *= hFactor;
	}
	
	// 设置文字缩放比例
	private void SetTextScale(SpriteText text, float wFactor, float hFactor)
	{
		// Both maximum width and character size use the width factor.
		text.maxWidth     *= wFactor;
		text.characterSize *= wFactor;
	}
	
	/// <summary>
	/// Shared close path for OK, Cancel and Goto: closes first, then plays the button sound.
	/// </summary>
	private void OnClose(IUIObject obj)
	{

		Close();
		
		Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
	}
	
	/// <summary>
	/// With AddBloodDlgEvent set, the delegate runs once in place of the normal close and the
	/// method returns. Otherwise the window closes and, in a copy, the copy status resumes unless
	/// this is EXIT_COPY closed through OK, where it stays paused.
	/// </summary>
	public override void Close()
	{
		if (AddBloodDlgEvent != null)
		{
			AddBloodDlgEvent.Invoke();
			AddBloodDlgEvent = null;
			return;
		}

		base.Close();
		
		if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
		{
			if (_mDialogType == EDialogType.EXIT_COPY)
			{
				// mOKOrCancelClose starts true and only the cancel paths clear it, so an EXIT_COPY
				// dialog closed another way also skips the resume unless Cancel ran before.
				if (mOKOrCancelClose)
				{
					return;
				}
			}
			Singleton<GameStatusManager>.Instance.MCopyStatus.Resume();
		}
	}
	
	/// <summary>
	/// Runs the action for the current type, records don't-show-again if the visible toggle is
	/// checked, closes, and finally calls the confirm delegate. The parameter is not read, which
	/// lets SetDialogType call it with null; types without a case just close.
	/// </summary>
	private void OnOk(IUIObject obj)
	{
		mOKOrCancelClose = true;
		switch (_mDialogType)
		{

			case EDialogType.ADD_BATTLE_NUM:
				if (Singleton<Globals>.Instance.MGameDataManager.MActorData.TodayBuyBattleNum == -1)  // -1 means you are not vip
				{
					Debug.Log("you are not vip!!!");
				}
				else
					NetSender.Instance.RequestAddBattleNum(Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID, mArenaIncreasePrice);
				break;
			case EDialogType.REDUCE_BATTLE_CD:
				// Sends the padded cooldown and price computed in UpdateData.
				NetSender.Instance.RequestReduceBattleCD(Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID, _mArenaReduceCD, _mArenaReduceCDPrice);
				break;
			case EDialogType.TEMP_BAG:
			{
				// Closing the temp bag window is the whole action; nothing is sent.
				GUITempPack gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITempPack>();
				if (gui != null)
				{ gui.Close(); }
				break;
			}
			case EDialogType.SELL_ITEM:
				ItemSlotData itemSlotData = (ItemSlotData)_mDatas[0];
				if (itemSlotData != null && itemSlotData.MItemData != null)
				{
					NetSender.Instance.RequestSellItem(itemSlotData);
				}
				break;
			case EDialogType.EXTEND_BAG:
				int slotType = (int)_mDatas[0];
				ItemSlotData slotData = (ItemSlotData)_mDatas[1];
                if (slotData != null)
				{
					// Reads the cost UpdateData stored. If UpdateData returned early for lack of a
					// slot, slotData is null here too, so this line is not reached.
					int costIngot = (int)mStaticticsTmpData[0];
					NetSender.Instance.RequestExtendBagGrid(slotType, slotData.LocationID, slotData.SlotType.ToString(), costIngot);
				}
				break;
			case EDialogType.HQ_DISMISS_GENERAL:
				HQGeneralData hqGeneralData = (HQGeneralData)_mDatas[0];
				if (hqGeneralData != null)
				{
					NetSender.Instance.RequestGeneralLeave(hqGeneralData.GeneralData.GeneralID);
				}
				break;
			case EDialogType.DISMISS_GENERAL:
				GeneralData generalData = (GeneralData)_mDatas[0];
				if (generalData != null)
				{
					NetSender.Instance.RequestGeneralLeave(generalData.GeneralID);
				}
				break;
			case EDialogType.SWEEP_SPEED:
			// Requires strictly more gold ingots than the cost: with a cost of 10, a player
			// holding exactly 10 gets error tip 50004. On success the sweep window is told, the
			// local timer stops, the request is sent and GUIRadarScan is shown.
			if (Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.GoldIngot > (int)_mDatas[0])
			{
				Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUICopySweep>().ResponseSweepSpeed(false);

				Singleton<Globals>.Instance.MCopySweepManager.StopTimer();

				NetSender.Instance.RequestRaidAccelerate(Singleton<Globals>.Instance.MCopySweepManager.CopyID, (int)_mDatas[0]);

				GUIRadarScan.Show();
			}
			else
			{
				Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(50004);
			}
				Debug.Log("加速 OK ");

				break;
			case EDialogType.PORT_INVEST:
			{
				int playerID       = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
				int currentPortID  = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
				
				// Invests _mDatas[1] in the current sea area's port.
				NetSender.Instance.RequestPortInvest(currentPortID, (int)_mDatas[1]);
				Debug.Log("投资");
				break;
			}
			case EDialogType.PORT_INVEST_OK:
				NetSender.Instance.RequestPortInvestInfo(Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID);
				break;
			case EDialogType.TASKDAILY_IMMEDIATELY:
				NetSender.Instance.RequestTaskDailyAccelerate(Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId, (int)_mDatas[0]);
				break;
			case EDialogType.TASKDAILY_GAVEUP:
				NetSender.Instance.RequestTaskDailyQuit(Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId);
				break;
			case EDialogType.CARD_GOLD_REINFORCE:
				break;
			case EDialogType.CARD_ACTIVE_SLOT:
				break;
			case EDialogType.FREE_ADD_BLOOD:
				NetSender.Instance.RequestAddShipBlood(0);
				break;
			case EDialogType.INGOT_ADD_BLOOD:
				// Allows spending down to exactly zero: Money 100 and a cost of 100 still sends.
				if (Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Money - (int)_mDatas[0] >= 0)
				{
					NetSender.Instance.RequestAddShipBlood((int)_mDatas[0]);
				}
				else
				{
					Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(20006);
				}
				break;

			case EDialogType.MULTIPLE_LOGIN:
				Singleton<Globals>.Instance.QuitGame();
				break;
			case EDialogType.CHECK_VERSION:
                UnityEngine.Application.OpenURL( GameDefines.DownloadSkipToUrl );
				Singleton<Globals>.Instance.QuitGame();
				break;
			case EDialogType.CHECK_NETWORK:
				Singleton<Globals>.Instance.QuitGame();
				break;
			case EDialogType.QUIT_GAME:
				Singleton<Globals>.Instance.QuitGame();
				break;
			case EDialogType.PORT_DEFENSE_INGOT:
				// Ingot inspire passes 2 and money inspire 1, here and in the port vie cases
				// below.
				NetSender.Instance.ReqPortDefBuyInspire(2);
				Debug.Log("ingot ok");
				break;

			case EDialogType.PORT_DEFENSE_MONEY:
				NetSender.Instance.ReqPortDefBuyInspire(1);
				Debug.Log("money ok");
				break;

			case EDialogType.PORT_VIE_INGOT_INSPIRE:
				NetSender.Instance.RequestPortVieInspire(2);
				Debug.Log("ingot inspire ok");
				break;

			case EDialogType.PORT_VIE_MONEY_INSPIRE:
				NetSender.Instance.RequestPortVieInspire(1);
				Debug.Log("money inspire ok");
				break;

			case EDialogType.PORT_VIE_ORDER:
				Debug.Log("battle order ok");
				NetSender.Instance.RequestPortVieCommand();
				break;

			case EDialogType.JUNHUN_UNSEAL_BAG:
				Debug.Log("JUNHUN_UNSEAL_BAG");
				break;

			case EDialogType.JUNHUN_GOLD_DIG:
				// _mDatas[0] and [1] are sent together with true.
				NetSender.Instance.RequestJunHunGrub(true, (int)_mDatas[0], (int)_mDatas[1]);
				break;

			case EDialogType.JUNHUN_ONEKEY:
				NetSender.Instance.RequestJunHunOneKeySwallow();
				break;

			case EDialogType.JUNHUN_BUY_TREASURE_MAP:
				int totalIngot = (int)_mDatas[0];
				NetSender.Instance.RequestBuyTreasureMap(totalIngot);
				break;
				case EDialogType.Friend_delete_ask:
					string name_1 = (string)_mDatas[0];

					NetSender.Instance.RequestDeleteFriend(name_1);
					break;
				case EDialogType.Friend_forbiddeng_ask:
					string name_2 = (string)_mDatas[0];
					GUIChatForbiddenListDlg.ForbiddenPlayer(name_2);
					break;

			case EDialogType.INGOT_EXCHANGE:
				// Only counts of 1 or 10 send a request; any other count just logs. Cancel resets
				// the count to 0.
				if (Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.curExchangeTimes == 1 )
				{
					NetSender.Instance.RequestIngotExchangeExchange( 1 );
				}
				else if (Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.curExchangeTimes == 10)
				{
					NetSender.Instance.RequestIngotExchangeExchange( 10 );
				}
				else
				{
					Debug.Log("INGOT_EXCHANGE Error");
				}
					
				break;
			case EDialogType.TASK_BATTLE:
				// Leaves the PK battle: closes its window, switches to port state and restores the
				// camera. If the battle was entered from the player dock, that state is set
				// afterwards and the flag cleared, so the dock state wins.
				GUIBattle gui1 = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBattle>();
				if (null != gui1)
				{
					gui1.Close();
				}
				Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_PORT);
				Camera.main.transform.position = BattleStatus.CamOrignalPos;
				if (Singleton<GameStatusManager>.Instance.EnterPKBattleByPlayerDock)
				{
					Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_PLAYER_DOCK);

					Singleton<GameStatusManager>.Instance.EnterPKBattleByPlayerDock = false;
				}
				break;
			case EDialogType.JUNHUN_SWALLOW:
				int serial = (int)_mDatas[0];
				ItemSlotData fromItem = (ItemSlotData)_mDatas[1];
				ItemSlotData toItem = (ItemSlotData)_mDatas[2];

				ArmySoulConfig.ArmySoulElement fromArmySoulElement = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ArmySoulConfig>().GetArmySoulElement(fromItem.MItemData.BasicData.LogicID, fromItem.MItemData.JunHunData.Level);
				ArmySoulConfig.ArmySoulElement toArmySoulElement = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ArmySoulConfig>().GetArmySoulElement(toItem.MItemData.BasicData.LogicID, toItem.MItemData.JunHunData.Level);

				// Mirrors UpdateData: when both items carry Additional_Exp nothing is sent;
				// otherwise the swallow request carries both slots' locations and types.
				if (fromArmySoulElement.Additional_Exp != 0 && toArmySoulElement.Additional_Exp != 0)
				{
				}
				else
				{
					NetSender.Instance.RequestJunHunSwallow(serial, fromItem.LocationID, fromItem.SlotType, toItem.LocationID, toItem.SlotType);
				}
				break;

			case EDialogType.LANTU_SHIP:
				int slot = (int)_mDatas[0];
				// _mDatas[0] is the slot and [2] the blueprint engineer data; [1] was only the
				// display text.
				sg.Ship_Blueprint_Engineer data = (sg.Ship_Blueprint_Engineer)_mDatas[2];

				NetSender.Instance.RequestShipBlueprintEngineerDraw(slot, data);
				break;

			case EDialogType.TECH_NORMAL_RESEARCH:
			case EDialogType.TECH_NEEDVIP_RESEARCH:
				// A null tech info ends the action, and the dialog still closes below.
				GameData.TechInfo info = (GameData.TechInfo)_mDatas[0];
				if (info == null)
					break;

				List<GameData.TechInfo> studyingList = Singleton<Globals>.Instance.MGameDataManager.GetStudyingList();
				// If the first entry of the studying list is under research, operation 2 is sent
				// for it before the new request.
				if (studyingList.Count > 0 && studyingList[0].IsResearch)
				{
					NetSender.Instance.RequestTechnologyOperate(studyingList[0].TechnologyTypeId, 2);
				}

				PlayerData pd = Singleton<Globals>.Instance.MGameDataManager.MActorData;
				int actorLevel = pd.BasicData.Level;
				// Under-level players get a three-second tip with the shortfall, e.g. needing 20
				// at level 17 shows 3, and nothing is sent for the new technology.
				if (actorLevel < info.NeedAdmiralLevel)
				{
					string prompt1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000018);
					string prompt = string.Format(prompt1, (info.NeedAdmiralLevel - actorLevel).ToString());
					Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(prompt, 3.0f);
					break;
				}
				
				// Operation 1 for a technology not yet studied, operation 3 for one already
				// studied.
				if ( !info.IsStudy)
				{
				    NetSender.Instance.RequestTechnologyOperate(info.TechnologyTypeId, 1);
				}
				else
				{
					NetSender.Instance.RequestTechnologyOperate(info.TechnologyTypeId, 3);
				}
				break;
            case EDialogType.JOIN_GROUP_FAIL:
                break;
            case EDialogType.APPLY_MEMBER_FAIL:
		    {
                break;
            }
            case EDialogType.APPLY_MEMBER_HAVE_GROUP:
            {
                GUIArmyGroupInfo guiArmyGroupInfo2 = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
                // Removes the pending application entry from the group info window.
                guiArmyGroupInfo2.RemoveApplyData();
                break;
            }
            case EDialogType.TRANSFER_OWNER_TIP:
                NetSender.Instance.RequestFactionTransferPresident(Singleton<Globals>.Instance.MGameDataManager.GetTransferId());
                break;
            case EDialogType.EXPEL_MEMBER_TIP:
                NetSender.Instance.RequestFactionExpelMember(Singleton<Globals>.Instance.MGameDataManager.GetExpelId());
                break;
            case EDialogType.QUIT_GROUP:
                NetSender.Instance.RequestFactionQuit();
                break;
            case EDialogType.DISMISS_GROUP:
                NetSender.Instance.RequestFactionDismiss();
                break;
            case EDialogType.FACTION_IN_BATTLE:
                break;
            case EDialogType.MONEY_NOT_ENOUGH:
                break;
            case EDialogType.LEVEL_NOT_ENOUGH:
                break;
            case EDialogType.FORBIDDEN_GROUP_NAME:
                break;
            case EDialogType.GROUP_NAME_SHORT:
                break;
            case EDialogType.GROUP_NAME_LONG:
                break;
            case EDialogType.LEAVE_GROUP_TIME_NOT_ENOUGH:
                break;
            case EDialogType.FORBIDDEN_GROUP_NOTICE:
                break;
            case EDialogType.GROUP_MEMBER_FULL:
                break;
            case EDialogType.GROUP_DISMISS_SUCCESS:
                break;
            case EDialogType.DONATE_CONFIRM:
                NetSender.Instance.RequestFactionDonate();
                break;
            case EDialogType.CAST_GUNS_CONFIRM:
                NetSender.Instance.RequestFactionCastingGuns();
                break;
            case EDialogType.INGOT_NOT_ENOUGH:
                // Closes the group info window, then opens GUIMainTank and, in its creation
                // callback, flags recharge, shows GUIRadarScan and requests recharge info and
                // store items.
                GUIArmyGroupInfo gui119 = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
                gui119.Close();
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIMainTank>((GUIMainTank gui) => {
                    GUIVipStore.OpenRecharge = true;
                    GUIRadarScan.Show();
                    NetSender.Instance.RequestVipStoreRechargeInfo();
                    NetSender.Instance.RequestVipStoreGameItems();
                });
                break;
            case EDialogType.DONATE_FULL:
                break;
            case EDialogType.SEARCH_NULL:
                break;
            case EDialogType.HUHANG_QIANGJIE:
                // _mDatas[0] is the protection level as a boxed int.
                int protect_level = (int) _mDatas[0];
                NetSender.Instance.Protect_Rob_Req(protect_level);
                break;
		}

		// A checked toggle counts only while it is active, so types that hid it are never
		// recorded; recording rewrites the config file.
		if (_mCheckTipsBTN.gameObject.active && _mCheckTipsBTN.Checked)
		{
			SetPopTipsDontShowAgain(_mDialogType, true);
		}

		OnClose(null);

		// The confirm delegate runs after the dialog has been closed.
		if (m_confirmDele != null)
		{
			m_confirmDele();
		}
	}
	
	/// <summary>
	/// Clears mOKOrCancelClose before closing so Close resumes a paused copy even for EXIT_COPY.
	/// Most types do nothing except close.
	/// </summary>
	private void OnCancel(IUIObject obj)
	{
		mOKOrCancelClose = false;
		switch (_mDialogType)
		{
			case EDialogType.ADD_BATTLE_NUM:
				break;
			case EDialogType.CHECK_VERSION:
				// Cancel on the version check quits as well, so there is no way past it.
				Singleton<Globals>.Instance.QuitGame();
				break;
			case EDialogType.CHECK_NETWORK:
				break;
			case EDialogType.QUIT_GAME:
				// Unverified users are sent to platform login; Application.CancelQuit runs in
				// either case so the app keeps running.
				if (!Singleton<Globals>.Instance.MLSNetManager.IsUserVerify)
				{
                    ThirdPartyPlatform.Login(true);
				}
				else
				{
				}

				Application.CancelQuit();
				break;
			case EDialogType.INGOT_EXCHANGE:
				// Resets the pending exchange count so a later dialog does not reuse it.
				Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.curExchangeTimes = 0;
				break;

            case EDialogType.ND_NORMAL_UPDATE:
				ThirdPartyPlatform.Login( true );
                break;
		}
		OnClose(null);
	}
	
	public UIButton GetOKBtn()
	{
		return _mOkBTN;
	}
	
	// 获取切换按钮
	public UIButton GetGotoBtn()
	{
		return _mGotoBtn;
	}
	
	// 切换
	private void OnClickGotoBtn(IUIObject obj)
	{
		// The dialog closes before the chosen window opens; mOKOrCancelClose is not touched here,
		// so Close sees its previous value.
		OnClose(null);

		switch (_mDialogType)
		{
			case EDialogType.TECH_FORMATION_SUCCESS:
				// Opens the formation window; its callback closes the tech acceleration and
				// technology windows if open and reinitialises the formation radio data.
				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIFormation>((GUIFormation gui) =>
				{
					GUITechAccele gui1 = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITechAccele>();
					if (gui1 != null)
					{ gui1.Close(); }

					GUITechnology gui2 = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITechnology>();
					if (gui2 != null)
					{ gui2.Close(); }
				    gui.InitFormationRadioData();
			});
				break;
			case EDialogType.TECH_NEEDVIP_RESEARCH:
				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIMainTank>((GUIMainTank gui) =>
				{
					GUIVipStore.OpenRecharge = true;
					GUIRadarScan.Show();
					NetSender.Instance.RequestVipStoreRechargeInfo();
					NetSender.Instance.RequestVipStoreGameItems();
				});
				break;
			case EDialogType.RANK_REWARD:
				// Opens ship info; its callback closes the activity window if open, refreshes the
				// ship info and switches its bag panel's other button on.
				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIShipInfo>((GUIShipInfo gui) =>
				{
					GUIActivity gui1 = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
					if (gui1 != null)
					{ gui1.Close(); }

					gui.UpdateData();
					gui.RoleBagPanel.OtherBtn.Value = true;
				});
				break;
            case EDialogType.LOGOUT_GUEST:
				// Both guest types run the same guest-to-official conversion.
				ThirdPartyPlatform.Guest2Official();
                break;
            case EDialogType.GUEST_PAY:
				ThirdPartyPlatform.Guest2Official();
                break;
		}
	}
	
	/// <summary>
	/// True only when a stored entry for the type has popTips false; types with no entry return
	/// false and are shown. The first match wins.
	/// </summary>
	public static bool IsPopTipsDontShowAgain(EDialogType _type)
	{
		foreach (PopTips _pops in _mIsPopTips)
		{
			if (_pops.dialogType == _type)
			{
				return !_pops.popTips;
			}
		}
		return false;
	}

	/// <summary>
	/// Updates the first matching entry or appends one, storing the inverse of _dontShow.
	/// EDialogType.Nothing is ignored. By default the whole list is rewritten to disk on every
	/// call.
	/// </summary>
	public static void SetPopTipsDontShowAgain(EDialogType _type, bool _dontShow, bool _writeFile = true)
	{
		if (_type == EDialogType.Nothing)
		{
			return;
		}
		bool add = false;
		foreach (PopTips _pops in _mIsPopTips)
		{
			if (_pops.dialogType == _type)
			{
				_pops.popTips = !_dontShow;
				add = true;
				break;
			}
		}
		if (!add)
		{
			_mIsPopTips.Add(new PopTips(_type, !_dontShow));
		}
		if (_writeFile)
		{
			WritePopTipsConfig();
		}
	}
	
	public static void WritePopTipsConfig()
	{
		// FileMode.Create truncates any existing file. Layout: game version line, entry count,
		// then two lines per entry, the enum name and True or False.
		FileStream file = new FileStream(Application.persistentDataPath + PoptipsConfigFilename, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(file);
		try
		{
			sw.WriteLine(GameDefines.GameVersion);
			sw.WriteLine(_mIsPopTips.Count);
			foreach (PopTips _pops in _mIsPopTips)
			{
				string type = Enum.GetName(typeof(EDialogType), _pops.dialogType);
				sw.WriteLine(type);
				sw.WriteLine(_pops.popTips);
			}
		}
		finally
		{
			// Closes the writer and then the stream even if a write throws; the exception still
			// reaches the caller.
			sw.Close();
			file.Close();
		}
	}

	public static void ReadPopTipsConfig()
	{
		// Cleared first, so a missing file leaves an empty list; entries parsed before a later
		// failure stay in it.
		_mIsPopTips.Clear();
		try
		{
			FileStream file = new FileStream(Application.persistentDataPath + PoptipsConfigFilename, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(file);
			try
			{
				// The version line is compared with two literals, but every branch then reads the
				// same layout: a count followed by name and value pairs.
				string line = sr.ReadLine();
				//first line version
				if (line == "1.1.0")
				{
					int count = int.Parse(sr.ReadLine());
					for (int i = 0; i < count; i++)
					{
						// Names parse case-insensitively; an unknown name, a malformed bool or a
						// short file throws, ending the read in the catch below.
						EDialogType type = (EDialogType)Enum.Parse(typeof(EDialogType), sr.ReadLine(), true);
						PopTips _pops = new PopTips(type, bool.Parse(sr.ReadLine()));
						_mIsPopTips.Add(_pops);
					}
				}
				else if (line == "2.0.0")
				{
					int count = int.Parse(sr.ReadLine());
					for (int i = 0; i < count; i++)
					{
						EDialogType type = (EDialogType)Enum.Parse(typeof(EDialogType), sr.ReadLine(), true);
						PopTips _pops = new PopTips(type, bool.Parse(sr.ReadLine()));
						_mIsPopTips.Add(_pops);
					}
				}
				else
				{
					int count = int.Parse(sr.ReadLine());
					for (int i = 0; i < count; i++)
					{
						EDialogType type = (EDialogType)Enum.Parse(typeof(EDialogType), sr.ReadLine(), true);
						PopTips _pops = new PopTips(type, bool.Parse(sr.ReadLine()));
						_mIsPopTips.Add(_pops);
					}
				}
			}
			finally
			{
				sr.Close();
				file.Close();
			}
		}
		catch (Exception e)
		{
			// Any failure, including the file not existing yet, is only logged.
			Debug.Log("Can't open dialog popup tips config file " + e.Message);
		}
	}
	
	/// <summary>
	/// If the type is suppressed, the yes delegate runs immediately and no window appears.
	/// Otherwise a dialog is created with the toggle visible; OK runs the delegate, records
	/// don't-show-again when the toggle is checked, and closes. Delegate exceptions are logged, so
	/// the close still happens.
	/// </summary>
	public static void PopupYesNoDlg(string prompt, EDialogType type, iTween.EventDelegate yesDelegate)
	{
		if (IsPopTipsDontShowAgain(type))
		{
			if (yesDelegate != null)
			{
				try
				{
					yesDelegate();
				}
				catch (Exception e)
				{
					Debug.LogError(e.Message + "\n" + e.StackTrace);
				}
			}
		}
		else
		{
			// Turns two-character backslash-n sequences into real newlines before display.
			prompt = prompt.Replace("\\n", "\n");
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIDialog>((dlg) =>
			{
				// Widgets are set directly rather than through a style or SetDialogType.
				dlg._mCancelBTN.gameObject.SetActiveRecursively(true);
				dlg._mOkBTN.gameObject.SetActiveRecursively(true);
				dlg._mTipsTextST.Text = prompt;
				dlg._mCheckTipsBTN.gameObject.SetActiveRecursively(true);
				
				dlg._mOkBTN.SetValueChangedDelegate(
					(obj) =>
				   {
						if (yesDelegate != null)
						{
							try
							{
								yesDelegate();
							}
							catch (Exception e)
							{
								Debug.LogError(e.Message + "\n" + e.StackTrace);
							}
						}
						
						// The checked state is read without testing visibility; the toggle was
						// made active just above.
						if (dlg._mCheckTipsBTN.Checked)
						{
							SetPopTipsDontShowAgain(type, true);
						}
						// The flag is set before Close so the copy resume rule matches OnOk.
						dlg.mOKOrCancelClose = true;
						dlg.Close();
				   });
				
				dlg._mCancelBTN.SetValueChangedDelegate(
					(obj) =>
				   {
						dlg.mOKOrCancelClose = false;
				   		dlg.Close();
				   });
			});
		}
	}

    /// <summary>
    /// Variant without don't-show-again: the toggle is hidden, the text is placed at y 32, and an
    /// optional no delegate runs on Cancel with its exceptions logged.
    /// </summary>
    public static void PopupYesNoDlg(string prompt, iTween.EventDelegate yesDelegate, iTween.EventDelegate noDelegate = null)
	{
		prompt = prompt.Replace("\\n", "\n");
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIDialog>((dlg) =>
			{
				dlg._mCancelBTN.gameObject.SetActiveRecursively(true);
				dlg._mOkBTN.gameObject.SetActiveRecursively(true);
				dlg._mTipsTextST.Text = prompt;
				dlg._mTipsTextST.transform.localPosition = new Vector3(0f, 32f, -0.1f);
				dlg._mCheckTipsBTN.gameObject.SetActiveRecursively(false);
				
				dlg._mOkBTN.SetValueChangedDelegate(
					(obj) =>
				   {
						if (yesDelegate != null)
						{
							try
							{
								yesDelegate();
							}
							catch (Exception e)
							{
								Debug.LogError(e.Message + "\n" + e.StackTrace);
							}
						}
						dlg.mOKOrCancelClose = true;
				   		dlg.Close();
				   });

				dlg._mCancelBTN.SetValueChangedDelegate(
					(obj) =>
					{
						if (noDelegate != null)
						{
							try
							{
								noDelegate();
							}
							catch (Exception e)
							{
								Debug.LogError(e.Message + "\n" + e.StackTrace);
							}
						}
						dlg.mOKOrCancelClose = false;
				   		dlg.Close();
					});
			});
	}

    /// <summary>
    /// Single-button variant: Cancel and the toggle are hidden and OK is centred at x 0.
    /// </summary>
    public static void PopupYesDlg(string prompt, iTween.EventDelegate yesDelegate)
	{
		prompt = prompt.Replace("\\n", "\n");

		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIDialog>((dlg) =>
			{
				dlg._mCancelBTN.gameObject.SetActiveRecursively(false);
				dlg._mOkBTN.gameObject.SetActiveRecursively(true);
				dlg._mOkBTN.transform.localPosition = new Vector3(0f, -100.26f, -1f);
				dlg._mTipsTextST.Text = prompt;
				dlg._mTipsTextST.transform.localPosition = new Vector3(0f, 32f, -0.1f);
				dlg._mCheckTipsBTN.gameObject.SetActiveRecursively(false);

				dlg._mOkBTN.SetValueChangedDelegate(
					(obj) =>
					{
						if (yesDelegate != null)
						{
							try
							{
								yesDelegate();
							}
							catch (Exception e)
							{
								Debug.LogError(e.Message + "\n" + e.StackTrace);
							}
						}
						dlg.mOKOrCancelClose = true;
						dlg.Close();
					});
			});
	}

	/// <summary>
	/// Finds the open dialog, if any, runs its cancel handling (which clears mOKOrCancelClose and
	/// closes), then calls Close.
	/// </summary>
	public static void Destroy()
	{
		GUIDialog dlg = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIDialog>();
		if(dlg != null)
		{
			dlg.OnCancel(dlg._mCancelBTN);
			dlg.Close();
		}	
	}
	
	/// <summary>
	/// Looks up the prompt by word-table ID and forwards to the string version.
	/// </summary>
	public static void PopupYesNoDlg(int wordConfig, iTween.EventDelegate yesDelegate, iTween.EventDelegate noDelegate = null)
	{
		PopupYesNoDlg(Singleton<Globals>.Instance.MDataTableManager.GetWordText(wordConfig), yesDelegate, noDelegate);
	}
	
	/// <summary>
	/// Creates a dialog in the OkCancel style and sets SELL_ITEM with the slot as _mDatas[0]; OnOk
	/// then sends the sell request.
	/// </summary>
	public static void PopupSellItemConfigDlg(ItemSlotData itemData)
	{
		Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
				{
            gui.SetDialogType(EDialogType.SELL_ITEM, itemData);
        }, EDialogStyle.DialogOkCancel);
	}
	
	/// <summary>
	/// Optional per-instance callback that OnOk calls after its action and the close.
	/// </summary>
	public delegate void ConfirmDelegate();
	private ConfirmDelegate m_confirmDele;
	public void SetConfirmBtnDelegate(ConfirmDelegate _dele)
	{
		m_confirmDele = _dele;
	}
}
