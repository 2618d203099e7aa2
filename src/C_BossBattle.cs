/*
 * Builds and animates a boss fight scene. The boss, the local player's ship and a row of other
 * ships are swapped in from prefabs and labeled through the GUIBossBattle window. Awake asks the
 * server for fight data. InitWarShip and UpdateWarShip rebuild the fleet from the game data
 * manager's init and notify lists, and InitBossWarShip builds the boss. Repeating NpcAttack calls
 * and the PlayerAttack coroutine go through Attack, whose tween callbacks show hit effects and
 * damage numbers. myShips, theCannonPos and npcHarms share one set of slot indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using sg;

public class C_BossBattle : MonoBehaviour {
	
	public List<WarshipL> _mWarshipList = new List<WarshipL>() ;
	/// <summary>
	/// Slot layout: the last element is the boss, the one before it is the local player's ship, and
	/// every lower index holds another player or a filler ship. All index math here needs at least
	/// two elements.
	/// </summary>
	public GameObject[] myShips;
	
	//选中框
	public GameObject mySelectFrame;
	
	
	private int _shipSkillLogicId = 1302016000;
	
	//是否显示血条
	public bool isDisplayBloodProgressBar = false;
	/// <summary>
	/// Fraction of boss life left. UpdateBossLife writes it, and Update reads it every frame for
	/// the blood strip.
	/// </summary>
	public float theBossBloodValue = 0;
	
	//炮口
	private Vector3[] theCannonPos;
	
	//技能config
	private SkillConfig skillConfig ;
	/// <summary>
	/// Skill table keyed by skill id. Its keys are copied into effectIndexes so Attack can draw one
	/// at random.
	/// </summary>
	private Dictionary<int ,SkillConfig.SkillObject> skillObjectDict;
	
	//初始化信息集合
	private List<GS2C_BossBattle_Get_Fighting_Res.PlayerInfo> initPlayerInfo;
	//更新信息集合
	private List<GS2C_BossBattle_Notify_Fighting_Res.PlayerInfo> updatePlayerInfo;
	/// <summary>
	/// Attack passes positions in this array to the hit callbacks, not skill ids, and the callbacks
	/// map them back through it.
	/// </summary>
	private int[] effectIndexes;
	/// <summary>
	/// Damage for each other-player slot, filled when a slot gets a real player and shown when that
	/// slot fires.
	/// </summary>
	private int[] npcHarms;
	
	/// <summary>
	/// InitHarmFont reads this when it runs, so it shows the value written most recently.
	/// </summary>
	private int theNpcHarm = 0;
	private void Awake(){
		
		// myShips must be assigned before Awake, since the ships are hidden here and the arrays
		// below are sized from its length.
		foreach(GameObject i in myShips){
			i.SetActiveRecursively(false);
		}
		theCannonPos = new Vector3[myShips.Length];
		// Sized to leave out the boss slot and the own-ship slot.
		npcHarms = new int[myShips.Length-2];
		
		NetSender.Instance.RequestBossBattleGetFighting();
		skillConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillConfig>();
		skillObjectDict = skillConfig.GetSkillObjectDict();
		// The key order here sets what each index in effectIndexes means for the life of this
		// object.
		effectIndexes = new int[skillObjectDict.Keys.Count];
		skillObjectDict.Keys.CopyTo(effectIndexes,0);
		
	}
	
	//初始化船队
	public void InitWarShip(){
		
		// The entry whose roleId matches the local player fills the own-ship slot and moves the
		// selection frame onto it. All other entries keep their order and fill slots 0 upward
		// through the private overload.
		initPlayerInfo = Singleton<Globals>.Instance.MGameDataManager.GetBossBattleInitPlayerInfo();
		
		int myShipIndex = -1;
		List<GS2C_BossBattle_Get_Fighting_Res.PlayerInfo> thePlayerInfo = new List<GS2C_BossBattle_Get_Fighting_Res.PlayerInfo>();
		for(int i = 0;i<initPlayerInfo.Count;i++){
			if(initPlayerInfo[i].roleId == Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID){
				
				//自己服务器下发的船
				string warshipPrefab = Singleton<Globals>.Instance.MDataTableManager.GetConfig<WarshipConfig>().GetWarshipObjectByID(initPlayerInfo[i].warshipModelId).WarshipIntactModel;
				// The new model is instantiated at the old slot's pose. The old object is
				// destroyed only once a replacement exists, so a failed load leaves the previous
				// model in place.
				GameObject theObject = ReplaceModel(warshipPrefab,myShips[myShips.Length-2]);
				if(theObject != null){
					ShipButton shipButton = new ShipButton();
					shipButton.SetData(initPlayerInfo[i].roleId,initPlayerInfo[i].roleName,initPlayerInfo[i].roleDegree,initPlayerInfo[i].roleImage,initPlayerInfo[i].totalHarm,initPlayerInfo[i].harmNO,myShips.Length-2);
				
					Destroy(myShips[myShips.Length-2]);
					myShips[myShips.Length-2] = theObject;
				
					//炮口
					theCannonPos[myShips.Length-2] = myShips[myShips.Length-2].transform.FindChild("Point/FirePoint").position;	
					SetDisPlayShipButton(initPlayerInfo[i].warshipModelId,myShips.Length-2,shipButton);
					
					SetDisPlayShipName(initPlayerInfo[i].warshipModelId,myShips.Length-2,shipButton.GetRoleName(),new Vector3(0,30,220));
					GUIBossBattle bossBattleGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
					if (bossBattleGui != null)
					{
						//  开始游戏，默认的显示我方军队
						bossBattleGui.UpdateRightInfo(shipButton);
					}
				 
				 	// Later refreshes compare against this position to decide whose info panel to
				 	// update.
				 	mySelectFrame.transform.position = myShips[myShips.Length-2].transform.position;
					mySelectFrame.transform.rotation = myShips[myShips.Length-2].transform.rotation;
				}
				myShipIndex = i;
			}
			else
			{
				thePlayerInfo.Add(initPlayerInfo[i]);
			}
		}
		// Example: with seven ships and three other players, slots 0 to 2 get those players and
		// slots 3 to 4 get the filler model.
		for(int i = 0;i<myShips.Length-2;i++){
			InitWarShip(i,thePlayerInfo);
		}
		
		// The first volley comes one second in, then one every six seconds.
		InvokeRepeating("NpcAttack",1.0f,6.0f);
	}
	
	//初始化船队
	private void InitWarShip(int i,List<GS2C_BossBattle_Get_Fighting_Res.PlayerInfo> _PlayerInfo){
		// Slot i takes the i-th non-local entry. If the list is null or shorter, the slot gets a
		// filler ship with no ShipButton, and its npcHarms entry keeps its old value.
		if(_PlayerInfo != null && _PlayerInfo.Count > i)
		{
			ShipButton shipButton = new ShipButton();
			shipButton.SetData(_PlayerInfo[i].roleId,_PlayerInfo[i].roleName,_PlayerInfo[i].roleDegree,_PlayerInfo[i].roleImage,_PlayerInfo[i].totalHarm,_PlayerInfo[i].harmNO,i);
			npcHarms[i] = _PlayerInfo[i].harm;
			InitNpcWarShip(i,_PlayerInfo[i].warshipModelId,true,shipButton);
		}
		else
		{
			InitNpcWarShip(i,1212002001,false,null);
		}
	}
	
	
	//更新船队
	public void UpdateWarShip(){
		
		// Rebuilds from the notify data. The selection frame is not moved, so the panel keeps
		// following whichever ship the frame sits on.
		updatePlayerInfo = Singleton<Globals>.Instance.MGameDataManager.GetBossBattleUpdatePlayerInfo();
		
		int myShipIndex = -1;
		List<GS2C_BossBattle_Notify_Fighting_Res.PlayerInfo> thePlayerInfo = new List<GS2C_BossBattle_Notify_Fighting_Res.PlayerInfo>();
		
		// The old buttons and name labels are removed first, because each rebuilt ship creates new
		// ones.
		DestroyShipUI();
		
		for(int i = 0;i<updatePlayerInfo.Count;i++){
			
			if(updatePlayerInfo[i].roleId == Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID){
				
				string warshipPrefab = Singleton<Globals>.Instance.MDataTableManager.GetConfig<WarshipConfig>().GetWarshipObjectByID(updatePlayerInfo[i].warshipModelId).WarshipIntactModel;
				GameObject theObject = ReplaceModel(warshipPrefab,myShips[myShips.Length-2]);
				if(theObject != null){
					ShipButton shipButton = new ShipButton();
					shipButton.SetData(updatePlayerInfo[i].roleId,updatePlayerInfo[i].roleName,updatePlayerInfo[i].roleDegree,updatePlayerInfo[i].roleImage,updatePlayerInfo[i].totalHarm,updatePlayerInfo[i].harmNO,myShips.Length-2);
				
					Destroy(myShips[myShips.Length-2]);
					myShips[myShips.Length-2] = theObject;
					theCannonPos[myShips.Length-2] = myShips[myShips.Length-2].transform.FindChild("Point/FirePoint").position;	
				
					SetDisPlayShipButton(updatePlayerInfo[i].warshipModelId,myShips.Length-2,shipButton);
					
					SetDisPlayShipName(updatePlayerInfo[i].warshipModelId,myShips.Length-2,shipButton.GetRoleName(),new Vector3(0,30,220));
					
				
					GUIBossBattle bossBattleGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
					if (bossBattleGui != null && mySelectFrame.transform.position == myShips[myShips.Length-2].transform.position)
					{
						bossBattleGui.UpdateRightInfo(shipButton);
					}
				
				}
				
				
				//自己服务器下发的船
				myShipIndex = i;
			}
			else
			{
				thePlayerInfo.Add(updatePlayerInfo[i]);
			}
		}
		for(int i = 0;i<myShips.Length-2;i++){
			UpdateWarShip(i,thePlayerInfo);
		}
		// Cancelling first stops the repeating calls from stacking. After an update the volley
		// period drops to four seconds.
		CancelInvoke("NpcAttack");
		InvokeRepeating("NpcAttack",1.0f,4.0f);
	}
	
	//更新船队
	private void UpdateWarShip(int i,List<GS2C_BossBattle_Notify_Fighting_Res.PlayerInfo> _PlayerInfo){
		// Mirrors the init overload, using notify entries.
		if(_PlayerInfo != null && _PlayerInfo.Count > i)
		{
			ShipButton shipButton = new ShipButton();
			shipButton.SetData(_PlayerInfo[i].roleId,_PlayerInfo[i].roleName,_PlayerInfo[i].roleDegree,_PlayerInfo[i].roleImage,_PlayerInfo[i].totalHarm,_PlayerInfo[i].harmNO,i);
			npcHarms[i] = _PlayerInfo[i].harm;
			InitNpcWarShip(i,_PlayerInfo[i].warshipModelId,true,shipButton);
		}
		else
		{
			InitNpcWarShip(i,1212002001,false,null);
		}
	}
	
	//更新和初始化
	private void InitNpcWarShip(int i, int _shipLogicId,bool isTrueShip,ShipButton shipButton){
		
		// Shared by init and update. It swaps the model in slot i. A real player also gets a
		// button and a name, and the panel if selected. A filler gets only the name from word text
		// 24700035.
		string warshipPrefab = Singleton<Globals>.Instance.MDataTableManager.GetConfig<WarshipConfig>().GetWarshipObjectByID(_shipLogicId).WarshipIntactModel;
		GameObject theObject = ReplaceModel(warshipPrefab,myShips[i]);
		if(theObject != null){
			Destroy(myShips[i]);
			myShips[i] = theObject;
			theCannonPos[i] = myShips[i].transform.FindChild("Point/FirePoint").position;	
			
			if(isTrueShip){
				SetDisPlayShipButton(_shipLogicId,i,shipButton);
				
				SetDisPlayShipName(_shipLogicId,i,shipButton.GetRoleName(),new Vector3(0,30,220));
				
				
				GUIBossBattle bossBattleGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
				// A ship counts as selected only if the frame's position matches its position
				// exactly.
				if (bossBattleGui != null && mySelectFrame.transform.position == myShips[i].transform.position)
				{
					bossBattleGui.UpdateRightInfo(shipButton);
				}
					
			}
			else
			{
				SetDisPlayShipName(_shipLogicId,i,Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700035),new Vector3(0,30,220));
			}
		}
	}
	
	//清空所有线下的战舰
	public void DestroyShipUI(){
		// Destroys every button and label in the scene whose name contains these fragments,
		// whichever ship created it.
		UIButton[] uiButtons = (UIButton[])GameObject.FindObjectsOfType(typeof(UIButton));
		SpriteText[] spriteTexts = (SpriteText[])GameObject.FindObjectsOfType(typeof(SpriteText));
		
		foreach(UIButton i in uiButtons)
		{
			if(i.name.Contains("ButtonInvisible"))
			{
				GameObject.Destroy(i.gameObject);
			}
		}
		foreach(SpriteText k in spriteTexts)
		{
			if(k.name.Contains("TheShipName"))
			{
				GameObject.Destroy(k.gameObject);
			}
		}
	}
	
	
	
	//更新boss血量
	public void UpdateBossLife(){
		// Both values are cast to float, so 750 of 1000 gives 0.75, and a zero total gives
		// Infinity or NaN instead of an exception.
		theBossBloodValue = (float)Singleton<Globals>.Instance.MGameDataManager.GetBossCurrentLife() / (float)Singleton<Globals>.Instance.MGameDataManager.GetBossTotalLife();
	}
	
	//创建boss
	public void InitBossWarShip(){
		
		NPCWarshipConfig warhipConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<NPCWarshipConfig>();
		string warshipPrefab = string.Empty;
		int theNameIndex = -1;
		
		
		if(warhipConfig != null){
			
			NPCWarshipConfig.NPCWarshipObject item= null;
			// If the config or the entry is missing, the prefab name stays empty and the name word
			// index stays -1.
			if(warhipConfig.GetWarshipElement(Singleton<Globals>.Instance.MGameDataManager.GetBossNpcId(),out item))
			{
				warshipPrefab = item.NPCWarshipIntactModel;
				theNameIndex = item.NPCWarshipName;
			}
		}
		
		GameObject theObject = ReplaceModel(warshipPrefab,myShips[myShips.Length-1]);
		if(theObject != null){
			Destroy(myShips[myShips.Length-1]);
			myShips[myShips.Length-1] = theObject;
			
			// From here on, Update draws the boss blood strip every frame.
			SetDisPlayBlood(true);
			
			//炮口
			theCannonPos[myShips.Length-1] = myShips[myShips.Length-1].transform.FindChild("Point/FirePoint").position;	
			
			SetDisPlayShipName(Singleton<Globals>.Instance.MGameDataManager.GetBossNpcId(),myShips.Length-1,Singleton<Globals>.Instance.MDataTableManager.GetWordText(theNameIndex),new Vector3(-30,80,220));
			
			Singleton<Globals>.Instance.MGameDataManager.SetBossName(Singleton<Globals>.Instance.MDataTableManager.GetWordText(theNameIndex));
				
			GUIBossBattle bossBattleGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();	
			string show = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700011);
			// Word text 24700011 is a format string that takes the boss name.
			string speek =  string.Format(show,Singleton<Globals>.Instance.MGameDataManager.GetBossName());
			bossBattleGui.labelBossName.Text = speek;
		}
	}
	
	//设置boss攻击玩家
	void  BossAttack(){
		SkillConfig.SkillObject element  = null;
		// The boss fires from its slot at the own-ship slot, and the impact goes to
		// InitHitPlayerEffect.
		Attack(false,element,myShips.Length-1,myShips.Length-2);

	}
	//设置我方军队攻击boss
	void NpcAttack()
	{
		SkillConfig.SkillObject element  = null;
		
		// element is only a placeholder, because Attack picks its own skill.
		StartCoroutine(TopFiveAttack(element));
	}
	
	/// <summary>
	/// Each lower slot, fillers included, fires at the boss half a second apart. With seven ships,
	/// slots 0 to 4 fire at 0, 0.5, 1.0, 1.5 and 2.0 seconds.
	/// </summary>
	IEnumerator TopFiveAttack(SkillConfig.SkillObject element)
	{
		for(int i = 0; i < myShips.Length-2; i++)
		{
			Attack(true,element,i,myShips.Length-1);
			yield return new WaitForSeconds(0.5f);	
		}
	}
	/// <summary>
	/// While this is true and contend data exists, Attack skips per-slot damage. InitHitBossEffect
	/// shows the server damage once and then clears the flag.
	/// </summary>
	[HideInInspector]
	public bool isPlayerAttack = false;
	/// <summary>
	/// The own ship fires three shots at the boss, half a second apart.
	/// </summary>
	public IEnumerator PlayerAttack( )
	{
		SkillConfig.SkillObject element  = null;
		for(int j = 0;j<3;j++)
		{
			Attack(true,element,myShips.Length-2,myShips.Length-1);
			yield return new WaitForSeconds(0.5f);	
		}
	}
	
	private void Attack(bool isHitBoss, SkillConfig.SkillObject element, int  canonIndex,int  hitIndex )
	{
		
		
		// Draws random skills until one has SkillType 1, so the table needs at least one such
		// skill or this loop never ends.
		int theEffectIndex = Random.Range(0,effectIndexes.Length);
		while(skillObjectDict[effectIndexes[theEffectIndex]].SkillType != 1)
		{
			theEffectIndex = Random.Range(0,effectIndexes.Length);
		}
		
		
		if(skillConfig != null && skillConfig.GetSkillObject(effectIndexes[theEffectIndex], out element))
		{
			
			SkillEffectConfig.SkillEffectElement skillObject = null;
			SkillEffectConfig effectConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillEffectConfig>();
			if(effectConfig != null && effectConfig.GetSkillEffectElement(element.SkillFlyEffectID,out skillObject))
			{
				GameObject launchEffect = ReplaceModel(skillObject._skillParticleElement._particleAssetName,myShips[canonIndex]);
				launchEffect.transform.position = theCannonPos[canonIndex];
				string methodName = string.Empty;
				if(isHitBoss)
				{
					methodName = "InitHitBossEffect";
				}
				else
				{
					methodName = "InitHitPlayerEffect";
				}
				// The tween lasts 0.5 seconds. When it completes, iTween calls the chosen hit
				// method on this object and passes the effectIndexes position.
				iTween.MoveTo(launchEffect,iTween.Hash("position",myShips[hitIndex].transform.position,"time",0.5f,"easetype",iTween.EaseType.easeInCirc,"oncomplete",methodName,"oncompletetarget",this.gameObject,"oncompleteparams",theEffectIndex));
				{
					if(!isPlayerAttack||Singleton<Globals>.Instance.MGameDataManager.GetBossBattleContend()==null)
					{
						// initPlayerInfo includes the local player, so Count-1 is the number of
						// other players. The 0.5 second delay matches the tween, so the number
						// appears on impact.
						if(initPlayerInfo!=null&&initPlayerInfo.Count-1>canonIndex)
						{					
							theNpcHarm = npcHarms[canonIndex];
							Invoke("InitHarmFont",0.5f);
						}
						if(updatePlayerInfo!=null&&updatePlayerInfo.Count-1>canonIndex)
						{
							theNpcHarm = npcHarms[canonIndex];
							Invoke("InitHarmFont",0.5f);
						}
					}
				}
				
				Vector3 thePosition1 = launchEffect.transform.position;
				if(skillObject._skillSoundElement != null)
				{
					Singleton<Globals>.Instance.MSoundManager.Play3DMusic(skillObject._skillSoundElement._soundAssetName,ref thePosition1);
				}
			
				// The launch effect lasts one second longer than its particle time.
				Destroy(launchEffect,skillObject._skillParticleElement._particleDurationTime + 1.0f);
				
			}	
		}
	}
	
	private void InitHarmFont()
	{
		// Damage numbers from the other slots always appear over the boss.
		EmitEffectFontInvoke(myShips[myShips.Length-1],theNpcHarm);
	}
	
	private void InitHitPlayerEffect(int effectIndex)
	{	
		// Plays the hit effect and sound at the own ship and shows a random number from 2000000 to
		// 2999999 there, since the int Random.Range excludes its upper bound. Unless the dialog is
		// already in one of the three end states, the hit dialog follows one second later.
		SkillConfig.SkillObject element = null;
		
		if(Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillConfig>().GetSkillObject(effectIndexes[effectIndex], out element))
		{
			SkillEffectConfig.SkillEffectElement skillObject = null;
			SkillEffectConfig effectConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillEffectConfig>();
			if(effectConfig != null && effectConfig.GetSkillEffectElement(element.SkillHitEffectID,out skillObject))
			{
				GameObject hitEffect =  ReplaceModel(skillObject._skillParticleElement._particleAssetName,myShips[myShips.Length-2]);
				Destroy(hitEffect,skillObject._skillParticleElement._particleDurationTime + 2.0f);
				
				Vector3 thePosition = hitEffect.transform.position;
				
				
				if(skillObject._skillSoundElement != null && skillObject._skillSoundElement._soundAssetName != null)
				{
					Singleton<Globals>.Instance.MSoundManager.Play3DMusic(skillObject._skillSoundElement._soundAssetName,ref thePosition);
				}
				
				EmitEffectFontInvoke(myShips[myShips.Length-2],Random.Range(2000000,3000000));	
				
				GUIBossBattle bossBattleGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
				if (bossBattleGui != null && bossBattleGui.theDialogType != EBossBattleDialogType.BOSS_BATTLE_NORMAL_END 
					&& bossBattleGui.theDialogType != EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END 
					&& bossBattleGui.theDialogType != EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END)
				{
					Invoke("InitAttackOverDialog",1.0f);
				}
			}
		}
	}
	
	private void InitAttackOverDialog() 
	{
		GUIBossBattle bossBattleGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
		if (bossBattleGui != null)
		{
			// The type is stored on the window before the dialog opens.
			bossBattleGui.theDialogType = EBossBattleDialogType.BOSS_BATTLE_HIT_BOSS ;
			bossBattleGui.ShowDialog(EBossBattleDialogType.BOSS_BATTLE_HIT_BOSS);
		}
	}
	
	private void InitHitBossEffect(int effectIndex)
	{
		// The hit effect lasts two seconds longer than its particle time. The server damage shows
		// only on the first impact after the flag is set, because it is cleared here.
		SkillConfig.SkillObject element = null;
		if(Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillConfig>().GetSkillObject(effectIndexes[effectIndex], out element))
		{
			SkillEffectConfig.SkillEffectElement skillObject = null;
			SkillEffectConfig effectConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillEffectConfig>();
			if(effectConfig != null && effectConfig.GetSkillEffectElement(element.SkillHitEffectID,out skillObject))
			{
				GameObject hitEffect =  ReplaceModel(skillObject._skillParticleElement._particleAssetName ,myShips[myShips.Length-1]);
				Destroy(hitEffect,skillObject._skillParticleElement._particleDurationTime + 2.0f);
				
				Vector3 thePosition = hitEffect.transform.position;
			
				if(skillObject._skillSoundElement != null && skillObject._skillSoundElement._soundAssetName != null)
				{
					Singleton<Globals>.Instance.MSoundManager.Play3DMusic(skillObject._skillSoundElement._soundAssetName,ref thePosition);
				}
				//伤害来自服务器
				if(isPlayerAttack && Singleton<Globals>.Instance.MGameDataManager.GetBossBattleContend() != null)
				{
					EmitEffectFontInvoke(myShips[myShips.Length-1],Singleton<Globals>.Instance.MGameDataManager.GetBossBattleContend().harm);
					isPlayerAttack = false;
				}
				
			}
		}
	}
	
	
	private void EmitEffectFontInvoke(GameObject go,int damage)
	{
		// Every floating number goes through the boss window's blood control. If that control is
		// missing, the call logs and skips.
		BattleBloodControl bloodControl = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>()._bloodControl;
		if(bloodControl == null){Debug.Log("bloodControl is null");return;}
		bloodControl.EmitEffectFont(go.transform,go.transform.position,new Vector3(0,20,220),BattleEffectFont.EffectType.NUMBER_GRAY,damage,string.Empty);
	}
	
	
	//替换模型
	private GameObject ReplaceModel(string _prefabName,GameObject _originalModel, ResourceMgr.ResourceDelegate dele = null)
	{
		// Returns null without loading when no resource manager exists.
		if (Singleton<Globals>.Instance.MResourceManager == null) 
		{
			return null;
		}
				
		GameObject t_warship = null;
		// The result is whatever the callback has assigned by the time Load returns. If the
		// callback has not run or got no object, callers see null and keep the old model.
		Singleton<Globals>.Instance.MResourceManager.Load( 
			_prefabName, 
			delegate( UnityEngine.Object obj, string error ) 
			{
				if ( obj == null )
				{
					Debug.LogError("obj == null ReplaceModel " + error );
					return;	
				}
				
				t_warship = GameObject.Instantiate(obj, _originalModel.transform.position,_originalModel.transform.rotation) as GameObject;
				// The parent is copied so the replacement sits in the same hierarchy.
				t_warship.transform.parent = _originalModel.transform.parent;
			}
		);
		return t_warship;
	}
	
	//设置BossBattle战舰按钮
	private void SetDisPlayShipButton(int shipId, int index,ShipButton item)
	{
		GUIBossBattle bossBattleGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
		bossBattleGui.DisplayShipButton(shipId,myShips[index].transform.position,new Vector3(0,0,0),item);
	}
	
	//设置战舰名字
	private void SetDisPlayShipName(int shipId, int index,string name,Vector3 pos)
	{
		GUIBossBattle bossBattleGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
		bossBattleGui.DisPlayShipName(shipId,myShips[index].transform.position,pos,name);
	}
	
	//设置显示血条
	private void SetDisPlayBlood(bool isShow)
	{
		isDisplayBloodProgressBar = isShow;
	}
	
	void Update()
	{
		// Draws only after InitBossWarShip sets the flag, and only when both progress bar
		// references exist.
		if(isDisplayBloodProgressBar)
		{ 
			GUIBossBattle bossBattleGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
			if(bossBattleGui != null && bossBattleGui._bloodControl.progressBarBlood != null && bossBattleGui.progressBarBlood != null)
			{
				bossBattleGui._bloodControl.DisplayBloodStrip(Singleton<Globals>.Instance.MGameDataManager.GetBossNpcId()
					,theBossBloodValue,myShips[myShips.Length-1].transform.position
					,new Vector3(-15,60,220));
			}
				
				
		
		}
	}
	
}
