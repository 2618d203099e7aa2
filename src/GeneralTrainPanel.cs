/*
 * A train button sends its index as the training type for the current general.
 * OnServerResponseModify then shows the changes and enables saving, and OnClickSaveBtn asks the
 * server to keep them. OnServerResponseSave writes the totals into that general and refreshes this
 * panel and, if visible, the main panel. hasModify and modifyGeneralID tie unsaved changes to one
 * general; ClearModify drops them on hide, on a change of general and after a save.
 */
using UnityEngine;

/// <summary>
/// 武将培养面板：点击一种培养方式（TrainBtns 中的序号即发给服务器的培养类型），服务器给出统率、智力、勇武的变化，
/// 保存后这些变化记到武将身上。培养方式需要的 VIP 等级在 TrainVipLevels 中（与 TrainBtns 一一对应）。
/// </summary>
public class GeneralTrainPanel : RoleBasePanel
{
	/// <summary>
	/// TrainVipLevels[i] is the VIP level needed for TrainBtns[i]; a missing entry counts as 0.
	/// </summary>
	public UIButton[] TrainBtns;
	public int[] TrainVipLevels = new int[0];
	public UIButton SaveBtn;

	// 当前的属性值
	public SpriteText CommandText;
	public SpriteText IntelligenceText;
	public SpriteText ValiantText;
	// 本次培养的变化值
	public SpriteText CommandModText;
	public SpriteText IntelligenceModText;
	public SpriteText ValiantModText;

	// 培养出的变化还没有保存
	private bool hasModify = false;
	/// <summary>
	/// The general the unsaved changes belong to, or INVALID_ID when there are none.
	/// </summary>
	private int modifyGeneralID = GeneralBasicData.INVALID_ID;

	protected override void Awake()
	{
		base.Awake();

		for (int i = 0; i < TrainBtns.Length; ++i)
		{
			// OnClickTrainBtn reads this index back as the training type sent to the server.
			TrainBtns[i].Data = i;
			TrainBtns[i].SetValueChangedDelegate(OnClickTrainBtn);
		}
		SaveBtn.SetValueChangedDelegate(OnClickSaveBtn);
	}

	public override void UpdateGUI()
	{
		IsNeedCreate = false;
		GeneralData data = GetCurrGeneralData();
		// Changes trained for another general are dropped when the shown general changes.
		if (null == data || data.GeneralID != modifyGeneralID)
		{
			// ClearModify also blanks the change texts and disables the save button.
			ClearModify();
		}
		ShowProperty(data);
		OnVipLevelLimit();
	}

	public override void HideGUI()
	{
		ClearModify();
	}

	public override void OnClickNonFunctionalArea(IUIObject obj)
	{
	}

	/// <summary>
	/// 按玩家的 VIP 等级开放培养方式
	/// </summary>
	public void OnVipLevelLimit()
	{
		int vipLevel = Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData.Level;
		for (int i = 0; i < TrainBtns.Length; ++i)
		{
			int needLevel = (null != TrainVipLevels && i < TrainVipLevels.Length) ? TrainVipLevels[i] : 0;
			// With VIP level 1, a training needing 2 is disabled, and one with no entry (0) is
			// enabled.
			TrainBtns[i].controlIsEnabled = vipLevel >= needLevel;
		}
	}

	/// <summary>
	/// The server's trained changes (mod) and the totals they would give, for general generalID.
	/// </summary>
	public void OnServerResponseModify(int generalID, int modCommand, int modIntelligence, int modChivalrous,
		int totalCommand, int totalIntelligence, int totalChivalrous)
	{
		GeneralData data = GetCurrGeneralData();
		// A response for a general no longer shown is ignored, and the totals are not shown until
		// the changes are saved.
		if (null == data || data.GeneralID != generalID)
			return;

		hasModify = true;
		modifyGeneralID = generalID;
		SetModText(CommandModText, modCommand);
		SetModText(IntelligenceModText, modIntelligence);
		SetModText(ValiantModText, modChivalrous);
		// Saving becomes possible only after a trained change for the shown general.
		SaveBtn.controlIsEnabled = true;
	}

	public void OnServerResponseFailed(int errorCode)
	{
		Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(errorCode);
	}

	/// <summary>
	/// The trained changes are kept: the general's properties become the totals.
	/// </summary>
	public void OnServerResponseSave(int generalID, int modCommand, int modIntelligence, int modChivalrous,
		int totalCommand, int totalIntelligence, int totalChivalrous)
	{
		// The general is looked up by ID in the player's data, so the saved totals are kept even
		// if another general is now shown.
		GeneralData data = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetGeneralData(generalID);
		if (null != data)
		{
			data.PropertyData.Command = totalCommand;
			data.PropertyData.Intelligence = totalIntelligence;
			data.PropertyData.Valiant = totalChivalrous;
		}

		// Cleared whichever general was saved, so any unsaved changes are dropped too.
		ClearModify();

		GeneralData currData = GetCurrGeneralData();
		if (null != currData && currData.GeneralID == generalID)
		{
			ShowProperty(currData);
			GUIGeneralInfo parent = GetGUIParentInst<GUIGeneralInfo>();
			// The main panel is refreshed only when visible, so it shows the new values without a
			// comparison.
			if (null != parent && parent.IsChildPanelVisible(GUIGeneralInfo.ChildPanelType.GLMain))
				parent.GLMainPanel.UpdateGLProperty(currData);
		}
	}

	public void OnServerResponseSaveFailed(int errorCode)
	{
		Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(errorCode);
	}

	private void OnClickTrainBtn(IUIObject obj)
	{
		GeneralData data = GetCurrGeneralData();
		if (null == data)
			return;
		int type = (int)((UIButton)obj).Data;
		int roleId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
		NetSender.Instance.RequestGeneralFosterModify(roleId, data.GeneralID, type);
	}

	private void OnClickSaveBtn(IUIObject obj)
	{
		GeneralData data = GetCurrGeneralData();
		// Saving needs unsaved changes that belong to the general shown now.
		if (!hasModify || null == data || data.GeneralID != modifyGeneralID)
			return;
		int roleId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
		NetSender.Instance.RequestGeneralFosterSave(roleId, data.GeneralID);
	}

	private GeneralData GetCurrGeneralData()
	{
		GUIGeneralInfo parent = GetGUIParentInst<GUIGeneralInfo>();
		return null != parent ? parent.CurrGeneralData : null;
	}

	private void ShowProperty(GeneralData data)
	{
		// With no current general, the property texts are blanked.
		CommandText.Text = null != data ? data.PropertyData.Command.ToString() : string.Empty;
		IntelligenceText.Text = null != data ? data.PropertyData.Intelligence.ToString() : string.Empty;
		ValiantText.Text = null != data ? data.PropertyData.Valiant.ToString() : string.Empty;
	}

	private void ClearModify()
	{
		hasModify = false;
		modifyGeneralID = GeneralBasicData.INVALID_ID;
		CommandModText.Text = string.Empty;
		IntelligenceModText.Text = string.Empty;
		ValiantModText.Text = string.Empty;
		// Stays disabled until the next OnServerResponseModify.
		SaveBtn.controlIsEnabled = false;
	}

	/// <summary>
	/// A rise shows as "+N" in green, a fall as "-N" in red.
	/// </summary>
	private static void SetModText(SpriteText text, int mod)
	{
		// A mod of 5 shows green "+5"; -3 shows red "-3", with the minus coming from the number
		// itself; 0 shows an uncoloured "0".
		if (mod > 0)
			text.Text = GUIFontColor.PureGreen + "+" + mod;
		else if (mod < 0)
			text.Text = GUIFontColor.PureRed + mod;
		else
			text.Text = "0";
	}
}
