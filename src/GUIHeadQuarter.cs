using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The headquarters: the generals that can be recruited, as the harbour-general reply left them
/// in HQGeneralManager (carriers, surface ships, submarines), one GeneralRecruitUnit row each; the
/// row's own button recruits or recalls, a recruited general's dismiss button asks before it
/// sends the leave request. Recruit, recall and leave replies redraw it; a recruit or recall
/// pops up the welcome letter of the general concerned.
/// </summary>
public class GUIHeadQuarter : GUIWindowForm
{
	private static readonly EGeneralProfession[] Professions = { EGeneralProfession.CARRIER_GENERAL, EGeneralProfession.SURFACE_SHIP_GENERAL, EGeneralProfession.SUBMARINE_GENERAL };
	private const string RECRUIT_SUCC_PREFAB = "GUI/GeneralRecruitUnitSucc";

	public UIScrollList GeneralList;
	/// One row; its children are those GeneralRecruitUnit looks up, and DismissBtn.
	public GeneralRecruitUnit GeneralRecruitUnitPreb;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 10;
		GeneralRecruitUnitPreb.gameObject.SetActiveRecursively(false);
	}

	public void UpdateData()
	{
		InitializeGUI();
		GeneralList.ClearList(true);
		foreach (EGeneralProfession profession in Professions)
		{
			foreach (HQGeneralData data in Singleton<Globals>.Instance.MHQGeneralManager.GetRecruitGeneralDataList(profession))
			{
				GeneralRecruitUnit row = (GeneralRecruitUnit)Instantiate(GeneralRecruitUnitPreb);
				row.gameObject.name = "General" + data.GeneralData.BasicData.LogicID;
				row.gameObject.SetActiveRecursively(true);
				row.UpdateData(data);

				Transform dismiss = row.transform.FindChild("DismissBtn");
				if (null != dismiss)
				{
					UIButton dismissBtn = dismiss.GetComponent<UIButton>();
					dismissBtn.Data = data;
					dismissBtn.SetValueChangedDelegate(OnClickDismiss);
					dismiss.gameObject.SetActiveRecursively(data.State == GeneralState.RECRUITED);
				}
				GeneralList.AddItem(row.gameObject);
			}
		}
	}

	/// <summary> The welcome letter of a general just recruited or recalled. </summary>
	public void UpdataPlayAni(HQGeneralData data)
	{
		if (null == data)
			return;
		Object prefab = Resources.Load(RECRUIT_SUCC_PREFAB);
		GameObject popup = null != prefab ? Instantiate(prefab) as GameObject : null;
		if (null == popup)
			return;
		GeneralRecruitUnitSucc succ = popup.GetComponent<GeneralRecruitUnitSucc>();
		if (null != succ)
			succ.Popup(data);
	}

	private void OnClickDismiss(IUIObject obj)
	{
		HQGeneralData data = obj.Data as HQGeneralData;
		if (null == data)
			return;
		Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
		{
			gui.SetDialogType(EDialogType.HQ_DISMISS_GENERAL, data);
		}, EDialogStyle.DialogOkCancel, null);
	}
}
