/*
 * Runs a port investment window: it binds the investment panel's child widgets, fills them from
 * the current sea area's port data and the player's money, and lets the player pick an amount in
 * steps of 100 before a confirmation dialog opens. Awake calls InitInfo once to find widgets and
 * hook delegates, and UpdateData then refreshes texts, rebuilds the investor list and enables or
 * disables the controls. The slider and the text field both write the shared _moneyInvest, which
 * the invest button later hands to the dialog.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GUIPortInvest : GUIWindowForm {

    /// <summary>
    /// Stored in each button's Data so a single handler, ButtonUpDelegate, can tell the buttons
    /// apart.
    /// </summary>
    public enum EButtonType {
        btnClose = 0,
        btnReturn = 1,
        btnInvest = 2,
    }

    /// <summary>
    /// Holds one row per investor and is cleared and rebuilt on each UpdateData call.
    /// </summary>
    public UIScrollList ScrollList;
    public GameObject InvestPanelMain;
    /// <summary>
    /// Template text that is cloned once for every investor row.
    /// </summary>
    public SpriteText InvestPanelText;
	
	private Transform _mPortInvestUI;
	private SpriteText TextPortName;
	private SpriteText TextPortInfo;
	private SpriteText TextShengwang;
	private SpriteText TextFlourish;
	private SpriteText TextMoney;
	private SpriteText TextInvest;
	private UIProgressBar ProgressBarCamp;
	private SpriteText TextAlliance;
	private SpriteText TextAxis;
	private PackedSprite PackedZhongli;
	private SpriteText TextZhongli;
	private SpriteText TextInvestInfo;
	private UISlider SliderInvest;
	private UIButton ButtonInvest;
	private UITextField TextField;
	private SpriteText TextFieldShow;
    /// <summary>
    /// Amount the player has chosen; the slider and text handlers keep it a multiple of 100, and it
    /// is sent with the invest dialog.
    /// </summary>
    private int _moneyInvest = 0;
    /// <summary>
    /// Recomputed by UpdateData from the player's money and used to lock or unlock the investment
    /// controls.
    /// </summary>
    private bool isCanInvest = true;
    /// <summary>
    /// Raised only while InputCommitDelegate moves the slider, so SliderDelegate returns early and
    /// does not replace the typed amount.
    /// </summary>
    private bool isTextInput = false;

    protected override void Awake() {
        base.Awake();
        // Outside play mode the widget lookups and delegate hookups are skipped.
        if (!Application.isPlaying) {
            return;
        }
        InitInfo();
    }

    //第一次加载资源时调用的方法
    public override void InitializeGUI() {
        // Makes repeated calls no-ops once the window has been set up.
        if (_mIsLoaded) {
            return;
        }
        _mIsLoaded = true;

        _mPortInvestUI = gameObject.transform;
        // Parents the window under the GUI camera and places it 800 units ahead on z.
        _mPortInvestUI.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mPortInvestUI.localPosition = new Vector3(0, 0, 800);

		GUILevel = 5;
    }

    public void InitInfo() {
        GameObject container = new GameObject("Container");
        GameObject config1 = InvestPanelMain;

        // Each widget is found by child name under InvestPanelMain; if a child is renamed,
        // FindChild returns null and the GetComponent call that follows fails.
        TextPortName = config1.transform.FindChild("SpriteTextPortName").GetComponent(typeof(SpriteText)) as SpriteText;
        TextPortInfo = config1.transform.FindChild("SpriteTextPortInfo").GetComponent(typeof(SpriteText)) as SpriteText;
        TextShengwang = config1.transform.FindChild("SpriteTextShengwang").GetComponent(typeof(SpriteText)) as SpriteText;
        TextFlourish = config1.transform.FindChild("SpriteTextFlourish").GetComponent(typeof(SpriteText)) as SpriteText;
        TextMoney = config1.transform.FindChild("SpriteTextMoney").GetComponent(typeof(SpriteText)) as SpriteText;
        TextInvest = config1.transform.FindChild("SpriteTextInvest").GetComponent(typeof(SpriteText)) as SpriteText;
        ProgressBarCamp = config1.transform.FindChild("ProgressBar2").GetComponent(typeof(UIProgressBar)) as UIProgressBar;
        // The camp labels and the marker sprite sit under the progress bar, and the marker's label
        // sits under the marker.
        TextAlliance = config1.transform.FindChild("ProgressBar2").FindChild("SpriteTextAlliance").GetComponent(typeof(SpriteText)) as SpriteText;
        TextAxis = config1.transform.FindChild("ProgressBar2").FindChild("SpriteTextAxis").GetComponent(typeof(SpriteText)) as SpriteText;
        PackedZhongli = config1.transform.FindChild("ProgressBar2").FindChild("PackedSprite4").GetComponent(typeof(PackedSprite)) as PackedSprite;
        TextZhongli = config1.transform.FindChild("ProgressBar2").FindChild("PackedSprite4").FindChild("SpriteTextZhongli").GetComponent(typeof(SpriteText)) as SpriteText;
        
        TextInvestInfo = config1.transform.FindChild("SpriteTextInvestInfo").GetComponent(typeof(SpriteText)) as SpriteText;
        SliderInvest = config1.transform.FindChild("Slider1").GetComponent(typeof(UISlider)) as UISlider;
        SliderInvest.Value = 0.0f;
        ButtonInvest = config1.transform.FindChild("Button1Invest").GetComponent(typeof(UIButton)) as UIButton;
        TextField = config1.transform.FindChild("TextField1").GetComponent(typeof(UITextField)) as UITextField;
        // Together the commit and focus handlers switch between the editable field text and the
        // TextFieldShow overlay.
        TextField.SetCommitDelegate(InputCommitDelegate);
        TextField.SetFocusDelegate(TextFieldFocusDelegate);
        TextField.Text = string.Empty;
        TextFieldShow = config1.transform.FindChild("TextField1").FindChild("control_textShow").GetComponent(typeof(SpriteText)) as SpriteText;
        // The overlay starts hidden, holding the default amount of 100.
        TextFieldShow.gameObject.active = false;
        TextFieldShow.Text = "100";
        TextAlliance.Text = GUIFontColor.NewColorWhite + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400008);
        TextAxis.Text = GUIFontColor.NewColorWhite + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400010);
        TextZhongli.Text = GUIFontColor.NewColorWhite + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400009);
        TextInvestInfo.Text = GUIFontColor.NewColor2H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400015);
        ButtonInvest.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400017);
        ButtonInvest.spriteText.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor11H));
        ButtonInvest.spriteText.characterSize = 24f;
        // The invest and close buttons share ButtonUpDelegate and are told apart by their Data
        // value.
        ButtonInvest.Data = EButtonType.btnInvest;
		ButtonInvest.SetValueChangedDelegate(ButtonUpDelegate);
        SliderInvest.SetValueChangedDelegate(SliderDelegate);
		
		_mCloseBtn.Data = EButtonType.btnClose;
		_mCloseBtn.SetValueChangedDelegate(ButtonUpDelegate);
    }

    /// <summary>
    /// Needs InitInfo to have run first, since it writes into the widgets that InitInfo found.
    /// </summary>
    public void UpdateData() {
        TextPortName.Text = GUIFontColor.NewColorWhite + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400002) +
                Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.BasicData.PortName;
        string camp = Singleton<Globals>.Instance.MDataTableManager.GetWordText(Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.InvestArrayData.PortCampID);
        int flourishLevel = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.FlourishData.FlourishLevel;
        long flourishValue = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.FlourishData.FlourishValue;
        TextPortInfo.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400003) + camp + "\n" + 
                Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400004) + flourishLevel + "\n" + 
                Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400005) + flourishValue;
        long axisReputation = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.InvestArrayData.AllianceReputation;
        long allianceReputation = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.InvestArrayData.AxisReputation;
        TextShengwang.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400006) + axisReputation + "  " +  Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400007) + allianceReputation;
        // Sets the camp bar fill and marker position from the two reputation totals.
        ControlProgressBar(axisReputation, allianceReputation);
        // The preview starts at 1, the value the input handlers compute for the default amount of
        // 100 (100 / 100).
        TextFlourish.Text = GUIFontColor.NewColor7H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400005) + "1";
        TextMoney.Text = GUIFontColor.NewColor6H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400013);
        long roleInvest = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.InvestArrayData.rolePortInvest.RoleInvest;
        int roleInfluence = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.InvestArrayData.rolePortInvest.RoleInfluence;
        long roleReputation = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.InvestArrayData.rolePortInvest.RoleReputation;
        TextInvest.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400011) + roleInvest + "  " + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400028) + roleReputation + "  " 
                + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400012) + roleInfluence;
        List<PortInvestArrayData.AllPortInvest> listAllPortInvest = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.InvestArrayData.listAllPortInvest;
        
		// The list is cleared first so that calling this again does not duplicate rows.
		ScrollList.ClearList(true);
        foreach (PortInvestArrayData.AllPortInvest allPortInvest in listAllPortInvest) {
            StringBuilder sb = new StringBuilder(string.Empty);
            // Investors whose money is zero or negative get no row.
            if (allPortInvest.money <= 0)
                continue;
            // Camp 1 gets one colour and every other camp another; the CampID itself also serves
            // as the word id for the camp name.
            if (allPortInvest.CampID == 1) {
                sb.Append(GUIFontColor.NewColor3H+ "[");
                sb.Append(Singleton<Globals>.Instance.MDataTableManager.GetWordText(allPortInvest.CampID));
                sb.Append("]");
            }
            else {
                sb.Append(GUIFontColor.NewColor4H + "[");
                sb.Append(Singleton<Globals>.Instance.MDataTableManager.GetWordText(allPortInvest.CampID));
                sb.Append("]");
            }
            sb.Append(GUIFontColor.NewColor1H + " [");
            sb.Append(allPortInvest.RoleName);
            sb.Append("] ");
            // The looked-up format text receives four arguments in order: money, influence, camp
            // name and flourish.
            string invest = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400019), allPortInvest.money, allPortInvest.Influence, Singleton<Globals>.Instance.MDataTableManager.GetWordText(allPortInvest.CampID), allPortInvest.Flourish);
            sb.Append(invest);
            sb.Append("。");
            // Every row is a new container holding a clone of the template, anchored middle-left
            // at x = -430.
            GameObject container2 = new GameObject("ContainerText");
            UIListItemContainer listItem = container2.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
            SpriteText text1 = Instantiate(InvestPanelText) as SpriteText;
            text1.Anchor = SpriteText.Anchor_Pos.Middle_Left;
            text1.SetCharacterSize(21);
            text1.Text = sb.ToString();
            text1.transform.localPosition = new Vector3(-430, 0, 0);
            listItem.MakeChild(text1.gameObject);
            this.ScrollList.AddItem(listItem);
        }
        ScrollList.ScrollToItem(0, 0);//滚动到最上面

        isCanInvest = true;
        // 100 is the smallest investment step, so any balance below it locks the controls.
        if (Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Money < 100) { //如果银币不够,不能投
            isCanInvest = false;
        }
        // The knob collider, the field collider and the button are all disabled, and the field is
        // set to 100 so it shows the minimum step.
        if (!isCanInvest) {//控制按钮不响应,不运行投资。滑块按钮也是
            SliderInvest.GetKnob().collider.enabled = false;
            TextInvestInfo.Text = GUIFontColor.NewColor2H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400027);
            ButtonInvest.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            TextField.Text = "100";
            TextField.collider.enabled = false;
        } else {
            SliderInvest.GetKnob().collider.enabled = true;
            TextInvestInfo.Text = GUIFontColor.NewColor2H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400015);
            ButtonInvest.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            TextField.collider.enabled = true;
        }
        // The overlay and slider are reset whatever the balance is, so the window always opens at
        // the minimum position.
        TextFieldShow.Text = "100";
        SliderInvest.Value = 0.0f;
        // The knob handler is attached only when a knob exists.
        if (null != SliderInvest.GetKnob()) {
            SliderInvest.GetKnob().SetInputDelegate(KnobInputDelegate);
        }
    }
    //进度条及珍珠  allianceReputation：联盟的声望  axisReputation：轴心的声望
    public void ControlProgressBar(long allianceReputation, long axisReputation) {
        float value = 0;
        // When the sum of both values is zero the bar stays empty. This keeps the division from
        // ever running with a zero sum.
        if (allianceReputation + axisReputation == 0) {
            value = 0;
        } else {
            value = (float)allianceReputation / (float)(allianceReputation + axisReputation);
            // Negative totals can push the ratio out of range: 150 and -50 give 1.5, which is cut
            // to 1, and -50 and 100 give -1, which is raised to 0.
            if (value < 0) {
                value = 0;
            }
            if (value > 1) {
                value = 1;
            }
        }
        ProgressBarCamp.Value = value;
        //进度条珍珠从-226.6 到 226.7
        Vector3 startPos = new Vector3(-226.6f, 0, -0.01f);
        Vector3 endPos = new Vector3(226.7f, 0, -0.01f);
        // The marker is placed along the bar in proportion to the same value that fills it.
        Vector3 trans = Vector3.Lerp(startPos, endPos, value);
        PackedZhongli.transform.localPosition = trans;
    }

    //直接value的输入
    public void InputCommitDelegate(IKeyFocusable obj) {
        Debug.Log("input commit delegate  " + TextField.text);
        //限定输入为100的倍数，且不超过银币数
        int value = 0;
        // If the text is not a number, TryParse leaves value at 0, so the amount becomes 0.
        int.TryParse(TextField.text, out value);
        int maxValue = Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Money;
        if (value < 0) {
            value = 0;
        } else if (value > maxValue) {
            value = maxValue;
        }
        // Rounds down to a multiple of 100 after clamping to the balance: with 950 money, an input
        // of 5000 becomes 950 and then 900, and an input of 1250 (with enough money) becomes 1200.
        _moneyInvest = (int)(value / 100.0d) * 100;
        isTextInput = true;
        // The slider is moved to match the typed amount while isTextInput is raised.
        SliderInvest.Value = (float)_moneyInvest / (float)Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Money;
        // Hides the raw typed text and shows the rounded amount in the overlay.
        TextField.spriteText.gameObject.active = false;
        TextFieldShow.gameObject.active = true;
        TextFieldShow.Text = _moneyInvest + string.Empty;
        // Influence preview is one point per 100 invested, so 1200 gives 12.
        int roleInfluence = _moneyInvest / 100;
        TextFlourish.Text = GUIFontColor.NewColor7H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400005) + roleInfluence;
        isTextInput = false;
    }

    /// <summary>
    /// On focus the editable text is shown again, seeded with the overlay's current amount, and the
    /// overlay is hidden.
    /// </summary>
    public void TextFieldFocusDelegate(UITextField tf) {
        TextField.spriteText.gameObject.active = true;
        TextField.Text = TextFieldShow.text;
        TextFieldShow.gameObject.active = false;
    }

    public void SliderDelegate(IUIObject obj) {
        Debug.Log("slider delegate");
        if (isTextInput) {
            return;
        }
        UISlider slider = obj as UISlider;
        int maxValue = Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Money;
        // Maps the slider onto 100..money in steps of 100. Example with 1050 money: Value 0.5
        // gives floor(950 × 0.5 / 100) = 4, so 4 × 100 + 100 = 500; Value 1 gives floor(9.5) = 9,
        // so 1000; Value 0 gives 100.
        _moneyInvest = Mathf.FloorToInt((maxValue - 100) * slider.Value / 100f) * 100 + 100;
        // With a balance of 100 or more the formula never goes above it; this only lowers the
        // result when the balance is under 100, for example 60 money at Value 0 gives 100 and then
        // 0.
        if (_moneyInvest > maxValue) {
            _moneyInvest -= 100;
        }
        TextField.spriteText.gameObject.active = false;
        TextFieldShow.gameObject.active = true;
        TextFieldShow.Text = _moneyInvest + string.Empty;
        int roleInfluence = _moneyInvest / 100;
        TextFlourish.Text = GUIFontColor.NewColor7H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(22400005) + roleInfluence;
    }
    
    /// <summary>
    /// List scrolling is turned off while the knob is pressed, so dragging the knob does not scroll
    /// the list, and turned back on by a tap, a release or a release off the knob.
    /// </summary>
    public void KnobInputDelegate(ref POINTER_INFO ptr) {
        UIButton btn = (UIButton)ptr.targetObj;
        if (btn == null)
            return;

        switch (ptr.evt) {
            case POINTER_INFO.INPUT_EVENT.PRESS: {
                    ScrollList.controlIsEnabled = false;
                }
                break;

            case POINTER_INFO.INPUT_EVENT.TAP: {
                    ScrollList.controlIsEnabled = true;
                }
                break;

            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF: {
                    ScrollList.controlIsEnabled = true;
                }
                break;
        }
    }

    public void ButtonUpDelegate(IUIObject obj) {
        UIButton btn = obj as UIButton;
        // The cast relies on every button wired to this handler having an EButtonType in Data.
        EButtonType type = (EButtonType)btn.Data;
        switch (type) {
            case EButtonType.btnClose:
                Close(true);
                break;
            // The OK/Cancel dialog receives the port name and the current _moneyInvest.
            case EButtonType.btnInvest:
                //创建对话框后传两个参数,一是港口名,二是投资金额
                Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(
                    delegate(GUIDialog gui) {
                        gui.SetDialogType(EDialogType.PORT_INVEST,
                            Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.BasicData.PortName, _moneyInvest);
                    },
                    EDialogStyle.DialogOkCancel, null);
                break;
        }
    }
}
