/*
 * Runs a first-launch tutorial scene as a state machine stepped from Update. An intro text scrolls
 * up over a background and fades out, and a talk sequence plays. The player then taps the sea to
 * steer a ship into a destination marker. A scripted battle loaded from a text asset follows,
 * pausing for tutorial talk, and a closing text scrolls and fades. Every state change goes through
 * SetTeachState, which also loads that state's bubbles and talk lines from config steps 0–7; talk
 * taps advance the state by one enum value, while battle events and scroll or fade completion move
 * it in other ways.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GameData;

public class TeachFirstEnterGame : MonoBehaviour, IFingerEventListener {
	/// <summary>
	/// Key looked up in the new-player teach config in Start; the element it finds supplies every
	/// step used by PrepareStep.
	/// </summary>
	static private readonly string		FIRST_CONFIG_KEY		= "x01";

	/// <summary>
	/// Seconds used by every colour and alpha fade in the scene.
	/// </summary>
	static private readonly float		FADE_INTERVAL			= 2.0f;

	static public readonly string		TEACH_BATTLE_DATA_FILE	= "TeachBattleData";
	static public readonly string		TEACH_BATTLE_4v4_DATA_FILE	= "TeachBattleData4v4";

	private Color						m_scrollTextColor = Color.black;

	private UnityEngine.Object			TEACH_BUBBLE_PREFAB;

	/// <summary>
	/// Scroll speed in local units per second, multiplied by Time.deltaTime in ProcessIntroText.
	/// </summary>
	public float						m_scrollSpeedScale		= 400.0f;
	/// <summary>
	/// Fallback scroll end height, used when the text is too short for SetScrollText to give a
	/// positive end height.
	/// </summary>
	public float						m_scrollEndPos_y		= 210.0f;
	/// <summary>
	/// Local y at which the scroll stops and the pause timer starts, recomputed by SetScrollText
	/// for each text.
	/// </summary>
	private float						m_scrollEndPos_y_final	= 210.0f;
	public float						m_scrollEndPauseTime	= 2.0f;
	/// <summary>
	/// Accumulates time spent at the scroll end; zero means the pause has not started yet, which
	/// BackgroundTapDelegate relies on.
	/// </summary>
	private float						m_scrollEndPauseTimer;

	private UIButton					m_background;
	private Transform					m_bgTransform;

	private static readonly float		BACKGROUND_WIDTH		= 960.0f;
	private static readonly float		BACKGROUND_HEIGHT		= 640.0f;

	private TeachElement				m_teachElement;
	/// <summary>
	/// Ordered states; TalkViewTapDelegate advances with ++m_currState and the skip button compares
	/// ranges, so reordering the enum changes both the flow and the skip behaviour.
	/// </summary>
	private TeachFirstEnterGame.TeachSceneState		m_currState			= TeachFirstEnterGame.TeachSceneState.INVALID_STATE;

	private Transform					m_scrollText;
	private SpriteText					m_scrollTextSprite;
	private float						m_scrollTextStart_y;

	public 	PackedSprite				CutSceneBottom;
	public 	PackedSprite				CutSceneTop;

	public	UIButton					skipBtn;

	public Material						BattleOverReplaceMat;

	private WarshipL					m_mainWarship;
	private GameObject					m_mainWarshipIndicator;

	private GameObject					m_moveDestination;

	private bool						m_updateBattleLogic = true;

	private List<TeachBubble>			m_teachBubbleList = new List<TeachBubble>();

	private bool						m_startDisappearState;

	private static readonly char[]		TEACH_BUBBLE_POS_SPLIT = {','};

	public class TalkViewType {
		public string contain;
		public string avatar;
	}

	private List<TalkViewType>			m_talkViewList = new List<TalkViewType>();

	private int							m_currTalkViewIdx;

	private GUITaskTalkView				m_teachTalkView;

	private enum TeachSceneState {
		e_scrollIntroText,
		e_scrollIntroDisappear,
		e_introTalk,
		e_moveShip,
		e_moveEnd,
		e_battleTeach,
		e_battleTeach1,
		e_battleTeach2,
		e_battleTeach3,
		e_endTeachText,
		e_endTeachTextIntroDisappear,
		e_changeScene,
		INVALID_STATE
	};

    /// <summary>
    /// Picks the tutorial warship by the player's camp; when the data manager or actor data is
    /// missing it falls back to the second id.
    /// </summary>
    private static int TEACH_WARSHIP_ID {
        get {
            if (Singleton<Globals>.Instance.MGameDataManager != null && Singleton<Globals>.Instance.MGameDataManager.MActorData != null
                && Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.AXIS_POWSERS) {
                return 1211007000;
            }
            return 1214012000;
        }
    }
	/// <summary>
	/// Raised in Start and lowered when the end text begins in ProcessEndTeach, so other code can
	/// tell the tutorial is running.
	/// </summary>
	public static bool TeachState = false;

	/// <summary>
	/// Must run before the first Update: it loads the bubble prefab and config element, reads the
	/// intro text for the player's camp and registers tap and finger listeners. It also creates the
	/// talk window, which stays hidden until a step has talk lines, and enters the first state.
	/// </summary>
	public void Start() {
		TeachState = true;
		TEACH_BUBBLE_PREFAB = Resources.Load ("Common/TeachBubble");

		NewPalyerTeachConfig cfg = Singleton<Globals>.Instance.MDataTableManager.GetConfig<NewPalyerTeachConfig>();
		if( !cfg.GetTeachElement(FIRST_CONFIG_KEY, out m_teachElement) ) {
			Debug.LogError("NewPlayerTeachConfig.xml has NO "+FIRST_CONFIG_KEY+" teach Element");
		}

		m_scrollText = transform.FindChild("ScrollText");
		m_scrollTextSprite = m_scrollText.gameObject.GetComponent<SpriteText>();
		// Scales the scroll text by the GUI manager's width and height ratios, and records the
		// start y so the end text can reuse the same start.
		m_scrollText.transform.localScale = new Vector3(Singleton<Globals>.Instance.MGUIManager.widthRatio, Singleton<Globals>.Instance.MGUIManager.heightRatio, 1);
		m_scrollTextStart_y = m_scrollText.localPosition.y;

		// Kept so the end stage can fade the scroll text back to its original colour after the
		// intro fade took it to clear.
		m_scrollTextColor = m_scrollTextSprite.Color;

        // The campaign text id comes from ChildName for the allied camp and ChildName1 otherwise;
        // unparsable text gives 0.
        int textID = -1;

        if (Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS) {
            textID = StrParser.ParseDecInt(m_teachElement.mStepElementList[0].mUIViewElementList[0].ChildName, 0);
        }
        else {
            textID = StrParser.ParseDecInt(m_teachElement.mStepElementList[0].mUIViewElementList[0].ChildName1, 0);
        }

		SetScrollText(Singleton<Globals>.Instance.MDataTableManager.GetWordText(textID));

		m_bgTransform = transform.FindChild("Background");
		m_background = m_bgTransform.gameObject.GetComponent(typeof(UIButton)) as UIButton;
		m_background.SetValueChangedDelegate(BackgroundTapDelegate);

		Singleton<Globals>.Instance.MFingerEvent.Add3DEventListener(this);

		m_moveDestination = transform.FindChild("MoveDestination").gameObject;

		// The talk view arrives through a callback, so m_teachTalkView can still be null when
		// ShowTalkView and DestoryAllBubble first run; both check for it.
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUITaskTalkView>(delegate(GUITaskTalkView gui) {
			m_teachTalkView = gui;
			m_teachTalkView.gameObject.SetActiveRecursively(false);
			m_teachTalkView.mForTZZDelegate = TalkViewTapDelegate;
		});

		SetTeachState(TeachSceneState.e_scrollIntroText);

        // Stretches the background only when the screen exceeds 960x640 on either axis; e.g.
        // 1280x720 gives a scale of 1.333 by 1.125, while 800x480 leaves it unscaled.
        if ((Screen.width > BACKGROUND_WIDTH || Screen.height > BACKGROUND_HEIGHT)) {
            float scaleX = Screen.width / BACKGROUND_WIDTH;
            float scaleY = Screen.height / BACKGROUND_HEIGHT;
            m_background.transform.localScale = new Vector3(scaleX, scaleY, 1);
        }

		if (skipBtn != null) {
			// Skipping during the battle states (e_battleTeach to e_battleTeach3) releases the
			// running battle first. Forcing e_scrollIntroDisappear then lets ProcessEndTeach take
			// its completion branch right away, which replays buffered packets and marks the
			// teaching done before the ship, destination and this object are destroyed.
			skipBtn.SetValueChangedDelegate((obj) => {
				if(m_currState >= TeachSceneState.e_battleTeach &&
				   m_currState < TeachSceneState.e_endTeachText) {
					Singleton<GameStatusManager>.Instance.MBattleStatus.Release();
				}
				Singleton<Globals>.Instance.MFingerEvent.Remove3DEventListener(this);
				UIButton btn = (UIButton)obj;
				SetTeachState(TeachSceneState.e_scrollIntroDisappear);
				ProcessEndTeach();
				if(m_mainWarship != null) {
					m_mainWarship.Show3DName(false);
					Destroy(m_mainWarship.U3DGameObject);
					m_mainWarship = null;
				}
				if(m_moveDestination != null) {
					Destroy(m_moveDestination);
					m_moveDestination = null;
				}

				Destroy(this.gameObject);
				
				Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.FirstEnter, "T_FirstEnter", "Skip");
			});
			// Places the button at the top-right corner, since its position is measured from the
			// screen centre.
			skipBtn.transform.localPosition = new Vector3(Screen.width/2 - skipBtn.width/2, Screen.height/2 - skipBtn.height/2, -990);
		}

	}

	/// <summary>
	/// Only the states listed do per-frame work; e_introTalk, e_moveEnd and e_battleTeach3 wait for
	/// talk taps or battle events.
	/// </summary>
	private	void		Update() {
		switch (m_currState) {
		case TeachSceneState.e_scrollIntroText:
			ProcessIntroText();
			// The ship is created in the same frame the intro text finishes, so it is ready while
			// the fade runs and before e_moveShip.
			if( m_currState == TeachSceneState.e_scrollIntroDisappear ) {
				PrepareWarship();
			}
			break;
		case TeachSceneState.e_scrollIntroDisappear:
			ProcessIntroTextDisappear();
			break;
		case TeachSceneState.e_moveShip:
			ProcessMoveWarship();
			break;
		case TeachSceneState.e_moveEnd:
			break;
		case TeachSceneState.e_battleTeach:
		case TeachSceneState.e_battleTeach1:
		case TeachSceneState.e_battleTeach2:
		case TeachSceneState.e_battleTeach3:
			ProcessBattleTeach();
			break;
		case TeachSceneState.e_endTeachText:
			ProcessEndTeach();
			break;
		case TeachSceneState.e_endTeachTextIntroDisappear:
			ProcessEndTeachTextIntroDisappear();
			break;
		default:
			break;

		}
	}

	/// <summary>
	/// Stores the state and prepares its config step: intro states use step 0, e_introTalk 1,
	/// e_moveShip 2, e_moveEnd 3, battle states 4 to 6 and the end text 7.
	/// </summary>
	private void SetTeachState(TeachSceneState _state) {
		m_currState = _state;

		switch (_state) {
		case TeachSceneState.e_scrollIntroText:
		case TeachSceneState.e_scrollIntroDisappear:
			PrepareStep(0);
			break;
		case TeachSceneState.e_introTalk:
			PrepareStep(1);
			break;
		case TeachSceneState.e_moveShip:
			PrepareStep(2);
			break;
		case TeachSceneState.e_moveEnd:
			PrepareStep(3);
			break;
		case TeachSceneState.e_battleTeach:
			// A null battle result means the battle has not started yet. In that case the
			// move-stage ship, indicator and destination are torn down and the battle is built.
			// When e_startMoving re-enters this state later, the result exists and only step 4 is
			// prepared again.
			if(Singleton<GameStatusManager>.Instance.MBattleStatus.MBattleResult == null) {
				m_mainWarship.Release();
				m_mainWarship = null;
				Destroy(m_mainWarshipIndicator);
				m_mainWarshipIndicator = null;
				Destroy(m_moveDestination);
				m_moveDestination = null;
				InitBattleStatus();
			}
			PrepareStep(4);
			break;
		case TeachSceneState.e_battleTeach1:
		case TeachSceneState.e_battleTeach2:
			// Maps e_battleTeach1 to step 5 and e_battleTeach2 to step 6, e.g. e_battleTeach2
			// gives 5 + 1 = 6.
			PrepareStep(5 + (int)_state - (int)TeachSceneState.e_battleTeach1);
			break;
		case TeachSceneState.e_battleTeach3:
			// No step is prepared here, so bubbles and talk entries from the previous step are
			// left in place.
			break;
		case TeachSceneState.e_endTeachText:
			PrepareStep(7);
			break;
		}
	}

	/// <summary>
	/// Turns literal backslash-n sequences into newlines, then sets the scroll end so the text's
	/// bottom reaches mid-screen. For example, a 1000-high text on a 640-high screen ends at 680,
	/// while a 300-high text gives -20 and falls back to m_scrollEndPos_y.
	/// </summary>
	private void SetScrollText(string _text) {
		_text = _text.Replace ("\\n", "\n");
		m_scrollTextSprite.Text = _text;
		m_scrollEndPos_y_final = m_scrollTextSprite.GetHeight() - Screen.height*0.5f;
		if( m_scrollEndPos_y_final <= 0 ) {
			m_scrollEndPos_y_final = m_scrollEndPos_y;
		}
	}

	private void SetBGVisible(bool _visible) {
		m_scrollText.gameObject.SetActiveRecursively(_visible);
		m_bgTransform.gameObject.SetActiveRecursively(_visible);
	}

	/// <summary>
	/// A tap during either scroll jumps the text to its end. If the end pause is already running,
	/// setting the timer to its limit makes the next ProcessIntroText frame exceed it and move on;
	/// if not, the pause starts as usual.
	/// </summary>
	private void BackgroundTapDelegate(IUIObject obj) {
		if( m_currState == TeachSceneState.e_scrollIntroText ||
		    m_currState == TeachSceneState.e_endTeachText ) {
			m_scrollText.localPosition = new Vector3(m_scrollText.localPosition.x, m_scrollEndPos_y_final, m_scrollText.localPosition.z);
			if( m_scrollEndPauseTimer != 0 ) {
				m_scrollEndPauseTimer = m_scrollEndPauseTime;
			}
		}
	}

	/// <summary>
	/// Initialize finishes through a callback, so placement, facing and the box collider are only
	/// set once the ship's object exists. ProcessMoveWarship needs that collider for its bounds
	/// check.
	/// </summary>
	private void PrepareWarship() {
		WarshipData data = new WarshipData(0, TEACH_WARSHIP_ID, false);

		m_mainWarship = new WarshipL(data);
		m_mainWarship.Initialize(delegate(WarshipL ws) {
			m_mainWarship.Show3DName(true);
			
			m_mainWarship.ForceMoveTo(new Vector3(1883f, 0.0f, 1432f));
		
			m_mainWarship.U3DGameObject.transform.localEulerAngles = new Vector3(0f, 280f, 0f);


			Collider box = m_mainWarship.U3DGameObject.AddComponent(typeof(BoxCollider)) as Collider;
		});

		// The indicator starts hidden; ProcessMoveWarship shows it only while the ship is moving.
		m_mainWarshipIndicator = GraphicsTools.ManualCreateObject("TempArtist/Prefab/Particle/S_Point", "Indicator", true);
		m_mainWarshipIndicator.SetActiveRecursively(false);
	}

	/// <summary>
	/// Ignored outside e_moveShip; otherwise the tap is raycast against layer 4 only, and the hit
	/// point becomes both the ship's move target and the indicator position.
	/// </summary>
	private void MoveWarship(Vector2 _fingerPos) {
		if( m_currState == TeachSceneState.e_moveShip ) {
			Ray ray = Camera.main.ScreenPointToRay ( _fingerPos );
			RaycastHit hitInfo = new RaycastHit();
			if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, 1 << 4))
			{
				Vector3 pos = hitInfo.point;
				m_mainWarship.MoveTo(pos, false, null);
				m_mainWarshipIndicator.transform.position = pos;
			}
		}
	}

	/// <summary>
	/// Builds a fresh battle result and hooks the three tutorial battle events to
	/// BattleEventDelegate. It then fills the result from one of two text assets, picking the 4v4
	/// data on low-performance systems or screen quality 0. Battle updates stay off until the talk
	/// for this step is dismissed.
	/// </summary>
	private void InitBattleStatus() {
		Singleton<GameStatusManager>.Instance.MBattleStatus.MBattleResult = new GameData.BattleGameData.BattleResult();

		Singleton<GameStatusManager>.Instance.MBattleStatus.SetTeachEventDelegateType(BattleStatus.TeachBattleEvent.e_startMoving,
		                                                                              BattleEventDelegate);
		Singleton<GameStatusManager>.Instance.MBattleStatus.SetTeachEventDelegateType(BattleStatus.TeachBattleEvent.e_firstFire,
		                                                                              BattleEventDelegate);
		Singleton<GameStatusManager>.Instance.MBattleStatus.SetTeachEventDelegateType(BattleStatus.TeachBattleEvent.e_ownShipDown,
		                                                                              BattleEventDelegate);
		TextAsset txt = (TextAsset)Resources.Load(GameDefines.LowPerformenceSystem || GameDefines.Setting_ScreenQuality == 0 ? TEACH_BATTLE_4v4_DATA_FILE : TEACH_BATTLE_DATA_FILE);
		byte[] bytes = txt.bytes;
		MemoryStream ms = new MemoryStream(bytes);
		// Nested finally blocks close the reader and the stream even when ReadFromStream throws.
		try {
			StreamReader sr = new StreamReader (ms);
			try { 
				Singleton<GameStatusManager>.Instance.MBattleStatus.MBattleResult.ReadFromStream(sr);
			}
			finally {
				sr.Close();
				sr = null;
			}
		}
		finally {
			ms.Close();
			ms = null;
		}

		Singleton<Globals>.Instance.MGameDataManager.FillEnemyPlayerData(Singleton<GameStatusManager>.Instance.MBattleStatus.MBattleResult);
		
		// One-shot callback: hides the quick-fight camera button, pauses the fight camera track,
		// then clears itself.
		Singleton<GameStatusManager>.Instance.MBattleStatus.m_guiLoadedCallback = delegate(GUIBattle gui)
		{
			gui.SetQuickFightCameraButtonVisible(false);
			Singleton<Globals>.Instance.MCamTrackController.PauseTrack(BattleStatus.FightCameraTrack);
			Singleton<GameStatusManager>.Instance.MBattleStatus.m_guiLoadedCallback = null;
		};
		
		Singleton<GameStatusManager>.Instance.MBattleStatus.Initialize();

		m_updateBattleLogic = false;
	}

	/// <summary>
	/// Each tutorial battle event freezes battle updates and the fight camera, then enters the
	/// matching teach state so its talk lines show; TalkViewTapDelegate resumes both after the last
	/// line.
	/// </summary>
	private void BattleEventDelegate(BattleStatus.TeachBattleEvent _type) {
		m_updateBattleLogic = false;

		switch (_type) {
		case BattleStatus.TeachBattleEvent.e_startMoving:
			SetTeachState(TeachSceneState.e_battleTeach);
			break;
		case BattleStatus.TeachBattleEvent.e_firstFire:
			SetTeachState(TeachSceneState.e_battleTeach1);
			break;
		case BattleStatus.TeachBattleEvent.e_ownShipDown:
			SetTeachState(TeachSceneState.e_battleTeach2);
			break;
		}

		Singleton<Globals>.Instance.MCamTrackController.PauseTrack(BattleStatus.FightCameraTrack);
	}

	/// <summary>
	/// Clears the previous step's bubbles and talk, then builds this step from config. "bubble"
	/// entries become world bubbles and "talk" entries join the talk queue. A step past the
	/// config's list throws IndexOutOfRangeException.
	/// </summary>
	private void PrepareStep(int _step) {

		DestoryAllBubble();

		if( _step >= m_teachElement.mStepElementList.Count ) {
			throw new IndexOutOfRangeException("step is more than NewPlayerConfig.xml");
		}


		Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.NewbieTeachScene, "Step", _step);

		StepElement stepElem = m_teachElement.mStepElementList[_step];
		foreach (UIViewElement ui in stepElem.mUIViewElementList) {
			if( ui.ViewName == "bubble" ) {
				GameObject bubbleObj = (GameObject)Instantiate(TEACH_BUBBLE_PREFAB);
				TeachBubble bubble = bubbleObj.GetComponent<TeachBubble>();
				bubble.SetArrowType(TeachBubble.ArrowType.e_bottom);

                int textID = -1;
                if (Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS) {
                    textID = StrParser.ParseDecInt(ui.ChildName, 0);
                }
                else {
                    textID = StrParser.ParseDecInt(ui.ChildName1, 0);
                }
				bubble.SetText(Singleton<Globals>.Instance.MDataTableManager.GetWordText(textID));

				// The first control name is either a position such as "10,20" or a scene object
				// name the bubble follows; an optional second one with a comma becomes a 2D
				// offset, with any z dropped.
				if( ui.mCtrolNameList.Count != 0 ) {
					int splitIdx = ui.mCtrolNameList[0].IndexOf(",");
					if( splitIdx != -1 ) {
						bubbleObj.transform.localPosition = ParseVector3(ui.mCtrolNameList[0]);
					}
					else {
						GameObject findObj = GameObject.Find(ui.mCtrolNameList[0]);
						if( findObj != null ) {
							bubble.m_attachTransform = findObj.transform;
						}
					}
					if( ui.mCtrolNameList.Count >= 2 ) {
						splitIdx = ui.mCtrolNameList[1].IndexOf(",");
						if( splitIdx != -1 ) {
							bubble.OffsetPos = (Vector2)ParseVector3(ui.mCtrolNameList[1]);
						}
					}
				}

				m_teachBubbleList.Add(bubble);
			}
			else if(ui.ViewName == "talk") {
                int textID = -1;
                if (Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS) {
                    textID = StrParser.ParseDecInt(ui.ChildName, 0);
                }
                else {
                    textID = StrParser.ParseDecInt(ui.ChildName1, 0);
                }
				TalkViewType talk = new TalkViewType();
				talk.contain = Singleton<Globals>.Instance.MDataTableManager.GetWordText(textID).Replace ("\\n", "\n");
				// Avatar names are chosen by camp only when at least two control names exist; with
				// one or none the talk has no avatar.
				if( ui.mCtrolNameList.Count > 1 ) {
                    if (Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS) {
                        talk.avatar = ui.mCtrolNameList[0];
                    }
                    else {
                        talk.avatar = ui.mCtrolNameList[1];
                    }
				}
				else {
					talk.avatar = null;
				}

				// The queue was cleared at the start of this step, so only the first talk line is
				// shown with the intro animation; later lines wait for taps.
				if( m_talkViewList.Count == 0 ) {
					ShowTalkView(talk);
					m_teachTalkView.TalkAniIn();
				}
				m_talkViewList.Add(talk);
			}
		}
	}

	/// <summary>
	/// Returns the zero vector for input without a comma. A parse failure is logged and returns
	/// whatever parsed before it, e.g. "3,x" gives (3,0,0) and "1.5,2" gives (1.5,2,0).
	/// </summary>
	static private Vector3 ParseVector3(string _value) {
		Vector3 pos = new Vector3 (0, 0, 0);
		try {
			int splitIdx = _value.IndexOf(",");
			if( splitIdx != -1 ) {
				string[] tryVec = _value.Split (TEACH_BUBBLE_POS_SPLIT);
				if( tryVec.Length >= 2 ) {
					pos.x = float.Parse (tryVec[0]);
					pos.y = float.Parse(tryVec[1]);
					if( tryVec.Length >= 3 ) {
						pos.z = float.Parse(tryVec[2]);
					}
				}
			}
		}
		catch (Exception e) {
			Debug.Log (_value + " ParseVector3 Error : "+e.Message);
		}
		return pos;
	}

	private void ShowTalkView(TalkViewType _talk) {
		if( m_teachTalkView != null ) {
			m_teachTalkView.gameObject.SetActiveRecursively(true);
			m_teachTalkView.SetText(_talk.contain, _talk.avatar, 1);
		}
	}

	/// <summary>
	/// Each tap shows the next queued talk line. After the last line it advances to the next enum
	/// state, re-enables battle updates, hides the view and resumes the fight camera track.
	/// </summary>
	private void TalkViewTapDelegate() {
		if( ++m_currTalkViewIdx < m_talkViewList.Count ) {
			ShowTalkView(m_talkViewList[m_currTalkViewIdx]);
		}
		else {
			SetTeachState( ++m_currState );
			m_updateBattleLogic = true;
			m_teachTalkView.gameObject.SetActiveRecursively(false);
			Singleton<Globals>.Instance.MCamTrackController.ResumeTrack(BattleStatus.FightCameraTrack, -1);
		}
	}

	/// <summary>
	/// Also resets the talk queue and index, so each step's talk starts fresh.
	/// </summary>
	private void DestoryAllBubble() {
		foreach ( TeachBubble bubble in m_teachBubbleList) {
			Destroy (bubble.gameObject);
		}
		m_teachBubbleList.Clear ();
		
		m_talkViewList.Clear ();
		m_currTalkViewIdx = 0;
		if( m_teachTalkView != null ) {
			m_teachTalkView.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Moves the text up each frame until it reaches the end height, then holds there for
	/// m_scrollEndPauseTime seconds before switching to e_scrollIntroDisappear. The end text reuses
	/// this, so the same switch also marks its completion.
	/// </summary>
	private void ProcessIntroText() {
		Vector3 pos = m_scrollText.localPosition;
		pos.y += Time.deltaTime * m_scrollSpeedScale;
		if( pos.y >= m_scrollEndPos_y_final ) {
			m_scrollEndPauseTimer += Time.deltaTime;
			if( m_scrollEndPauseTimer > m_scrollEndPauseTime ) {
				m_scrollEndPauseTimer = 0;
				pos.y = m_scrollEndPos_y_final;
				SetTeachState(TeachSceneState.e_scrollIntroDisappear);
			}
			else {
				return;
			}
		}

		m_scrollText.localPosition = pos;
	}

	/// <summary>
	/// m_startDisappearState makes the fades start once. The background fade's completion hides the
	/// background and text and moves on to the intro talk.
	/// </summary>
	private void ProcessIntroTextDisappear() {
		if( !m_startDisappearState ) {
			m_startDisappearState = true;
			iTween.ColorTo(m_scrollText.gameObject, Color.clear, FADE_INTERVAL);
			FadeSpriteAlpha.Do(CutSceneTop, EZAnimation.ANIM_MODE.To, Color.clear,
			                   new EZAnimation.Interpolator(EZAnimation.linear), FADE_INTERVAL, 0, 
			                   null,
			                   null);

			FadeSpriteAlpha.Do(CutSceneBottom, EZAnimation.ANIM_MODE.To, Color.clear,
			                   new EZAnimation.Interpolator(EZAnimation.linear), FADE_INTERVAL, 0, 
			                   null,
			                   null);

			FadeSpriteAlpha.Do(m_background, EZAnimation.ANIM_MODE.To, Color.clear,
			                   new EZAnimation.Interpolator(EZAnimation.linear), FADE_INTERVAL, 0, 
			                   null,
			                   (EZAnimation a)=>{
				SetBGVisible(false);
				SetTeachState(TeachSceneState.e_introTalk);
			});
		}
	}

	/// <summary>
	/// Advances the ship manually, since the battle system is not running yet, and shows the
	/// indicator only while it moves. Reaching the destination marker's bounds, or losing the
	/// ship's object, ends the move stage.
	/// </summary>
	private void ProcessMoveWarship() {
		m_mainWarship.Update();
		m_mainWarshipIndicator.SetActiveRecursively(m_mainWarship._isMoving);

		if( m_mainWarship.U3DGameObject == null ) {
			SetTeachState(TeachSceneState.e_moveEnd);
			return;
		}

		if( m_moveDestination.collider.bounds.Intersects(m_mainWarship.U3DGameObject.collider.bounds)) {
			SetTeachState(TeachSceneState.e_moveEnd);
		}
	}

	/// <summary>
	/// Battle updates run only while no tutorial talk is pending. On battle end, the background
	/// returns with the replacement material and fades in with the cut-scene bars. The scroll text
	/// is reset to its start height and loaded with step 7's text.
	/// </summary>
	private void ProcessBattleTeach() {
		if( m_updateBattleLogic ) {
			Singleton<GameStatusManager>.Instance.MBattleStatus.Update();

			if( Singleton<GameStatusManager>.Instance.MBattleStatus.GetLogicState() == BattleStatus.EBattleState.END ) {
				Singleton<GameStatusManager>.Instance.MBattleStatus.Release();

				SetBGVisible(true);
				m_background.gameObject.GetComponent<MeshRenderer>().material = BattleOverReplaceMat;
				iTween.ColorTo(m_scrollText.gameObject, m_scrollTextColor, FADE_INTERVAL);
				FadeSpriteAlpha.Do(m_background, EZAnimation.ANIM_MODE.To, Color.white,
				                   new EZAnimation.Interpolator(EZAnimation.linear), FADE_INTERVAL, 0, null, null);
				FadeSpriteAlpha.Do(CutSceneTop, EZAnimation.ANIM_MODE.To, Color.white,
				                   new EZAnimation.Interpolator(EZAnimation.linear), FADE_INTERVAL, 0, null, null);
				FadeSpriteAlpha.Do(CutSceneBottom, EZAnimation.ANIM_MODE.To, Color.white,
				                   new EZAnimation.Interpolator(EZAnimation.linear), FADE_INTERVAL, 0, null, null);
				m_scrollText.localPosition = new Vector3(m_scrollText.localPosition.x, m_scrollTextStart_y, m_scrollText.localPosition.z);

                int textID = -1;
                if (Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS) {
                    textID = StrParser.ParseDecInt(m_teachElement.mStepElementList[7].mUIViewElementList[0].ChildName, 0);
                }
                else {
                    textID = StrParser.ParseDecInt(m_teachElement.mStepElementList[7].mUIViewElementList[0].ChildName1, 0);
                }
				SetScrollText(Singleton<Globals>.Instance.MDataTableManager.GetWordText(textID));
				SetTeachState(TeachSceneState.e_endTeachText);
			}
		}
	}

	/// <summary>
	/// Runs every frame of e_endTeachText and lowers TeachState. When ProcessIntroText reports the
	/// end scroll finished by switching to e_scrollIntroDisappear, this replays any buffered
	/// enter-game packet (or else any create-player packet) and marks the first-enter teaching
	/// done. It then starts the final fade.
	/// </summary>
	private void ProcessEndTeach() {
		TeachState = false;
		ProcessIntroText();
		if( m_currState == TeachSceneState.e_scrollIntroDisappear ) {
			// Reset so ProcessEndTeachTextIntroDisappear can start its fade; the intro fade left
			// this flag set.
			m_startDisappearState = false;
			Debug.Log("Teach First Enter Game Done!");

            if(Singleton<Globals>.Instance.MTeachManager.m_bufferEnterGamePacket != null)
            {
                //根据之前保存的数据来更新状态
                Singleton<NetReceiver>.Instance.ReceiveEnterGameServer(Singleton<Globals>.Instance.MTeachManager.m_bufferEnterGamePacket);
            }
            else if (Singleton<Globals>.Instance.MTeachManager.m_bufferCreatePlayerPacket != null)
            {
                Singleton<NetReceiver>.Instance.ReceiverCreatePlayer(Singleton<Globals>.Instance.MTeachManager.m_bufferCreatePlayerPacket);
            }

            Singleton<Globals>.Instance.MTeachManager.NewOpenFirstTeach();
			if( Singleton<Globals>.Instance.MTeachManager != null ) {
				Singleton<Globals>.Instance.MTeachManager.SetFirstEnterGameDone();
			}

			SetTeachState(TeachSceneState.e_endTeachTextIntroDisappear);
			m_teachTalkView.Close();
		}
	}

	/// <summary>
	/// Same one-shot fade as the intro, but on completion it only hides the text and background and
	/// removes the finger listener, without entering another state.
	/// </summary>
	private void ProcessEndTeachTextIntroDisappear() {
		if( !m_startDisappearState ) {
			m_startDisappearState = true;
			iTween.ColorTo(m_scrollText.gameObject, Color.clear, FADE_INTERVAL);
			FadeSpriteAlpha.Do(CutSceneTop, EZAnimation.ANIM_MODE.To, Color.clear,
			                   new EZAnimation.Interpolator(EZAnimation.linear), FADE_INTERVAL, 0, 
			                   null,
			                   null);

			FadeSpriteAlpha.Do(CutSceneBottom, EZAnimation.ANIM_MODE.To, Color.clear,
			                   new EZAnimation.Interpolator(EZAnimation.linear), FADE_INTERVAL, 0, 
			                   null,
			                   null);

			FadeSpriteAlpha.Do(m_background, EZAnimation.ANIM_MODE.To, Color.clear,
			                   new EZAnimation.Interpolator(EZAnimation.linear), FADE_INTERVAL, 0, 
			                   null,
			                   (EZAnimation a)=>{
				m_scrollText.gameObject.SetActiveRecursively(false);
				m_bgTransform.gameObject.SetActiveRecursively(false);
				Singleton<Globals>.Instance.MFingerEvent.Remove3DEventListener(this);
			});
		}
	}

	#region IFingerEventListener methods
	/// <summary>
	/// Always reports active; SetFingerEventActive below ignores its argument.
	/// </summary>
	public bool IsFingerEventActive() {
		return true;
	}
	
	public void SetFingerEventActive(bool active) {
	}
	
	/// <summary>
	/// Only finger-down is handled; MoveWarship drops it outside e_moveShip.
	/// </summary>
	public bool OnFingerDownEvent(int fingerIndex, Vector2 fingerPos) {
		MoveWarship(fingerPos);
        return true;
	}
	
	public bool OnFingerUpEvent(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		return false;
	}
	
	public bool OnFingerMoveBeginEvent(int fingerIndex, Vector2 fingerPos) {
		return false;
	}
	
	public bool OnFingerMoveEvent(int fingerIndex, Vector2 fingerPos) {
		return false;
	}
	
	public bool OnFingerMoveEndEvent(int fingerIndex, Vector2 fingerPos) {
		return false;
	}
	
	public bool OnFingerPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2) {
		return false;
	}
	
	public bool OnFingerPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta) {
		return false;
	}
	
	public bool OnFingerPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2) {
		return false;
	}
	
	public bool OnFingerStationaryBeginEvent(int fingerIndex, Vector2 fingerPos) {
		return false;
	}
	
	public bool OnFingerStationaryEvent(int fingerIndex, Vector2 fingerPos, float elapsedTime) {
		return false;
	}
	
	public bool OnFingerStationaryEndEvent(int fingerIndex, Vector2 fingerPos, float elapsedTime) {
		return false;
	}
	
	public bool OnFingerDragBeginEvent(int fingerIndex, Vector2 fingerPos, Vector2 startPos) {
		return false;
	}
	
	public bool OnFingerDragMoveEvent(int fingerIndex, Vector2 fingerPos, Vector2 delta) {
		return false;
	}
	
	public bool OnFingerDragEndEvent(int fingerIndex, Vector2 fingerPos) {
		return false;
	}
	#endregion
}
