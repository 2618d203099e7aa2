/*
 * Runs a currency exchange window that shows a filling result bar after each exchange.
 * InitializeGUI runs once: it attaches the window to the GUI camera, wires the buttons and hides
 * every result cell. UpdateData then picks one of three slider cells from the ratio of extra to
 * base money and starts the fill. Update advances that slider until it is full, which chains
 * OnSliderFinshed, the point's scale animation, OnPointFinshed and, when there is a bonus, the
 * tips animation ending in OnTipsFinshed. Both exchange buttons check the same pending-count field
 * on the shared exchange data and refuse a new request while it is nonzero.
 */
using UnityEngine;
using System;

public class GUIIngotEx : GUIWindowForm
{
    public UIButton mExChangeBtn;
    public UIButton ExChangesBtn;
    /// <summary>
    /// Cells by result: 0 for a ratio below 0.5, 1 above 0.5 and 2 for exactly 0.5. UpdateData
    /// indexes all three, so the array needs at least three entries.
    /// </summary>
    public UISlider[] exChangePicSlider;
    /// <summary>
    /// The cell chosen by the last UpdateData. It stays null until then, which keeps Update idle.
    /// </summary>
    UISlider mExChangePicSlider;
    GameObject mExChangePoint;
    public GameObject mExChangeTips;
    public SpriteText mLeftTimesLable;
    public SpriteText mTipsLable;
    public SpriteText mVipLimitLable;

    /// <summary>
    /// True only from UpdateData until the slider reaches 1.
    /// </summary>
    bool mSliderCanUpdate = false;
    /// <summary>
    /// Keeps OnExTipsClick from hiding the tips while they scale in. It is set false when the tips
    /// appear and true in OnTipsFinshed.
    /// </summary>
    bool TipsAinIsFinshed = false;
    protected void Awake()
    {
        base.Awake();
    }
    protected override void Update()
    {
        base.Update();
        if (mExChangePicSlider != null && mSliderCanUpdate)
        {
            // Fills at two units per second, so going from 0 to 1 takes about half a second,
            // roughly 30 frames at 60 frames per second.
            mExChangePicSlider.Value = mExChangePicSlider.Value + Time.deltaTime*2;
            // Reaching or passing 1 clears the fill flag through OnSliderFinshed, so this fires
            // once per UpdateData.
            if (mExChangePicSlider.Value >= 1.0f)
            {
                OnSliderFinshed();
            }
        }
    }
    //从预置中得到引用
    public override void InitializeGUI()
    {
        // Later calls return at once, so buttons are never wired twice.
        if (_mIsLoaded) return;
        _mIsLoaded = true;

        transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        transform.localPosition = new Vector3(0, 0, 10);
        GUILevel = 10;

        //获得关闭按钮
        UIButton closeBtn = transform.FindChild("FormRoot/UICloseBtn").GetComponent<UIButton>();
        closeBtn.SetValueChangedDelegate(OnClose);

        if (mExChangeBtn != null)
        {
            mExChangeBtn.SetValueChangedDelegate(OnExChange);
        }

        //VIP4才可以使用一键兑换
        if (ExChangesBtn != null)
        {
            // The VIP level is read only at first initialization. Below level 4 the multi-exchange
            // button is hidden and never gets its delegate. mVipLimitLable must be assigned
            // whenever ExChangesBtn is.
            if (Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData.Level < 4)
            {
                ExChangesBtn.gameObject.SetActiveRecursively(false);
                mVipLimitLable.gameObject.SetActiveRecursively(true);
            }
            else
            {
                ExChangesBtn.gameObject.SetActiveRecursively(true);
                mVipLimitLable.gameObject.SetActiveRecursively(false);
                ExChangesBtn.SetValueChangedDelegate(OnExChanges);
            }
        }

        //隐藏图片格子
        for (int i = 0; i < exChangePicSlider.Length; i++)
        {
            // Cells start hidden; only UpdateData reveals one.
            exChangePicSlider[i].gameObject.SetActiveRecursively(false);
        }

        //隐藏元宝解说
        if (mExChangeTips != null)
        {
            UIButton tipsSprite = mExChangeTips.GetComponent<UIButton>();
            // The tips object is itself a button, so tapping it hides it through OnExTipsClick.
            tipsSprite.SetValueChangedDelegate(OnExTipsClick);
            mExChangeTips.SetActiveRecursively(false);
        }

        if (mLeftTimesLable != null)
        {
            // Remaining exchanges are exchangeMaxNumber minus exchangedNumber, e.g. 10 and 3 give
            // 7, placed into a localized format string. OnSliderFinshed refreshes the same text.
            mLeftTimesLable.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23800008),
                                                 (Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.exchangeMaxNumber -
                                                  Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.exchangedNumber)); 
        }
    }

    //显示数据
    public void UpdateData()
    {
        //隐藏图片格子
        for (int i = 0; i < exChangePicSlider.Length; i++)
        {
            exChangePicSlider[i].gameObject.SetActiveRecursively(false);
        }

        // The integer fields are cast to float so the ratio keeps its fraction. For example, 50
        // over 100 gives 0.5 and selects cell 2, while 30 over 100 gives 0.3 and selects cell 0.
        float rate = (float)Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.extraGetMoney / 
                        (float)Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.getMoney;

        int r = UnityEngine.Random.Range(0, 2);
        int offset = 0;
        if (rate < 0.5f)
        {
            mExChangePicSlider = exChangePicSlider[0];
            offset = -100;
        }
        else if (rate > 0.5f)
        {
            mExChangePicSlider = exChangePicSlider[1];
            offset = 100;
        }
        else
        {
            mExChangePicSlider = exChangePicSlider[2];
            offset = 0;
        }

        mExChangePicSlider.transform.localPosition = new Vector3(mExChangePicSlider.transform.localPosition.x, 0, mExChangePicSlider.transform.localPosition.z);

        mExChangePicSlider.gameObject.SetActiveRecursively(true);
        // Restarting at 0 with the fill flag set makes Update animate the bar again from empty.
        mExChangePicSlider.Value = 0;
        
        mSliderCanUpdate = true;

        // The marker under the chosen cell stays hidden until the bar is full.
        mExChangePoint = mExChangePicSlider.transform.FindChild("ExChangePoint").gameObject;
        if (mExChangePoint != null)
        {
            mExChangePoint.SetActiveRecursively(false);
        }

        if (mExChangeTips != null)
        {
            mExChangeTips.SetActiveRecursively(false);
        }
    }
    protected void OnDestroy()
    { 
        base.OnDestroy();
    }
    void OnExChange(IUIObject obj)
    {

        UIButton tipsSprite = (UIButton)obj;
        //检查防连击
        if (Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.curExchangeTimes != 0)
        {
            return;
        }

        // The count set here is also the amount passed to the request below.
        Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.curExchangeTimes = 1;

        // If the exchange dialog has not been marked don't-show-again, only the exchange info is
        // requested. Otherwise the exchange request goes out directly.
        if (!GUIDialog.IsPopTipsDontShowAgain(EDialogType.INGOT_EXCHANGE))
        {
            NetSender.Instance.RequestIngotExchangeGetExchangeInfo(1);
        }
        else
        {
            NetSender.Instance.RequestIngotExchangeExchange(1);
        }
    }
    private void OnExTipsClick(IUIObject obj)
    {
        // Taps during the tips' scale-in are ignored.
        if (!TipsAinIsFinshed) return;
        UIButton tipsSprite = (UIButton)obj;
        if (tipsSprite != null)
            tipsSprite.gameObject.SetActiveRecursively(false);
    }
    void OnExChanges(IUIObject obj)
    {
        UIButton tipsSprite = (UIButton)obj;
        //检查防连击
        if (Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.curExchangeTimes != 0)
        {
            return;
        }

        // Same guard and flow as OnExChange, with a count of 10.
        Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.curExchangeTimes = 10;

        if (!GUIDialog.IsPopTipsDontShowAgain(EDialogType.INGOT_EXCHANGE))
        {
            NetSender.Instance.RequestIngotExchangeGetExchangeInfo(10);
        }
        else
        {
            NetSender.Instance.RequestIngotExchangeExchange(10);
        }
    }
    public void OnSliderFinshed()
    {
        mSliderCanUpdate = false;
        if (mExChangePoint!=null)
        {
            mExChangePoint.SetActiveRecursively(true);
            // The marker shrinks from ten times to normal size over 0.3 seconds, and then
            // OnPointFinshed shows the outcome.
            AnimateScale.Do(mExChangePoint, EZAnimation.ANIM_MODE.FromTo, new Vector3(10, 10, 10), new Vector3(1, 1, 1), EZAnimation.linear, 0.3f, 0, null, OnPointFinshed);
        }

        if (mLeftTimesLable != null)
        {
            mLeftTimesLable.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23800008), 
                                                 (Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.exchangeMaxNumber -
                                                  Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.exchangedNumber)); 
        }
    }
    public void OnPointFinshed(EZAnimation anim)
    {
        // Recomputes the ratio from the same data UpdateData used. Any positive extra money counts
        // as a bonus.
        float rate = (float)Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.extraGetMoney /
                         (float)Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.getMoney;

        if (rate > 0)
        {
            if (mExChangeTips != null && mTipsLable != null)
            {
                // Cleared before the animation so taps cannot close the tips until OnTipsFinshed
                // runs.
                TipsAinIsFinshed = false;
                mExChangeTips.SetActiveRecursively(true);
                // The first value is the total received, base plus extra (100 plus 30 gives 130).
                // The second value is the extra alone.
                mTipsLable.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23800014), 
                                                (Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.getMoney +
                                                Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.extraGetMoney), 
                                                Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.extraGetMoney);
                // The tips pop in from zero scale over 0.1 seconds.
                AnimateScale.Do(mExChangeTips, EZAnimation.ANIM_MODE.FromTo, new Vector3(0, 0, 0), new Vector3(1, 1, 1), EZAnimation.linear, 0.1f, 0, null, OnTipsFinshed);
            }
        }
        else
        {
            // With no extra money, a green tooltip that hides itself after two seconds reports the
            // ingots spent and the money received.
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>(gui => {
                gui.IsAutoHide = true;
                gui.Duration = 2.0f;
                string tip = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23800002),
                                                                Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.consumeIngot,
                                                                Singleton<Globals>.Instance.MGUIDataManager.mIngotExData.getMoney);
                gui.ShowTips(typeof(SimpleTipsContent),
                             Vector3.zero,
                             Vector2.zero,
                             new object[] { GUIFontColor.PureGreen + tip });
            });
        }
    }
    public void OnTipsFinshed(EZAnimation anim)
    {
        // From now on OnExTipsClick may hide the tips.
        TipsAinIsFinshed = true;
        Debug.Log("------------------------------------------------ = ");
    }
}
