/*
 * Fills a read-only player summary window from the cached Player_Short_Info_Res: name, fleet,
 * level, rank, formation and beer count. It then draws that player's formation on a 3-column by
 * 4-row grid of cells. InitializeGUI builds the cell sprites and calls RefreshFormation to place
 * warships in the cells. Clicking a cell passes the warship stored on that cell's button to
 * RefreshWarshipAttr. RefreshWarshipAttr shows the ship's attribute panel, or moves the panel off
 * screen when given null, as it is at startup.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

using sg;

public class GUIPlayerShort : GUIWindow
{
	public SpriteText	PlayerName,
						FleetName,
						GeneralLevel,
						GeneralRank,
						CurrentFormation,
						ShipName,
						ShipType;
	
	public Transform ShipAttrParent;
	public AttributeIcon[] ShipAttributes;
	
	public Transform[] ShipFormations;
	/// <summary>
	/// One entry per ShipFormations transform, indexed as x + y * 3.
	/// </summary>
	private GUIFormation.CellSprite[] mCellSprite;
	
	
	public UIButton OKBtn;
    public UIButton BeerBtn;

    public SpriteText m_STBeerCount;
	
	public override	void InitializeGUI()
	{
		if(_mIsLoaded)
			return;
		_mIsLoaded = true;
		
		GUILevel =  3;
		
		OKBtn.SetValueChangedDelegate(delegate(IUIObject obj)
		{
			Close();
		});
        BeerBtn.SetValueChangedDelegate(ButtonDelegate);
		
		// The server response must already be cached before the window initializes, since its
		// fields are read here without a null check.
		sg.Player_Short_Info_Res info = GameDataManager.GetServerData<sg.Player_Short_Info_Res>();
		
		PlayerName.Text = info.admiralName;
		FleetName.Text = info.roleFleetName;
        m_STBeerCount.Text = info.beerCount.ToString();
		GeneralLevel.Text = info.admiralDegree.ToString() + Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200015);
		RankConfig rconfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<RankConfig>();
		RankConfig.RankElement rElem = rconfig.GetRankElement(info.roleRank);
		GeneralRank.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(rElem.RankNameID);
		
		GameData.FormationData formation = new GameData.FormationData();
		formation.formationTpyeID = info.roleFormation.formationTypeId;
		formation.currFormationDegree = info.roleFormation.formationDegree;
		formation.FillDataFromConfig();
		CurrentFormation.Text = formation.GetDisplayName();
		
		mCellSprite = new GUIFormation.CellSprite[ShipFormations.Length];
		for(int i = 0; i < mCellSprite.Length; i++)
		{
			mCellSprite[i] = new GUIFormation.CellSprite();
			mCellSprite[i].Init(ShipFormations[i]);
			mCellSprite[i].btn.SetValueChangedDelegate(FormationCellClickedEvent);
		}
		
		RefreshFormation(formation);
		
			
		RefreshWarshipAttr(null);
	}
	
	/// <summary>
	/// Marks each formation location available or locked and places the matching warship icon. Any
	/// grid cell not used by the formation is then marked not available.
	/// </summary>
	void RefreshFormation(GameData.FormationData data)
	{
		sg.Player_Short_Info_Res info = GameDataManager.GetServerData<sg.Player_Short_Info_Res>();
		
		List<GameData.FormationData.SingleLocation> showLocas = data.formationLocationList;
		
		Dictionary< int , bool > validLocationID = new Dictionary<int, bool>();
		foreach(GameData.FormationData.SingleLocation loca in showLocas)
		{
			int locaID = loca._formationLocationID;
			int pX = loca._locationX;
			int pY = loca._locationY;
			
			// Grid coordinates map to a row-major index with 3 columns. For example, x = 2 and y =
			// 1 gives index 5.
			int locaCellIdx = pX + pY * 3;
			
			mCellSprite[locaCellIdx].locationID = locaID;
			
			if(loca.canUse)
			{
				mCellSprite[locaCellIdx].SetStatus( GUIFormation.CellSprite.ECellAvailableType.Available );
				//add ship
				foreach(sg.Role_Formation_Location floca in info.roleFormation.formationLocationList)
				{
					if(floca.roleFormationLocationId == locaID)
					{
						if(floca.roleWarShipId != -1)
						{
							foreach(sg.Role_WarShip warship in info.rolewarShips)
							{
								if(warship.roleWarShipId == floca.roleWarShipId )
								{
									WarshipBasicData wb = new WarshipBasicData();
									wb.LogicID = warship.roleWarShipBase.warShipId;
									wb.FillDataFromConfig();
									
									// The warship stored here is what FormationCellClickedEvent
									// reads back when this cell is clicked.
									mCellSprite[locaCellIdx].btn.Data = warship;
									mCellSprite[locaCellIdx].shipSprite.PlayAnim( wb.Icon );
									mCellSprite[locaCellIdx].blood.gameObject.SetActiveRecursively(true);
									mCellSprite[locaCellIdx].blood.Value = 1;
									// Shows two characters of the model name, ending one before
									// the last character. For example, "ABCDE" gives "CD".
									mCellSprite[locaCellIdx].typeFlagText.Text = 
										 wb.GetDisplayColor() + wb.ModelName.Substring( wb.ModelName.Length - 3 , 2);
									break;
								}
							}
						}
						break;
					}
				}
			}
			else
			{
				mCellSprite[locaCellIdx].SetStatus(GUIFormation.CellSprite.ECellAvailableType.Locked);
			}
			
			
			validLocationID[locaCellIdx] = true;
		}
		
		// Scans all 12 cells (3 columns by 4 rows) and disables every cell not recorded in
		// validLocationID above.
		for(int w = 0 ; w < 3; w++)
		{
			for(int h = 0 ; h < 4; h++)
			{
				int idx = w + h * 3 ;
				if(!validLocationID.ContainsKey( idx ))
				{
					mCellSprite[idx].SetStatus(GUIFormation.CellSprite.ECellAvailableType.NotAvailable);
				}
			}
		}
	}
	
	void FormationCellClickedEvent(IUIObject btn)
	{
		sg.Role_WarShip warship = (sg.Role_WarShip)btn.Data;
		RefreshWarshipAttr(warship);
	}
	
	/// <summary>
	/// Null moves the attribute panel far off screen (y = 20000). Otherwise it fills up to 11
	/// attribute icons in a fixed order.
	/// </summary>
	void RefreshWarshipAttr(sg.Role_WarShip warshipAttrs)
	{
		if(warshipAttrs == null)
		{
			ShipAttrParent.localPosition = new Vector3(40, 20000, -2);
		}
		else
		{
			ShipAttrParent.localPosition = new Vector3(40, 0, -2);
			
			int[] attr = new int[11];
			// Attack values are the integer average of min and max. For example, 10 and 15 give
			// 12.
			attr[0] = ( warshipAttrs.roleWarShipProperty.minSeaAttack +  warshipAttrs.roleWarShipProperty.maxSeaAttack ) / 2;
			attr[1] = ( warshipAttrs.roleWarShipProperty.minSubmarineAttack +  warshipAttrs.roleWarShipProperty.maxSubmarineAttack ) / 2;
			attr[2] = ( warshipAttrs.roleWarShipProperty.skillAddition);
			attr[3] = warshipAttrs.roleWarShipProperty.warShipDefense;
			attr[4] = warshipAttrs.roleWarShipProperty.maxLife;
			attr[5] = warshipAttrs.roleWarShipProperty.range;
			attr[6] = warshipAttrs.roleWarShipProperty.fillSpeed;
			attr[7] = warshipAttrs.roleWarShipBase.warShipTon;
			attr[8] = warshipAttrs.roleWarShipProperty.hitRate;
			attr[9] = warshipAttrs.roleWarShipProperty.dodgeRate;
			attr[10] = warshipAttrs.roleWarShipProperty.critRate;
			
			// Fills ShipAttributes entries by index from attr, so the array holds at most 11
			// icons.
			for(int i = 0; i < ShipAttributes.Length; i++)
			{
				ShipAttributes[i].SetAttribute(attr[i]);
			}
			
			
			WarshipBasicData wbd = new WarshipBasicData();
			wbd.LogicID = warshipAttrs.roleWarShipBase.warShipId;
			wbd.FillDataFromConfig();
			ShipName.Text = wbd.GetDisplayName();
			ShipType.Text = wbd.GetWarshipTypeName();
		}
	}

    private void ButtonDelegate(IUIObject _btn)
    {
        if (_btn == BeerBtn)
        {
            NetSender.Instance.RequestDrinkBeerInitial();
        }
    }

}
