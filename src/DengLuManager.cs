/*
 * Fills a daily login reward panel from the new-player package data and turns a claim click into a
 * network request. UpdataView activates the window root two levels above this object and writes
 * the localized label text. It then walks loginDayList alongside the mDayList button objects,
 * setting each day's reward text and icon animation and putting its button into a claimed,
 * claimable or pending state. Clicking a claimable button sends its stored day number to the
 * server and destroys that same window root through CloseWindow.
 */
using UnityEngine;
using System.Collections.Generic;



public class DengLuManager : MonoBehaviour {

    /// <summary>
    /// Effect sprite that is slid horizontally to the claimable day's button column and played,
    /// when it is not null.
    /// </summary>
    public PackedSprite packedEffect;

    public SpriteText mLable22200006;
    public SpriteText mLable22200007; //已经确访问{0}天
    public SpriteText mLable22200008;
    public SpriteText mLable22200009; //每天领取奖励
    public SpriteText mLable22200010;
    public SpriteText mLable22200011;
    public SpriteText mLable22200012;

    /// <summary>
    /// Day button objects in display order. Index i is paired with loginDayList[i], so this list
    /// needs at least as many entries as that one. Each object needs the children Icon (with Txt
    /// below it), Button1 and Lable, and may have Cover.
    /// </summary>
    public List<GameObject> mDayList = new List<GameObject>();

    /// <summary>
    /// Word table IDs read through GetWordText for the matching mLable fields. 22200013 to 22200015
    /// supply the claimed, claim and pending button captions.
    /// </summary>
    private int mDesId22200006 = 22200006;
    private int mDesId22200007 = 22200007;
    private int mDesId22200008 = 22200008;
    private int mDesId22200009 = 22200009;
    private int mDesId22200010 = 22200010;
    private int mDesId22200011 = 22200011;
    private int mDesId22200012 = 22200012;
    private int mDesId22200013 = 22200013;
	//22200014	领取礼物
	
	private int mDesId22200014 = 22200014;
	private int mDesId22200015 = 22200015;
	
		

	
	
    /// <summary>
    /// Word IDs for the reward-name prefix, chosen by itemTypeId 10, 13 and 16 in that order.
    /// </summary>
    private int mDesId20000009 = 20000009; // 金币
    private int mDesId10810243 = 10810261; // 石油
    private int mDesId10810246 = 20000010; // 钻石
	
    



    void Start () 
    {
	
	}



    public void UpdataView()
    {

		

		packedEffect = null;

        // The grandparent is the window root. CloseWindow destroys the same object, so both places
        // must use the same depth.
        gameObject.transform.parent.parent.gameObject.SetActiveRecursively(true);

        // curDay is one-based. With curDay = 3, indexes 0 and 1 count as claimed, index 2 is
        // claimable, and index 3 onward is pending.
        int curDay = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginPackageReceiveDay;
        List<LoginDayData> loginDayList = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginDayList;

        if (mLable22200006 != null)
        {
            mLable22200006.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200006);
        }
        if (mLable22200007 != null)
        {
            // curDay fills the {0} slot of the localized format, and the text is prefixed with the
            // BloodRed color tag.
            mLable22200007.Text = GUIFontColor.BloodRed + string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200007), curDay);
        }
        if (mLable22200008 != null)
        {
            mLable22200008.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200008);
        }
        if (mLable22200009 != null)
        {
            mLable22200009.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200009);
        }
        if (mLable22200010 != null)
        {
            mLable22200010.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200010);
        }
        if (mLable22200011 != null)
        {
            mLable22200011.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200011);
        }
        if (mLable22200012 != null)
        {
            mLable22200012.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200012);
        }

        for (int i = 0; i < loginDayList.Count; ++i)
        {
            GameObject loginBtn = mDayList[i];
            PackedSprite prizeIcon = loginBtn.transform.FindChild("Icon").GetComponent<PackedSprite>();
            SpriteText prizeTxt = prizeIcon.gameObject.transform.FindChild("Txt").GetComponent<SpriteText>();
            // itemTypeId picks the reward name and the icon animation. Any other value leaves Txt
            // and Icon as the prefab set them. The text reads as the name, a space, then the
            // count.
            if (loginDayList[i].itemTypeId == 10)    //金币 钻石 弹药 石油
            {
                prizeTxt.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId20000009) + " " + loginDayList[i].itemCount;
                prizeIcon.PlayAnim("money");
            }
            else if (loginDayList[i].itemTypeId == 13)
            {
                prizeTxt.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId10810243) + " " + loginDayList[i].itemCount;
                prizeIcon.PlayAnim("oil");
            }
            else if (loginDayList[i].itemTypeId == 16)
            {
                prizeTxt.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId10810246) + " " + loginDayList[i].itemCount;
                prizeIcon.PlayAnim("diamond");
            }

            UIButton button = loginBtn.transform.FindChild("Button1").GetComponent<UIButton>();
            // Registered on every day's button. Claimed and pending buttons are disabled, and only
            // claimable ones get Data for the handler.
            button.SetValueChangedDelegate(OnButtonClick);

            if (i < curDay - 1)  //已领取
            {
                // A past day that sits in the last button slot is treated as still claimable. It
                // gets the claim caption, the green label, Data and the effect instead of the
                // disabled claimed state.
                if (i == mDayList.Count - 1)
                {
					button.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200014);
					SpriteText sprite = loginBtn.transform.FindChild("Lable").gameObject.GetComponent<SpriteText>();
					sprite.SetColor(new Color(0, 1, 0, 1));
                    // OnButtonClick casts Data back to int, so Data must hold an int day number.
                    button.Data = curDay;
					
					//按钮特效
					Transform  coverTran = loginBtn.transform.FindChild("Cover");
					// Cover is optional. When it is present, it is deactivated together with its
					// children.
					if (coverTran!=null)
					{
						loginBtn.transform.FindChild("Cover").gameObject.SetActiveRecursively(false);
					}
					
					if(packedEffect!=null)
					{
						// Only x changes, taken from the button's parent so the effect sits over
						// this day's column. y and z keep their current values.
						packedEffect.gameObject.transform.localPosition = new Vector3(button.gameObject.transform.parent.localPosition.x,packedEffect.gameObject.transform.localPosition.y,packedEffect.gameObject.transform.localPosition.z);
						packedEffect.PlayAnim(0);
					}
					
                }
                else
                {
                    button.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200013);
                    button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                }
            }
            else if (i == curDay - 1)  //领取
            {
				
                // The current day gets the same claim setup as the last-slot case above: the claim
                // caption, the green label, the day number in Data and the cover hidden.
                button.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200014);
				SpriteText sprite = loginBtn.transform.FindChild("Lable").gameObject.GetComponent<SpriteText>();
				sprite.SetColor(new Color(0, 1, 0, 1));
                button.Data = curDay;
				
				//按钮特效
				Transform covertran = (loginBtn.transform.FindChild("Cover"));
				if (covertran!=null)
				{
					covertran.gameObject.SetActiveRecursively(false);
				}
				
				if(packedEffect!=null)
				{
					packedEffect.gameObject.transform.localPosition = new Vector3(button.gameObject.transform.parent.localPosition.x,packedEffect.gameObject.transform.localPosition.y,packedEffect.gameObject.transform.localPosition.z);
					packedEffect.PlayAnim(0);
				}
			
            }
            else   //未领取
            {
                // Days after curDay show the pending caption and stay disabled.
                button.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(mDesId22200015);
                button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
        }
    }

    void OnButtonClick(IUIObject obj)
    {
        UIButton _btn = (UIButton)obj;
        // Data was set to curDay, so the request names the day being claimed, not the button
        // index.
        int _mCurrDay = (int)_btn.Data;
        NetSender.Instance.RequestReceiveLoginPackage(_mCurrDay);
        // The window is destroyed right after sending, so no server reply is waited for here.
        CloseWindow();
        Debug.Log("------------------------qing qiu curDay = " + _mCurrDay);
    }

    void OnClose(IUIObject obj)
    {
        // Same teardown as after a claim, but without sending a request.
        CloseWindow();
    }

    void CloseWindow()
    {
        // Destroys the grandparent root that UpdataView activated, which removes this component
        // with it.
        GameObject.Destroy(gameObject.transform.parent.parent.gameObject);

    }
}
