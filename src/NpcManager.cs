/*
 * Tracks the buildings of the current port, creating and releasing them, and turns a player's
 * click on a building into the matching reaction. InteractWith first offers the building to the
 * task manager's talk flow; only when that returns false does it show tips, notify the teaching
 * manager, play the building's sound and then, by building type, send a server request, switch
 * game state or show an info tip. ShowBuildingTips composes the tip text and anchors it on the
 * building's 3D name label found by GetBuildingName.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcManager : MonoBehaviour
{
    private Dictionary<int, Building> _mBuildingList;
    void Awake()
    {
        // Created in Awake, so buildings can only be added once this component has woken.
        _mBuildingList = new Dictionary<int, Building>();
    }

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    public Building CreateBuilding(BuildingData data)
    {
        Building npc = new Building(data);

        npc.Initialize();

        // Keyed by LogicID; Dictionary.Add throws if a building with the same LogicID is already
        // registered, after Initialize has already run.
        _mBuildingList.Add(data.LogicID, npc);

        return npc;
    }

    public void RemoveBuilding(int buildingID)
    {
        Building building = null;
        bool exit = _mBuildingList.TryGetValue(buildingID, out building);
        // An unknown ID is ignored without error.
        if (false == exit) return;

        RemoveBuilding(building);
    }

    public void RemoveBuilding(Building building)
    {
        if (building == null) return;

        // Released before leaving the dictionary; the entry is removed by InstanceID.
        building.Release();
        _mBuildingList.Remove(building.InstanceID);

    }

    public void RemoveAllBuilding()
	{
		foreach (Building building in _mBuildingList.Values) 
		{
			building.Release();
		}

		// Cleared after the loop because changing a dictionary while enumerating it throws.
		_mBuildingList.Clear();
	}

	public bool InteractWith(Building npc)
	{
		// A building without Property is the only case reported as not handled; every other path
		// returns true.
		if (null == npc.Property)
			return false;
        
        // When GoToTalk returns true the talk flow takes over and the rest is skipped; the lambda
        // handed to it sends the teaching click event only for defence facilities and marine
        // boards.
        bool ret = Singleton<Globals>.Instance.MTaskManager.GoToTalk(npc.Property.LogicID, () => 
        {
            if (npc.Property.Type == EBuildingType.DEFENCE_FACILITY ||
                npc.Property.Type == EBuildingType.MARINE_BOARD)
            {
                Singleton<Globals>.Instance.MTeachManager.NewBuildingClickedEvent(npc.U3DGameObject.name);
            }
        });

        if (ret) return true;

        //海兵发布委托牌的提示
        if (EBuildingType.MARINE_BOARD == npc.Property.Type)
        {
            string desc = Singleton<Globals>.Instance.MDataTableManager.GetWordText(11030062);
            ShowBuildingTips(npc, desc);
        }

        Singleton<Globals>.Instance.MTeachManager.NewBuildingClickedEvent(npc.U3DGameObject.name);

        // 交互音效
        SkillEffectConfig.SkillEffectElement skillEffect = null;
        SkillEffectConfig skillEffectConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillEffectConfig>();
        // The sound plays only when the effect config exists, has an entry for this LogicID and
        // that entry carries a sound element.
        if (null != skillEffectConfig && skillEffectConfig.GetSkillEffectElement(npc.Property.LogicID, out skillEffect))
        {
            if (null != skillEffect._skillSoundElement)
            {
                Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect(skillEffect._skillSoundElement._soundAssetName);
            }
        }

        switch (npc.Property.Type)
        {
            case  (EBuildingType.TTRN):
                {
                    NetSender.Instance.RequestPortInvestInfo(Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID);
                }
                break;
            case EBuildingType.DEFENCE_FACILITY:
                break;
            case EBuildingType.MATERIALS_CENTRE:
                {
                    int seaAreaID = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
                    NetSender.Instance.RequestShopInfo(seaAreaID, 0);
                }
                break;
            case EBuildingType.DIRECTORATE:
                {
                    int areaID = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;

                    NetSender.Instance.RequestGeneralGetHarborGeneral(areaID);
                }
                break;
            case EBuildingType.PLAYER_PORT:
                {
                    Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_PLAYER_DOCK);
                }
                break;
            case EBuildingType.MARINE_BOARD:
                break;
            case EBuildingType.SHIPYARD:
                {
					int areaID = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
					NetSender.Instance.RequestShipBlueprintEngineerGetCdTime(areaID);
                }
                break;
            case EBuildingType.TECHNOLOGY:
                {
                    int playerID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                    NetSender.Instance.RequestGetTechnology();
                }
                break;
			case EBuildingType.OIL_REFINERY:
				{
					string desc = Singleton<Globals>.Instance.MDataTableManager.GetWordText(11030059);
                    // The first line formats the contribution value behind a colour code, the
                    // second starts in white and formats the oil output; both format strings come
                    // from the word table.
                    string buyText = string.Format(desc, GUIFontColor.NewColor9H + Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.UserInvestData.Contribution);

					desc = Singleton<Globals>.Instance.MDataTableManager.GetWordText(11030060);
					buyText += "\n";
                    buyText += GUIFontColor.NewColorWhite;
                    buyText += string.Format(desc, Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.UserInvestData.OilOutput);
					ShowBuildingTips(npc, buyText);
				}

                break;
            case EBuildingType.STATUE:
                {
                    BuffConfig buffConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<BuffConfig>();
                    BuffConfig.BuffObject buffObject = buffConfig.GetBuffObject(npc.Property.BuffID);
                    if (null == buffObject)
                    {
                        // With no buff entry the tip is skipped, but the method still returns
                        // true.
                        break;
                    }

                    string desc = Singleton<Globals>.Instance.MDataTableManager.GetWordText(buffObject.DescID);
                    string buyText = string.Format(desc, GUIFontColor.NewColor9H + Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.BasicData.CampName);
                    ShowBuildingTips(npc, buyText);
                }

                break;
                
            default:
                break;
        }

		return true;
	}


	public EZ3DSimipleText GetBuildingName(string name)
	{
		Transform root = Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParent;
		
		// Labels are looked up as children of the 3D item parent named exactly like the building's
		// GameObject.
		Transform tran = root.FindChild(name);
		
		if (null == tran)
		{
			return null;
		}
		
		return tran.GetComponent<EZ3DSimipleText>();
	}

	public void ShowBuildingTips(Building building, string desc)
	{
        string portName = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.BasicData.PortName;
        // The tip title is the building's GameObject name followed by the port name in brackets,
        // as Name(Port).
        string prefabName = building.U3DGameObject.name + "(" + portName + ")";

		string campDesc = Singleton<Globals>.Instance.MDataTableManager.GetWordText(11030058);
		// The body is the coloured camp line, a line break, then desc in white.
		string campText = string.Format(campDesc, GUIFontColor.NewColor9H + Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.BasicData.CampName);
		campText += "\n";
		campText += GUIFontColor.NewColorWhite;
		campText += desc;
                
        EZ3DSimipleText buildingName = GetBuildingName(building.U3DGameObject.name);
        // Without a name label nothing is shown, since the tip is anchored on the label's button
        // text.
        if (null == buildingName) return;

        Singleton<Globals>.Instance.MGUIManager.ShowAttributeTips(
			                      buildingName.BtnText, 
			                      prefabName, 
			                      campText);
	}
}
