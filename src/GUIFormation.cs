using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fleet formation window: one radio button per formation the player holds, and the 3x4
/// grid of the chosen formation's locations. The change-warship and start-using replies report
/// back through ResponseFormationShipChange / ResponseFormationUsingOK.
/// </summary>
public class GUIFormation : GUIWindowForm
{
	/// <summary> One cell of the formation grid. </summary>
	public class CellSprite
	{
		public enum ECellAvailableType
		{
			Available,
			Locked,
			NotAvailable,
		}

		public UIButton btn;
		public PackedSprite shipSprite;
		public UIProgressBar blood;
		public SpriteText typeFlagText;
		public PackedSprite lockSprite;
		public int locationID;

		public void Init(Transform cell)
		{
			btn = cell.GetComponent<UIButton>();
			shipSprite = cell.Find("ShipSprite").GetComponent<PackedSprite>();
			blood = cell.Find("Blood").GetComponent<UIProgressBar>();
			typeFlagText = cell.Find("TypeFlagText").GetComponent<SpriteText>();
			lockSprite = cell.Find("LockSprite").GetComponent<PackedSprite>();
		}

		public void SetStatus(ECellAvailableType type)
		{
			btn.Data = null;
			btn.controlIsEnabled = type == ECellAvailableType.Available;
			btn.gameObject.SetActiveRecursively(type != ECellAvailableType.NotAvailable);
			if (type == ECellAvailableType.NotAvailable)
				return;

			shipSprite.gameObject.SetActiveRecursively(false);
			blood.gameObject.SetActiveRecursively(false);
			typeFlagText.Text = string.Empty;
			lockSprite.gameObject.SetActiveRecursively(type == ECellAvailableType.Locked);
		}
	}

	public Transform[] FormationCells;
	public UIRadioBtn FormationRadioPreb;
	public UIScrollList FormationRadioList;
	public UIButton Button1FormationControl;

	[HideInInspector] public GameData.FormationData currOperateFormationData;
	/// Set when the window sent the player to the technology window to research a formation.
	[HideInInspector] public bool isFormation2Technology = false;

	private CellSprite[] _mCellSprites;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 10;

		_mCellSprites = new CellSprite[FormationCells.Length];
		for (int i = 0; i < FormationCells.Length; i++)
		{
			_mCellSprites[i] = new CellSprite();
			_mCellSprites[i].Init(FormationCells[i]);
		}
		Button1FormationControl.SetValueChangedDelegate(OnClickUseFormation);
		FormationRadioPreb.gameObject.SetActiveRecursively(false);

		InitFormationRadioData();
	}

	/// <summary> One radio button per held formation; the formation in use is chosen. </summary>
	public void InitFormationRadioData()
	{
		InitializeGUI();
		PlayerData actorData = Singleton<Globals>.Instance.MGameDataManager.MActorData;
		FormationRadioList.ClearList(true);
		foreach (var heldData in actorData.MHoldFormationDataList.Values)
		{
			GameData.FormationData data = heldData;
			UIRadioBtn radio = (UIRadioBtn)Instantiate(FormationRadioPreb);
			radio.gameObject.name = "Formation" + data.formationTpyeID;
			radio.gameObject.SetActiveRecursively(true);
			radio.Text = data.GetDisplayName();
			radio.Data = data;
			radio.SetValueChangedDelegate(OnClickFormationRadio);
			FormationRadioList.AddItem(radio.gameObject);
			if (data.formationTpyeID == actorData.currSelectFormationID)
			{
				radio.Value = true;
				currOperateFormationData = data;
			}
		}
		if (null != currOperateFormationData)
		{
			UpdateFormationMap(currOperateFormationData);
		}
	}

	public void UpdateFormationMap(GameData.FormationData data)
	{
		if (null == data || null == _mCellSprites)
			return;
		currOperateFormationData = data;

		Dictionary<int, bool> validCells = new Dictionary<int, bool>();
		foreach (GameData.FormationData.SingleLocation loca in data.formationLocationList)
		{
			int idx = loca._locationX + loca._locationY * 3;
			_mCellSprites[idx].locationID = loca._formationLocationID;
			_mCellSprites[idx].SetStatus(loca.canUse ? CellSprite.ECellAvailableType.Available : CellSprite.ECellAvailableType.Locked);
			validCells[idx] = true;
		}
		for (int i = 0; i < _mCellSprites.Length; i++)
		{
			if (!validCells.ContainsKey(i))
			{
				_mCellSprites[i].SetStatus(CellSprite.ECellAvailableType.NotAvailable);
			}
		}
	}

	public void ResponseFormationShipChange(int errorCode, bool success)
	{
		if (success)
		{
			RefreshCurrentFormation();
		}
		else
		{
			Debug.Log("[GUIFormation]: ResponseFormationShipChange " + errorCode);
		}
	}

	public void ResponseFormationUsingOK(int errorCode, bool success)
	{
		if (success)
		{
			RefreshCurrentFormation();
		}
		else
		{
			Debug.Log("[GUIFormation]: ResponseFormationUsingOK " + errorCode);
		}
	}

	// The replies replaced the formation data in the player data.
	private void RefreshCurrentFormation()
	{
		if (null == currOperateFormationData)
			return;
		var heldList = Singleton<Globals>.Instance.MGameDataManager.MActorData.MHoldFormationDataList;
		if (heldList.ContainsKey(currOperateFormationData.formationTpyeID))
		{
			UpdateFormationMap(heldList[currOperateFormationData.formationTpyeID]);
		}
	}

	private void OnClickFormationRadio(IUIObject obj)
	{
		// The radio that another one pops out of the group reports too; only the chosen one redraws.
		if (!((UIRadioBtn)obj).Value)
			return;
		UpdateFormationMap(obj.Data as GameData.FormationData);
	}

	private void OnClickUseFormation(IUIObject obj)
	{
		if (null == currOperateFormationData)
			return;
		var heldData = Singleton<Globals>.Instance.MGameDataManager.MActorData.MHoldFormationDataList[currOperateFormationData.formationTpyeID];
		NetSender.Instance.RequestFormationStartUsing(heldData.roleFormationId, heldData._dictFormationLocationShip);
	}
}
