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
			// The cell itself, for the formation window's cell tap.
			btn.Data = this;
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
			_mCellSprites[i].btn.SetValueChangedDelegate(OnClickCell);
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
			int idx = loca._locationX + loca._locationY * GameData.FormationData.GRID_COLUMN_COUNT;
			_mCellSprites[idx].locationID = loca._formationLocationID;
			_mCellSprites[idx].SetStatus(loca.canUse ? CellSprite.ECellAvailableType.Available : CellSprite.ECellAvailableType.Locked);
			validCells[idx] = true;
			int warshipID;
			if (loca.canUse && data._dictFormationLocationShip.TryGetValue(loca._formationLocationID, out warshipID))
				ShowCellShip(_mCellSprites[idx], warshipID);
		}
		for (int i = 0; i < _mCellSprites.Length; i++)
		{
			if (!validCells.ContainsKey(i))
			{
				_mCellSprites[i].SetStatus(CellSprite.ECellAvailableType.NotAvailable);
			}
		}
	}

	// The ship standing on a cell: its icon and its life.
	private void ShowCellShip(CellSprite cell, int warshipID)
	{
		WarshipData ship = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(warshipID);
		if (null == ship)
			return;
		cell.shipSprite.gameObject.SetActiveRecursively(true);
		cell.shipSprite.PlayAnim(ship.BasicData.Icon);
		cell.blood.gameObject.SetActiveRecursively(true);
		cell.blood.Value = ship.PropertyData.MaxLife > 0 ? (float)ship.PropertyData.Life / ship.PropertyData.MaxLife : 0f;
		cell.typeFlagText.Text = ship.GetDisplayName();
	}

	/// <summary>
	/// A tap on an open cell puts the player's next ship there (in the order of the ship list,
	/// skipping ships standing elsewhere in this formation); after the last ship the cell is
	/// emptied. The server is asked to change the formation's ships.
	/// </summary>
	private void OnClickCell(IUIObject obj)
	{
		CellSprite cell = obj.Data as CellSprite;
		if (null == cell || null == currOperateFormationData)
			return;
		Dictionary<int, int> locationShips = new Dictionary<int, int>(currOperateFormationData._dictFormationLocationShip);
		int current;
		if (!locationShips.TryGetValue(cell.locationID, out current))
			return;

		List<int> ships = new List<int>(Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipDataList().Keys);
		int next = -1;
		for (int i = ships.IndexOf(current) + 1; i < ships.Count; i++)
		{
			if (!locationShips.ContainsValue(ships[i]))
			{
				next = ships[i];
				break;
			}
		}
		locationShips[cell.locationID] = next;
		NetSender.Instance.RequestFormationChangeWarship(currOperateFormationData.roleFormationId, locationShips);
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
