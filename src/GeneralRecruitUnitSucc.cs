/*
 * Plays a letter-style reveal for a newly recruited commander and destroys itself when closed.
 * Start hides the stamp and close button, then places the panel under the GUI camera at runtime.
 * When not playing, or when no GUI manager exists, it instead calls Popup with no data. Popup
 * fills in the commander's details when data is given. It then chains two letter moves, a stamp
 * animation and finally the close button, so the panel cannot be closed before the sequence ends.
 */
using UnityEngine;

public class GeneralRecruitUnitSucc : MonoBehaviour {
    public PackedSprite Envelop;
    public PackedSprite EnvelopCover;
    public Transform Letter;
    public SpriteText TitleID;
    public PackedSprite NationalFlagIcon;
    public SpriteText Suggest;
    public PackedSprite Avatar;
    public SpriteText Name;
    public SpriteText Gender;
    public InfoProgressBar[] GeneralAttr;
    public SpriteText GeneralBio;
    public PackedSprite Stamp;
    public StampAni StampAnimation;
    public UIButton CloseBtn;

	private void Start () 
	{
        Stamp.Hide(true);
        CloseBtn.Hide(true);
        CloseBtn.SetInputDelegate(CloseBtnEvent);

        if (Application.isPlaying && Singleton<Globals>.Instance.MGUIManager != null)
        {
            // Scales by the GUI manager's width and height ratios so the panel fits the screen,
            // then sets z to 40 under the camera.
            this.transform.localScale = new Vector3(Singleton<Globals>.Instance.MGUIManager.widthRatio, Singleton<Globals>.Instance.MGUIManager.heightRatio, 1.0f);
            this.transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
            this.transform.localPosition = new Vector3(0, 0, 40);
        }
        else
        {
            Popup();//编辑器里显示用
        }
	}


	//对外接口
	public void Popup(HQGeneralData data = null)
	{
        if(data != null)
        {
            Avatar.PlayAnim(data.GeneralData.BasicData.Avatar);
            WordConfig wordConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<WordConfig>();
            GeneralConfig general = Singleton<Globals>.Instance.MDataTableManager.GetConfig<GeneralConfig>();
            GeneralConfig.GeneralObject generalObj = general.GetConfigElement(data.GeneralData.BasicData.LogicID);
            // With no config for this commander, the flag is left unset, but the animation still
            // runs so the close button appears.
            if(generalObj == null)
            {
                Debug.LogError("Canot Find General Config GeneralID:" + data.GeneralData.GeneralID + " LogicID:" + data.GeneralData.BasicData.LogicID);
            }
            else if (NationalFlagIcon.GetAnim(generalObj.Nationality) != null)
            {
                NationalFlagIcon.PlayAnim(generalObj.Nationality);
            }
            else
            {
                Debug.LogError("Canot Find GeneralID:" + data.GeneralData.GeneralID + " Nationality:" + generalObj.Nationality);  
            }

            TitleID.Text = data.GeneralData.BasicData.LogicID.ToString();
            Name.Text = data.GeneralData.BasicData.Name;
            // Gender 1 picks one word entry; any other value picks the other.
            Gender.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(data.GeneralData.BasicData.Gender == 1 ? 21200034 : 21200035);
           
            GeneralBio.Text = data.GeneralData.BasicData.Biography;
            // Each bar is indexed by the attribute enum and set with the range 0 to 1.
            GeneralAttr[(int)GeneralAttrProperty.VALIANT].SetValue(data.GeneralData.BasicData.BaseValiant, 0, 1);
            GeneralAttr[(int)GeneralAttrProperty.COMMAND].SetValue(data.GeneralData.BasicData.BaseCommand, 0, 1);
            GeneralAttr[(int)GeneralAttrProperty.INTELLIGENCE].SetValue(data.GeneralData.BasicData.BaseIntelligence, 0, 1);

            int[] suggests = { 21200004, 21200005, 21200006 };
            int[] generalType = { 1230000001, 1230000002, 1230000005 };

            bool find = false;
            for (int n = 0; n < generalType.Length; ++n)
            {
                if (generalType[n] == data.GeneralData.BasicData.GeneralType)
                {
                    Suggest.Text = string.Empty;
                    find = true;
                    break;
                }
            }
            if (find == false)
            {
                Suggest.Text = string.Empty;
            }
        }
		// First leg: the letter moves in local space to y 1000 over one second.
		iTween.MoveTo(Letter.gameObject, 
					iTween.Hash("position", new Vector3(0, 1000, Letter.localPosition.z), 
								"time", 1, 
								"easetype", iTween.EaseType.easeInOutSine, 
								"islocal", true), 
								null, delegate(){
					// Before the second leg, the letter is snapped to 1000 above the panel in
					// world space, offset by -6 on z, and counter-rotated by the panel's local
					// Euler angles.
					Letter.transform.position = transform.position + new Vector3(0, 1000, -6);
					Vector3 lastEuler = transform.localRotation.eulerAngles;
					Letter.transform.Rotate(-lastEuler);
					// Second leg: a one-second world-space move to the panel's position, keeping
					// the -6 z offset.
					iTween.MoveTo(Letter.gameObject, 
						iTween.Hash("position", transform.position + new Vector3(0, 0, -6), 
									"time", 1, 
									"easetype", iTween.EaseType.easeInOutSine
									), null, delegate(){
							
						// A new copy of the stamp animation runs on the Stamp sprite. Its
						// completion callback reveals the close button.
						StampAni stamp = (StampAni)Instantiate(StampAnimation);
                        stamp.Stamp(Stamp, 0.5f, delegate()
                        {
                            CloseBtn.Hide(false);

                            //教学
                            if (Singleton<Globals>.Instance.MTeachManager != null)
                            {
                                // Reports this object's name to the teaching manager once the
                                // close button is visible.
                                Singleton<Globals>.Instance.MTeachManager.NewOpenWindowEvent(name);
                            }
                        });				
					});

		});

	}

	private void CloseBtnEvent(ref POINTER_INFO ptr)
	{
		// Only a tap closes the panel, destroying the whole object.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Destroy(gameObject);
		}
	}
}
