/*
 * A single window that takes a new player through camp choice, role (gender and avatar) choice and
 * name entry, and that also serves as a fleet-rename dialog when _uiType is UIFleetName.
 * GoToLoginType shows one of three panels and rewires the shared name-entry OK button. Every
 * button click lands in ButtonUpDelegate, which reads the ButtonType stored in the button's Data
 * and either moves to another step or sends a create-player or fleet-rename request. Random names
 * come from six config text assets loaded on first use; in login mode each candidate is sent for a
 * server repeat check, and RequestRandomResult accepts it or tries another. Typed names are
 * measured in weighted units and accepted only when the total is between 1 and 16.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

public class GUILogin : GUIWindowForm
{
	/*阵营选择按钮显示的各文件*/
	public GameObject		CampSelect = null;
	public GameObject		RoleSelect = null;
	public GameObject		TextInput  = null;

	public SpriteText		CampTextTitle = null;		//阵营选择标题
 	public SpriteText		CampTextTop = null;			//阵营选择文字上部分
	public SpriteText		CampTextBottom = null;		//阵营选择文字下部分
	public SpriteText		TextAlliance = null;		//同盟国阵营
	public SpriteText		TextAllianceTitle = null;	//同盟国字体
	public SpriteText		TextAxis = null;			//轴心国阵营
	public SpriteText		TextAxisTitle = null;		//轴心国字体
	public UIRadioBtn		RadioAlliance = null;		//阵营单选框
	public UIRadioBtn		RadioAxis = null;			//阵营单选框

	public UIButton			campButtonOK =null;			//阵营选择界面OK按钮
	public UIButton			campBtnRandom =null;		//阵营准备设置随机阵营


	public SpriteText		TextTopTitle = null;		//角色姓名字段顶部的标题文字
	public SpriteText		TextPrompt = null;			//角色姓名字段提示文字
	public SpriteText		TextStayInfo = null;		//角色姓名字段下部的提示文字
	public UIButton			RandomNameBtn = null;		//随机姓名按钮

	public UIButton			InputButtonOK = null;		//角色姓名OK按钮
	public UIButton			InputButtonReturn = null;	//角色姓名返回

	public UITextField 		TextField = null;			//角色姓名输入字段
	public SpriteText		RoleTextTitle = null;		//角色选择界面title

	public UIButton 		RoleSelectButtonOk = null;	//角色选择界面ok按钮
	public UIButton 		RoleSelectButtonReturn = null;	//角色选择界面取消按钮

	public UIRadioBtn		RadioMan = null;			//性别选择radio
	public UIRadioBtn		RadioWoman = null;			//性别选择radio

	public Transform		RoleSelectObj = null;			//角色图片显示

	public PackedSprite		avatarSprite = null;			//图片演示动画对象
	public PackedSprite		avatarBG = null;				//图片演示动画背景

	/// <summary>
	/// Set by the camp radios or the random-camp button, then mapped to a faction id when the
	/// create request is sent; the default CAMP_ONE matches none of the mapped cases there.
	/// </summary>
	private CampType		prSelectCampID = CampType.CAMP_ONE;	//所选择的阵营编号

	private Transform		_mLoginUI = null;

	private ISubscriber		_mInfoUpdate;
	
	/// <summary>
	/// Built in Awake from RoleSelectObj and the two avatar sprites; GUIClose closes it and sets it
	/// to null, so nothing may use it after that.
	/// </summary>
	public RoleScrollStruct	roleScroll;

	/// <summary>
	/// Fleet name for the rename request, filled by the default/random generator or by a valid
	/// committed entry, and read through FleetName.
	/// </summary>
	private string			_fleetName;

	/// <summary>
	/// Indices 0 to 3 match the LoginType values; a flag is set on the first visit to that step, so
	/// its analytics event and one-time setup run once per window instance.
	/// </summary>
	private bool[] StatisticsType = new bool[10];

	public enum LoginType
	{
		CampSelect = 0,		//阵营选择类型
		RoleNameInput,		//角色姓名输入类型
		RoleSelect,			//角色选择
		FleetNameInput,		//舰队名重命名
	}

	/// <summary>
	/// Each value is stored in a button's Data and decoded by ButtonUpDelegate through an int cast;
	/// InputButtonOK's Data is switched between InputButtonOK and FleetInputOK depending on which
	/// step set it up.
	/// </summary>
	public enum ButtonType
	{		
		CampSelectButtonOk = 0,	//点击了OK按钮
		CampSelectBtnRandom,	//随机阵营按钮
		InputButtonOK,			//姓名输入OK按钮
		FleetInputOK,			//点击了OK按钮
		InputButtonReturn,		//姓名输入返回按钮
		RoleSelectButtonOk,		//角色选择界面ok按钮
		RoleSelectButtonReturn,	//角色选择界面取消按钮
	}

	
	/// <summary>
	/// Name pools, null until RandomNameBtnEvent's loads fill them. The Chinese given names stay
	/// one string from which GenerateName picks single characters, while the family names and
	/// English given names are comma-split arrays.
	/// </summary>
	string[] ChnFamilyNameList;
	string ChnGivenNameBoy;
	string ChnGivenNameGirl;
	string[] EngFamilyNameList;
	string[] EngGivenNameBoy;
	string[] EngGivenNameGirl;

	/// <summary>
	/// Picks between character creation and fleet renaming in RandomNameBtnEvent and
	/// InputCommitDelegate.
	/// </summary>
	public enum EUIType
	{
		UILogin = 0,
		UIFleetName,
	}

	[HideInInspector]
	public	EUIType			_uiType = EUIType.UILogin;     //舰队名称输入改变GUI

	/// <summary>
	/// Outside play mode only the base setup runs. In play mode all panels start hidden, delegates
	/// are wired and static texts are filled, so nothing shows until GoToLoginType is called.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		if (!Application.isPlaying)
		{
			return;
		}
		// Every GoToLoginType branch hides the close button again as well.
		_mCloseBtn.gameObject.active = false;

		// Turns IME composition on so composed input such as Chinese can be typed into the name
		// field.
		Input.imeCompositionMode = IMECompositionMode.On;
		roleScroll = new RoleScrollStruct(RoleSelectObj.transform,avatarSprite,avatarBG,3);

		//init curtain
		TextInput.SetActiveRecursively(false) ;
		RoleSelect.SetActiveRecursively(false) ;
		CampSelect.SetActiveRecursively(false) ;

		//init camp select
		RadioAlliance.Data = CampType.ALLIED_POWERS;
		RadioAlliance.SetValueChangedDelegate(RadioCampSelectDelegate);

		RadioAxis.Data = CampType.AXIS_POWSERS;
		RadioAxis.SetValueChangedDelegate(RadioCampSelectDelegate);

		campButtonOK.Data = ButtonType.CampSelectButtonOk;
		campButtonOK.SetValueChangedDelegate(ButtonUpDelegate);
		campBtnRandom.Data = ButtonType.CampSelectBtnRandom;
		campBtnRandom.SetValueChangedDelegate(ButtonUpDelegate);
		
		// Names are checked and stored when the field commits, in InputCommitDelegate.
		TextField.SetCommitDelegate(InputCommitDelegate);

		//init role select
		RoleSelectButtonOk.Data = ButtonType.RoleSelectButtonOk;
		RoleSelectButtonOk.SetValueChangedDelegate(ButtonUpDelegate);
		
		RoleSelectButtonReturn.Data = ButtonType.RoleSelectButtonReturn;
		RoleSelectButtonReturn.SetValueChangedDelegate(ButtonUpDelegate);
		
		RadioMan.SetValueChangedDelegate(RadioRoleSelectDelegate);
		RadioWoman.SetValueChangedDelegate(RadioRoleSelectDelegate);
		
		TextField.spriteText.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor6H));

		
		// Each label is a GUIFontColor color prefix followed by a word-table text looked up by id.
		CampTextTitle.Text = GUIFontColor.NewColorWhite + Globals.Instance.MDataTableManager.GetWordText(22600009);
		CampTextTop.Text = GUIFontColor.NewColor11H + Globals.Instance.MDataTableManager.GetWordText(20200001);
		CampTextBottom.Text = GUIFontColor.NewColor10H + Globals.Instance.MDataTableManager.GetWordText(20200005);
		TextAlliance.maxWidth = 220;
		TextAlliance.Text = GUIFontColor.NewColor11H + Globals.Instance.MDataTableManager.GetWordText(20200002);
		TextAllianceTitle.Text = GUIFontColor.NewColor3H + Globals.Instance.MDataTableManager.GetWordText(20200011);
		TextAxis.maxWidth = 220;
		TextAxis.Text = GUIFontColor.NewColor11H + Globals.Instance.MDataTableManager.GetWordText(20200003);
		TextAxisTitle.Text = GUIFontColor.NewColor8H + Globals.Instance.MDataTableManager.GetWordText(20200012);
		RoleTextTitle.Text = GUIFontColor.NewColor11H + Globals.Instance.MDataTableManager.GetWordText(20200007);

		campButtonOK.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(20000001);
		
		InputButtonOK.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(20000001);
		InputButtonReturn.Text= GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(20000002);
		
		RoleSelectButtonOk.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(20000001);
		RoleSelectButtonReturn.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(20000002);
		TextStayInfo.Text = GUIFontColor.NewColor10H + Globals.Instance.MDataTableManager.GetWordText(20200010);

		RandomNameBtn.SetValueChangedDelegate(RandomNameBtnEvent);

		Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.NewbieLogin,
				"Step", "Create");
	}

	/// <summary>
	/// The _mIsLoaded guard makes repeated calls no-ops; the first call parents the window to the
	/// GUI camera at its origin and sets its GUI level.
	/// </summary>
	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		_mLoginUI = gameObject.transform;
		_mLoginUI.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
		_mLoginUI.localPosition = Vector3.zero;
		GUILevel = 19;
	}

	//切换阵营，角色姓名输入，角色选择等
	public void GoToLoginType(LoginType type)
	{
		// Each case hides the other panels and the close button, then prepares its own controls.
		switch (type) 
		{
			case LoginType.CampSelect:
				TextInput.SetActiveRecursively(false) ;
				RoleSelect.SetActiveRecursively(false) ;
				CampSelect.SetActiveRecursively(true) ;
				_mCloseBtn.gameObject.active = false;				
				// OK starts disabled and is enabled by RadioCampSelectDelegate. Both radios are
				// cleared, then one is set: Range(0, 100) yields 0–99, so values 0–49 choose the
				// alliance, giving each camp half the chance.
				campButtonOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				
				RadioAlliance.Value = false;
				RadioAxis.Value = false;

				int radnum = UnityEngine.Random.Range(0, 100);
				if (radnum < 50)
				{
					RadioAlliance.Value = true;
				}
				else
				{
					RadioAxis.Value = true;
				}
			
				if(StatisticsType[0] == false)
				{
					StatisticsType[0] = true;
					Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.NewbieLogin,
						"Step", GUILogin.LoginType.CampSelect.ToString());
				}
			
				break;
			case LoginType.RoleNameInput:
				{
					// On the first visit the field is cleared and a random name is requested with
					// the button as sender, which resets the server-check retry count; later
					// visits keep the existing text.
					TextTopTitle.Text = GUIFontColor.NewColor11H + Globals.Instance.MDataTableManager.GetWordText(20200006);
					TextInput.SetActiveRecursively(true) ;
					RoleSelect.SetActiveRecursively(false) ;
					CampSelect.SetActiveRecursively(false) ;
					_mCloseBtn.gameObject.active = false;				
					TextPrompt.Text = string.Empty;
				
					//默认OK按钮是eButtonWhite_Disable样式
					InputButtonOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
					InputButtonOK.Data = ButtonType.InputButtonOK;
					InputButtonOK.SetValueChangedDelegate(ButtonUpDelegate);
				
					InputButtonReturn.Data = ButtonType.InputButtonReturn;
					InputButtonReturn.SetValueChangedDelegate(ButtonUpDelegate);
				
					if(StatisticsType[1] == false)
					{
						StatisticsType[1] = true;
						InputButtonOK.Enabled = true;
						TextField.Text = string.Empty;
						Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.NewbieLogin,
							"Step", GUILogin.LoginType.RoleNameInput.ToString());
					
						RandomNameBtnEvent(RandomNameBtn);
					}
					else if(TextField.Text.Length > 0)
					{
						// When coming back to this step with a name already in the field, the OK
						// button is made usable again.
						InputButtonOK.Enabled = true;
					}
				}
				break;
			case LoginType.RoleSelect:
				TextInput.SetActiveRecursively(false) ;
				RoleSelect.SetActiveRecursively(true) ;
				CampSelect.SetActiveRecursively(false) ;
				_mCloseBtn.gameObject.active = false;
				RadioMan.Value = true;
			
				if(StatisticsType[2] == false)
				{
					StatisticsType[2] = true;
					Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.NewbieLogin,
						"Step", GUILogin.LoginType.RoleSelect.ToString());
				}
			
				break;
			// Rename mode reuses the name panel: the return button is hidden, OK is moved to a
			// fixed spot and its Data becomes FleetInputOK. The first visit fills a default name
			// through RandomNameBtnEvent(null).
			case LoginType.FleetNameInput:
				TextInput.SetActiveRecursively(true) ;
				InputButtonReturn.gameObject.SetActiveRecursively(false);
				RoleSelect.SetActiveRecursively(false) ;
				CampSelect.SetActiveRecursively(false) ;
				_mCloseBtn.gameObject.active = false;				
				TextTopTitle.Text = GUIFontColor.NewColor11H + Globals.Instance.MDataTableManager.GetWordText(23000001);
				TextPrompt.Text = string.Empty;
				InputButtonOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				TextField.Text = string.Empty;
				InputButtonOK.transform.localPosition = new Vector3(0,-67.13f,-0.02f);
				InputButtonOK.Data = ButtonType.FleetInputOK;
				InputButtonOK.SetValueChangedDelegate(ButtonUpDelegate);
				
				if(StatisticsType[3] == false)
				{
					StatisticsType[3] = true;
					Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.ChangeFleetName);
					RandomNameBtnEvent(null);
				}
				
				break;
		}
	}

	/// <summary>
	/// Radio groups report both deselection and selection, so only the newly selected radio gets
	/// past the first check.
	/// </summary>
	public void RadioCampSelectDelegate(IUIObject obj)
	{
		UIRadioBtn btn = (UIRadioBtn) obj;
		if (!btn.Value)
		{
			return;
		}

		// Data is boxed, so it is unboxed as int before the cast to CampType.
		CampType type = (CampType)(int)btn.data;
		Debug.Log(type);
		prSelectCampID = type;
		
        /*按钮的可用状态存在时*/
		if (campButtonOK.controlState == UIButton.CONTROL_STATE.DISABLED)
		{
			campButtonOK.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
				
		Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");

	}

	/// <summary>
	/// Gender is chosen by the radio's GameObject name, so renaming those objects stops the choice
	/// from taking effect; image index 0 is male and 1 female. GenerateName later reads this
	/// gender.
	/// </summary>
	public void RadioRoleSelectDelegate(IUIObject obj)
	{
		UIRadioBtn btn = (UIRadioBtn)obj;
		if (!btn.Value)
		{			
			return;
		}
		Debug.Log("" + btn.name);
		if (btn.name == "RadioMan")
		{
			Globals.Instance.MGameDataManager.MActorData.BasicData.Gender = PlayerGender.GENDER_MALE;
			roleScroll.ChangeSexRoleImage(0);
		}
		else if (btn.name == "RadioWoman")
		{
			Globals.Instance.MGameDataManager.MActorData.BasicData.Gender = PlayerGender.GENDER_FEMALE;
			roleScroll.ChangeSexRoleImage(1);
		}

		Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");

	}

	/// <summary>
	/// The text holds language variants separated by ';'. Language 2 takes the second part and
	/// needs at least one ';'; any other language takes the first part.
	/// </summary>
	string GetCurLanguage(string txt,int language)
	{
		string[] pArray = txt.Split(';');
		string tempCur = string.Empty;

		if (language == 1)//chinese 
		{
			tempCur = pArray[0];
		}
		else if (language == 2)//english
		{
			tempCur = pArray[1];
		}
		else
		{
			tempCur = pArray[0];
		}
		return tempCur;
	}

	/// <summary>
	/// The six assets are requested when the Chinese family list is still null. A failed load
	/// leaves its field null, and GenerateName reads these fields, so it depends on the loads
	/// having completed.
	/// </summary>
	void RandomNameBtnEvent(IUIObject ui)
	{
		if (ChnFamilyNameList == null)
		{
			Globals.Instance.MResourceManager.Load("Config/Chn_family_name", (obj, error) =>
				{
					if (obj != null )
					{
						TextAsset dirAsset = (TextAsset)obj;
						string nameText = GetCurLanguage(dirAsset.text, Starter.Language);
						ChnFamilyNameList = nameText.Split(',');
					}	
				});
			Globals.Instance.MResourceManager.Load("Config/Chn_given_name_boy", (obj, error) =>
				{
					if (obj != null )
					{
						TextAsset dirAsset = (TextAsset)obj;
						string nameText = GetCurLanguage(dirAsset.text, Starter.Language);
						ChnGivenNameBoy = nameText;
					}
				});
			Globals.Instance.MResourceManager.Load("Config/Chn_given_name_girl", (obj, error) =>
				{
					if (obj != null )
					{
						TextAsset dirAsset = (TextAsset)obj;
						string nameText = GetCurLanguage(dirAsset.text, Starter.Language);
						ChnGivenNameGirl = nameText;
					}
				});
			Globals.Instance.MResourceManager.Load("Config/Eng_family_name", (obj, error) =>
				{
					if (obj != null )
					{
						TextAsset dirAsset = (TextAsset)obj;
						string nameText = GetCurLanguage(dirAsset.text, Starter.Language);
						EngFamilyNameList = nameText.Split(',');
					}
				});
			Globals.Instance.MResourceManager.Load("Config/Eng_given_name_boy", (obj, error) =>
				{
					if (obj != null )
					{
						TextAsset dirAsset = (TextAsset)obj;
						string nameText = GetCurLanguage(dirAsset.text, Starter.Language);
						EngGivenNameBoy = nameText.Split(',');
					}
				});
			Globals.Instance.MResourceManager.Load("Config/Eng_given_name_girl", (obj, error) =>
				{
					if (obj != null )
					{
						TextAsset dirAsset = (TextAsset)obj;
						string nameText = GetCurLanguage(dirAsset.text, Starter.Language);
						EngGivenNameGirl = nameText.Split(',');
					}
				});
		}
		// With a null sender (automatic entry) the actor's current name is used; a button press
		// uses a generated name. A name of 6 or more characters is cut to 5, e.g. "Alexander"
		// becomes "Alexa", then the fleet word text is appended. No server check happens in this
		// mode.
		if (this._uiType == EUIType.UIFleetName)
		{
			string fleetString = Globals.Instance.MDataTableManager.GetWordText(22600153);
			string actorName = null;
			if (ui == null)
			{
				actorName = Globals.Instance.MGameDataManager.MActorData.BasicData.Name;
			}
			else
			{
				actorName = GenerateName();
			}
			if (actorName.Length >= 6)
			{
				actorName = actorName.Substring(0,5);
			}

			_fleetName = actorName + fleetString;
			TextField.Text = _fleetName;
			InputButtonOK.Enabled = true;
		}
		else
		{
			// A button press resets the retry count; retries from RequestRandomResult pass null
			// and keep it. The radar scan stays shown until RequestRandomResult hides it.
			if (ui != null)
			{
				mRequestSvrCheckRandomNameTime = 0;
			}

			mCurrentRandomName = GenerateName();
			NetSender.Instance.RequestCheckRandomNameRepeat(mCurrentRandomName);
			GUIRadarScan.Show();		
		}
	}

	/// <summary>
	/// Range(0, 2) returns 0 or 1, so the Chinese and English pools are chosen with equal chance.
	/// </summary>
	string GenerateName()
	{
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			string familyName = ChnFamilyNameList[UnityEngine.Random.Range(0, ChnFamilyNameList.Length)];
			string nameStr = string.Empty;
			string givenName = (Globals.Instance.MGameDataManager.MActorData.BasicData.Gender ==  PlayerGender.GENDER_MALE ? ChnGivenNameBoy : ChnGivenNameGirl);
			// Given-name characters are picked independently from the string, so a two-character
			// given name can repeat a character.
			nameStr += givenName[UnityEngine.Random.Range(0, givenName.Length)];
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				nameStr += (givenName[UnityEngine.Random.Range(0, givenName.Length)]);
			}

			string fullName = (familyName + nameStr);
			
			// A single newline in the joined name is dropped by joining the two pieces, e.g.
			// "Li\n" + "Ming" gives "LiMing". With two or more newlines the unsplit name is kept.
			string[] names = fullName.Split('\n');
			if (names.Length == 1)
			{
				fullName = names[0];
			}
			else if (names.Length == 2)
			{
				fullName = names[0] + names[1];
			}
			else
			{
				fullName = (familyName + nameStr);
			}
			
			return fullName;
		}
		
		// English names join the family and given parts without a separator, then get the same
		// newline handling as the Chinese branch.
		string engfamilyName = EngFamilyNameList[UnityEngine.Random.Range(0, EngFamilyNameList.Length)];
		string[] engnameList = (Globals.Instance.MGameDataManager.MActorData.BasicData.Gender == PlayerGender.GENDER_MALE ? EngGivenNameBoy : EngGivenNameGirl);
		string  engnameStr= engnameList[UnityEngine.Random.Range(0, engnameList.Length)];
		string engfullName = (engfamilyName + engnameStr);
		string[] engnames = engfullName.Split('\n');
		if (engnames.Length == 1)
		{
			engfullName = engnames[0];
		}
		else if (engnames.Length == 2)
		{
			engfullName = (engnames[0]+engnames[1]);
		}
		else
		{
			engfullName = (engfamilyName + engnameStr);
		}
		
		return engfullName;
	}

	/// <summary>
	/// Count of rejected candidates since the last button press, and the candidate waiting for the
	/// server's answer.
	/// </summary>
	int mRequestSvrCheckRandomNameTime = 0;
	string mCurrentRandomName = string.Empty;
	/// <summary>
	/// Handles the server's reply to the repeat check for mCurrentRandomName.
	/// </summary>
	public void RequestRandomResult(int errorCode)
	{
		// 10000 is treated as acceptance: the candidate becomes the actor's name and is shown, and
		// OK is enabled.
		if (errorCode == 10000)
		{
			mRequestSvrCheckRandomNameTime = 0;
			Globals.Instance.MGameDataManager.MActorData.BasicData.Name = mCurrentRandomName;
			this.TextField.Text = mCurrentRandomName;
			GUIRadarScan.Hide();	
			InputButtonOK.Enabled = true;
		}
		else 
		{
			// Rejections 1 through 4 each try a new candidate; the fifth rejection hides the scan
			// and leaves the field unchanged, so one click can cause at most five checks.
			if (++mRequestSvrCheckRandomNameTime >= 5)
			{
				GUIRadarScan.Hide();
			}
			else
			{
				RandomNameBtnEvent(null);
			}
		}
	}
	
	/// <summary>
	/// Step order: camp, then role, then name input, then create. Return on the name panel goes
	/// back to role select, and return on role select goes back to camp select.
	/// </summary>
	public void ButtonUpDelegate(IUIObject obj)
	{
		UIButton btn = (UIButton)obj;
		if (null == btn) 
		{
			return;
		}

		ButtonType type = (ButtonType)(int)btn.data;

		switch (type) 
		{
			// The random-camp button skips the radio choice and sends faction -1.
			case ButtonType.CampSelectBtnRandom:
				prSelectCampID = CampType.CAMP_RANDOM;
				GoToLoginType(LoginType.RoleSelect);
				break;
	 		case ButtonType.CampSelectButtonOk: //阵营选择界面的OK按钮
				GoToLoginType(LoginType.RoleSelect);
	 			break;
			
			case ButtonType.InputButtonOK:
			{
				string actorName = Globals.Instance.MGameDataManager.MActorData.BasicData.Name;
				int actorSex = (int)Globals.Instance.MGameDataManager.MActorData.BasicData.Gender;
				int actorFaction = 0;
				// Any camp value other than the three mapped ones, such as the default CAMP_ONE,
				// leaves the faction at 0.
				switch (prSelectCampID)
				{
					case CampType.CAMP_RANDOM:
						actorFaction = -1;
						break;
					case CampType.ALLIED_POWERS:
						actorFaction = 800000001;
						break;
					case CampType.AXIS_POWSERS:
						actorFaction = 800000002;
						break;
				}

				// The name sent is the one stored in actor data by InputCommitDelegate or
				// RequestRandomResult, not read from the field here. Both buttons are then
				// disabled so the panel cannot send a second create.
				NetSender.Instance.RequestCreatePlayer(actorName, actorSex,actorFaction, this.roleScroll.RoleNameSelect);	

				InputButtonOK.Enabled = false;
				InputButtonReturn.Enabled = false;
			}
				Debug.Log("InputButtonOK");
				break;
			
			case ButtonType.FleetInputOK:
			{
				{
					Debug.Log("fleet input ok");
					// Sends whatever _fleetName holds at that moment.
					NetSender.Instance.RequestUpdateFleetName(_fleetName);
				}
			}
			break;
	 		case ButtonType.InputButtonReturn:
				Debug.Log("InputButtonReturn");
				GoToLoginType(LoginType.RoleSelect);
				break;
				
			case ButtonType.RoleSelectButtonOk:
	 			Debug.Log("=============ok");
	 			GoToLoginType(LoginType.RoleNameInput);
				break;
				
	 		case ButtonType.RoleSelectButtonReturn:
	 			Debug.Log("=====return");
	 			GoToLoginType(LoginType.CampSelect);
	 			break;

		}

		// The click sound plays for every button type, including ones matched by no case.
		Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
	}

	/// <summary>
	/// Uses the same weighted measure as InputCommitDelegate. An empty or too-long name disables
	/// OK, while a valid length only clears the prompt and does not re-enable OK.
	/// </summary>
	public void TextFieldFocusDelegate(IKeyFocusable obj)
	{
	Debug.Log("-----focus");

		string name = this.TextField.text.Trim();
		int len = name.Length;

		// Length counts UTF-16 units, and extra UTF-8 bytes mark wide characters: a 3-byte
		// character adds 2 extra bytes, which becomes one two-unit char.
		int bytesNum = System.Text.Encoding.UTF8.GetByteCount(name);
		
		/*至少4个英文字母 最多支持16个汉字或8个英文*/
		int twoNum = (bytesNum - len)/2;
		// Example: "ab中" has length 3 and 5 bytes, so twoNum is 1, oneNum is 2, and the weighted
		// total is 4.
		int oneNum = len - twoNum;
		
		if (twoNum*2+oneNum <= 0)
		{
			this.TextPrompt.Text = string.Empty;
			InputButtonOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		else if (twoNum*2+oneNum > 16)
		{
			this.TextPrompt.Text = GUIFontColor.NewColor8H + Globals.Instance.MDataTableManager.GetWordText(20200008);
			InputButtonOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		else
		{
			this.TextPrompt.Text = string.Empty;
		}
	}

   
	/// <summary>
	/// Runs when the field commits. The input is trimmed first, so a name of only spaces weighs 0
	/// and gets the empty-name prompt.
	/// </summary>
	public void InputCommitDelegate(IKeyFocusable obj)
	{
		
		string name = this.TextField.text.Trim();
		int len = name.Length;
		int bytesNum = System.Text.Encoding.UTF8.GetByteCount(name);
		
		/*至少4个英文字母 最多支持16个汉字或8个英文*/
		int twoNum = (bytesNum - len)/2;
		int oneNum = len - twoNum;
		Debug.Log(twoNum + "----" + oneNum + "   " + name);
		
		// Above 16 units is rejected, e.g. nine Chinese characters weigh 18, while eight weigh
		// exactly 16 and pass.
		if (twoNum*2+oneNum > 16)
		{
			this.TextPrompt.Text = GUIFontColor.NewColor8H + Globals.Instance.MDataTableManager.GetWordText(20200008);
			InputButtonOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		else if (twoNum*2+oneNum <= 0)
		{
			this.TextPrompt.Text = GUIFontColor.NewColor8H + Globals.Instance.MDataTableManager.GetWordText(20100012);
			InputButtonOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		else
		{
			InputButtonOK.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			this.TextPrompt.Text = string.Empty;
			// A valid name goes to the actor's name in login mode, or to _fleetName in rename
			// mode.
			if (_uiType == EUIType.UILogin )
			{
				Globals.Instance.MGameDataManager.MActorData.BasicData.Name = name;
			}
			else if(_uiType == EUIType.UIFleetName)
			{
				_fleetName = name;
			}
		}
	}
	
	public string FleetName
	{
		get{ return _fleetName; }
	}

	/// <summary>
	/// Closes the role scroll before dropping it, then closes the window; role radios must not fire
	/// after this.
	/// </summary>
	public void GUIClose()
	{
		roleScroll.RoleScrollClose();
		roleScroll = null;
		
		this.Close(true);
	}
	
	/// <summary>
	/// Clears the prompt and puts the OK button back to its normal state, without changing its
	/// Enabled flag.
	/// </summary>
	public void CanGotoRoleSelect()
	{
		TextPrompt.Text = string.Empty;
		InputButtonOK.SetControlState(UIButton.CONTROL_STATE.NORMAL);
	}

}
