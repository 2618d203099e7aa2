// Stand-in for part of the EZ GUI library: the controls (AutoSpriteControlBase, ControlBase, UIButton, UICheckButton, UIRadioBtn, UIStateToggleBtn, UITextField, UIProgressBar, UISlider, UIScrollKnob) and UIManager, as plain state driven by the stand-in player's taps.
using System.Collections.Generic;
using UnityEngine;

// How a tap reaches a control, shared by every control class.
static class EZInput
{
    // Input is refused while UIManager.blockInput is set, and by hidden, disabled or inactive
    // controls, and by those whose collider is off (the touch's ray would miss them).
    internal static bool Accepts(Component c, bool hidden, bool enabled)
    {
        if (c == null || hidden || !enabled) return false;
        if (c.gameObject == null || !c.gameObject.activeInHierarchy) return false;
        Collider collider = c.GetComponent<Collider>();
        if (collider != null && !collider.enabled) return false;
        UIManager m = UIManager.Current;
        return m == null || !m.blockInput;
    }

    // A touch on the control: PRESS, then the event that ends it (TAP where the pointer stayed on
    // it, RELEASE where it slid first).
    internal static void Touch(IUIObject target, EZInputDelegate onInput, POINTER_INFO.INPUT_EVENT end)
    {
        POINTER_INFO press = Pointer(target, POINTER_INFO.INPUT_EVENT.PRESS);
        onInput(ref press);
        POINTER_INFO last = Pointer(target, end);
        onInput(ref last);
    }

    internal static POINTER_INFO Pointer(IUIObject target, POINTER_INFO.INPUT_EVENT evt)
    {
        POINTER_INFO ptr = new POINTER_INFO();
        ptr.evt = evt;
        ptr.targetObj = target;
        ptr.active = evt == POINTER_INFO.INPUT_EVENT.PRESS;
        return ptr;
    }
}

public class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
    // The game's build of the library reports every pointer event on every control to these.
    public delegate void MouseTouchPtrListener(POINTER_INFO ptr);

    static readonly List<MouseTouchPtrListener> s_ptrListeners = new List<MouseTouchPtrListener>();

    public static void AddMouseTouchPtrListener(MouseTouchPtrListener listener)
    {
        if (listener != null) s_ptrListeners.Add(listener);
    }

    public static void RemoveMouseTouchPtrListener(MouseTouchPtrListener listener) { s_ptrListeners.Remove(listener); }

    static void NotifyPtrListeners(POINTER_INFO ptr)
    {
        foreach (MouseTouchPtrListener l in s_ptrListeners.ToArray()) l(ptr);
    }

    public string text = "";
    [SerializeField] protected SpriteText m_spriteText;
    public object data;
    [SerializeField] protected bool m_controlIsEnabled = true;
    public bool isDraggable;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    public float delay;

    protected EZInputDelegate inputDelegate;
    protected EZValueChangedDelegate changeDelegate;
    protected EZDragDropDelegate dragDropDelegate;
    bool m_dropHandled;

    // A control takes touches through its collider; the prefab would carry one.
    protected virtual void Awake()
    {
        if (GetComponent<Collider>() == null) gameObject.AddComponent<BoxCollider>();
    }

    public virtual string Text
    {
        get { return m_spriteText != null ? m_spriteText.Text : text; }
        set
        {
            text = value ?? "";
            if (m_spriteText != null) m_spriteText.Text = text;
        }
    }

    // The control's label; made on first use as a child "control_text", as the library does.
    public SpriteText spriteText
    {
        get
        {
            if (m_spriteText == null && gameObject != null)
            {
                GameObject go = new GameObject("control_text");
                go.layer = gameObject.layer;
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                m_spriteText = go.AddComponent<SpriteText>();
                m_spriteText.Text = text;
                if (m_hidden) m_spriteText.Hide(true);
            }
            return m_spriteText;
        }
        set { m_spriteText = value; }
    }

    public object Data
    {
        get { return data; }
        set { data = value; }
    }

    public virtual bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set { m_controlIsEnabled = value; }
    }

    public bool IsDraggable
    {
        get { return isDraggable; }
        set { isDraggable = value; }
    }

    public bool DropHandled
    {
        get { return m_dropHandled; }
        set { m_dropHandled = value; }
    }

    public override void Hide(bool tf)
    {
        base.Hide(tf);
        if (m_spriteText != null) m_spriteText.Hide(tf);
    }

    public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }

    public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }

    public void RemoveInputDelegate(EZInputDelegate del) { inputDelegate -= del; }

    public virtual void SetValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate = del; }

    public virtual void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }

    public virtual void RemoveValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate -= del; }

    public void SetDragDropDelegate(EZDragDropDelegate del) { dragDropDelegate = del; }

    public void AddDragDropDelegate(EZDragDropDelegate del) { dragDropDelegate += del; }

    public void RemoveDragDropDelegate(EZDragDropDelegate del) { dragDropDelegate -= del; }

    protected void FireValueChanged()
    {
        if (changeDelegate != null) changeDelegate(this);
    }

    protected bool AcceptsInput() { return EZInput.Accepts(this, m_hidden, controlIsEnabled); }

    // One pointer event on the control: its input delegates, its own reaction (a tap changes the
    // value and calls the value-changed delegates), the listeners, then the method to invoke.
    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (inputDelegate != null) inputDelegate(ref ptr);
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) OnPressed();
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && OnTapped()) FireValueChanged();
        NotifyPtrListeners(ptr);
        if (ptr.evt == whenToInvoke && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
    }

    // What a press does to the control's state.
    protected virtual void OnPressed() { }

    // What a tap does to the control's value; true when the value-changed delegates are to be called.
    protected virtual bool OnTapped() { return false; }

    // A touch: PRESS, then TAP (a press and release on the control without moving).
    public override void PlayerTap()
    {
        if (AcceptsInput()) EZInput.Touch(this, OnInput, POINTER_INFO.INPUT_EVENT.TAP);
    }

    // A touch that slid: PRESS, then RELEASE.
    public override void PlayerSlide()
    {
        if (AcceptsInput()) EZInput.Touch(this, OnInput, POINTER_INFO.INPUT_EVENT.RELEASE);
    }

    protected string TextPart()
    {
        return "text=" + EZText.Quote(Text);
    }

    protected string EnabledSuffix() { return m_controlIsEnabled ? "" : " disabled"; }

    public override string DescribeState()
    {
        return TextPart() + EnabledSuffix() + HiddenSuffix();
    }
}

public class ControlBase : MonoBehaviour, IUIObject, IWidgetStandIn
{
    public string text = "";
    public object data;
    [SerializeField] protected bool m_controlIsEnabled = true;
    [SerializeField] protected bool m_hidden;
    public bool isDraggable;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    public float delay;

    protected EZInputDelegate inputDelegate;
    protected EZValueChangedDelegate changeDelegate;
    protected EZDragDropDelegate dragDropDelegate;
    bool m_dropHandled;

    public virtual string Text
    {
        get { return text; }
        set { text = value ?? ""; }
    }

    public object Data
    {
        get { return data; }
        set { data = value; }
    }

    public virtual bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set { m_controlIsEnabled = value; }
    }

    public bool IsDraggable
    {
        get { return isDraggable; }
        set { isDraggable = value; }
    }

    public bool DropHandled
    {
        get { return m_dropHandled; }
        set { m_dropHandled = value; }
    }

    public virtual void Hide(bool tf) { m_hidden = tf; }

    public bool IsHidden() { return m_hidden; }

    public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }

    public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }

    public void RemoveInputDelegate(EZInputDelegate del) { inputDelegate -= del; }

    public void SetValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate = del; }

    public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }

    public void RemoveValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate -= del; }

    public void SetDragDropDelegate(EZDragDropDelegate del) { dragDropDelegate = del; }

    public void AddDragDropDelegate(EZDragDropDelegate del) { dragDropDelegate += del; }

    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (inputDelegate != null) inputDelegate(ref ptr);
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && changeDelegate != null) changeDelegate(this);
        if (ptr.evt == whenToInvoke && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
    }

    public virtual string DescribeState()
    {
        string s = text != null && text.Length > 0 ? "text=" + EZText.Quote(text) : "control";
        if (!m_controlIsEnabled) s += " disabled";
        if (m_hidden) s += " hidden";
        return s;
    }

    public virtual void PlayerTap()
    {
        if (EZInput.Accepts(this, m_hidden, controlIsEnabled)) EZInput.Touch(this, OnInput, POINTER_INFO.INPUT_EVENT.TAP);
    }

    public virtual void PlayerType(string t) { }

    public virtual void PlayerSlide()
    {
        if (EZInput.Accepts(this, m_hidden, controlIsEnabled)) EZInput.Touch(this, OnInput, POINTER_INFO.INPUT_EVENT.RELEASE);
    }
}

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE
    {
        NORMAL,
        OVER,
        ACTIVE,
        DISABLED
    }

    // The game's build of the library reports double taps on any button to these.
    static readonly List<EZValueChangedDelegate> s_doubleClickListeners = new List<EZValueChangedDelegate>();

    public static void AddDoubleClickDelegateListener(EZValueChangedDelegate listener)
    {
        if (listener != null) s_doubleClickListeners.Add(listener);
    }

    public static void RemoveDoubleClickDelegateListener(EZValueChangedDelegate listener) { s_doubleClickListeners.Remove(listener); }

    [SerializeField] protected CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;
    public Vector2 AnchorOffset;

    EZValueChangedDelegate m_doubleClickDelegate;

    public CONTROL_STATE controlState { get { return m_ctrlState; } }

    public override bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set { SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
    }

    public bool Enabled
    {
        get { return controlIsEnabled; }
        set { controlIsEnabled = value; }
    }

    // DISABLED turns the button's input off; any other state turns it on.
    public void SetControlState(CONTROL_STATE s)
    {
        m_ctrlState = s;
        m_controlIsEnabled = s != CONTROL_STATE.DISABLED;
        SetState((int)s);
    }

    public void SetDoubleClickDelegate(EZValueChangedDelegate del) { m_doubleClickDelegate = del; }

    public void AddDoubleClickDelegate(EZValueChangedDelegate del) { m_doubleClickDelegate += del; }

    public void RemoveDoubleClickDelegate(EZValueChangedDelegate del) { m_doubleClickDelegate -= del; }

    // Two taps in a row within the double-tap time (not reachable by the stand-in player's single taps).
    public void DoubleTap()
    {
        if (!AcceptsInput()) return;
        if (m_doubleClickDelegate != null) m_doubleClickDelegate(this);
        foreach (EZValueChangedDelegate l in s_doubleClickListeners.ToArray()) l(this);
    }

    protected override void OnPressed() { m_ctrlState = CONTROL_STATE.ACTIVE; }

    protected override bool OnTapped()
    {
        if (m_ctrlState == CONTROL_STATE.ACTIVE) m_ctrlState = CONTROL_STATE.NORMAL;
        return true;
    }

    public override string DescribeState()
    {
        return TextPart() + " state=" + m_ctrlState + HiddenSuffix();
    }
}

// In the game's build of the library a check button is a UIButton (the scripts keep check
// buttons in UIButton variables).
public class UICheckButton : UIButton
{
    [SerializeField] protected bool isChecked;

    public bool Checked
    {
        get { return isChecked; }
        set { isChecked = value; }
    }

    protected override bool OnTapped()
    {
        base.OnTapped();
        isChecked = !isChecked;
        return true;
    }

    public override string DescribeState()
    {
        return TextPart() + " checked=" + (isChecked ? "true" : "false") + EnabledSuffix() + HiddenSuffix();
    }
}

public class UIRadioBtn : AutoSpriteControlBase
{
    [SerializeField] protected bool radioValue;
    public int radioGroup;
    public bool useParentForGrouping = true;

    // Setting it true sets the other buttons of the group false; a change calls the value-changed delegates.
    public bool Value
    {
        get { return radioValue; }
        set
        {
            bool prev = radioValue;
            radioValue = value;
            if (radioValue) PopOtherButtonsInGroup();
            if (prev != radioValue) FireValueChanged();
        }
    }

    // The group: the radio buttons with the same radioGroup under the same parent.
    void PopOtherButtonsInGroup()
    {
        Transform parent = transform == null ? null : transform.parent;
        List<UIRadioBtn> group = new List<UIRadioBtn>();
        if (parent != null && useParentForGrouping)
        {
            foreach (Transform child in parent)
                foreach (UIRadioBtn r in child.gameObject.GetComponents<UIRadioBtn>()) group.Add(r);
        }
        else
        {
            foreach (Object o in FindObjectsOfType(typeof(UIRadioBtn)))
                if (o is UIRadioBtn r && r.transform.parent == null) group.Add(r);
        }
        foreach (UIRadioBtn r in group)
            if (r != this && r.radioGroup == radioGroup && r.radioValue) r.Value = false;
    }

    protected override bool OnTapped()
    {
        Value = true;
        return false;
    }

    public override string DescribeState()
    {
        return TextPart() + " value=" + (radioValue ? "true" : "false") + EnabledSuffix() + HiddenSuffix();
    }
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
    // The states the prefab names; with none set, the button toggles between two unnamed states.
    public TextureAnim[] states = new TextureAnim[0];
    public int curStateIndex;
    public int defaultState;

    int StateCount
    {
        get
        {
            int n = states == null ? 0 : states.Length;
            if (n > 0 && states[n - 1] != null && states[n - 1].name == "Disabled") n--;
            return n > 0 ? n : 2;
        }
    }

    public int StateNum { get { return curStateIndex; } }

    public string StateName
    {
        get
        {
            if (states != null && curStateIndex >= 0 && curStateIndex < states.Length && states[curStateIndex] != null)
                return states[curStateIndex].name ?? "";
            return "";
        }
    }

    // The game's build: on when the button is in any state but the first.
    public bool Checked
    {
        get { return curStateIndex != 0; }
        set { SetToggleState(value ? 1 : 0); }
    }

    public void SetToggleState(int s)
    {
        curStateIndex = Mathf.Clamp(s, 0, StateCount - 1);
        SetState(curStateIndex);
    }

    public void SetToggleState(string stateName)
    {
        if (states == null) return;
        for (int i = 0; i < states.Length; i++)
            if (states[i] != null && states[i].name == stateName) { SetToggleState(i); return; }
    }

    public void ToggleState()
    {
        curStateIndex = (curStateIndex + 1) % StateCount;
        SetState(curStateIndex);
    }

    protected override bool OnTapped()
    {
        ToggleState();
        return true;
    }

    public override string DescribeState()
    {
        string s = TextPart() + " state=" + curStateIndex;
        if (StateName.Length > 0) s += " (" + StateName + ")";
        return s + EnabledSuffix() + HiddenSuffix();
    }
}

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
    public delegate void FocusDelegate(UITextField field);

    public int maxLength;
    public bool multiline;
    public bool password;
    public string maskingCharacter = "*";

    EZKeyboardCommitDelegate m_commitDelegate;
    FocusDelegate m_focusDelegate;

    public void SetCommitDelegate(EZKeyboardCommitDelegate del) { m_commitDelegate = del; }

    public void AddCommitDelegate(EZKeyboardCommitDelegate del) { m_commitDelegate += del; }

    public void RemoveCommitDelegate(EZKeyboardCommitDelegate del) { m_commitDelegate -= del; }

    public void SetFocusDelegate(FocusDelegate del) { m_focusDelegate = del; }

    public void AddFocusDelegate(FocusDelegate del) { m_focusDelegate += del; }

    public string Content { get { return Text; } }

    public void Commit()
    {
        if (m_commitDelegate != null) m_commitDelegate(this);
    }

    // A tap gives the field the keyboard focus.
    public override void PlayerTap()
    {
        if (!AcceptsInput()) return;
        base.PlayerTap();
        if (m_focusDelegate != null) m_focusDelegate(this);
    }

    // Typing: the field takes the focus, its text becomes the typed text, then it is committed.
    public override void PlayerType(string t)
    {
        if (!AcceptsInput()) return;
        if (m_focusDelegate != null) m_focusDelegate(this);
        t = t ?? "";
        if (!multiline) t = t.Replace("\n", "");
        if (maxLength > 0 && t.Length > maxLength) t = t.Substring(0, maxLength);
        Text = t;
        FireValueChanged();
        Commit();
    }

    public override string DescribeState()
    {
        string shown = Text;
        if (password && shown != null) shown = new string((maskingCharacter ?? "*").Length > 0 ? maskingCharacter[0] : '*', shown.Length);
        return "text=" + EZText.Quote(shown) + EnabledSuffix() + HiddenSuffix();
    }
}

public class UIProgressBar : AutoSpriteControlBase
{
    [SerializeField] protected float m_value;

    public float Value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }

    public override string DescribeState()
    {
        string s = "value=" + m_value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
        if (Text.Length > 0) s = TextPart() + " " + s;
        return s + HiddenSuffix();
    }
}

public class UISlider : AutoSpriteControlBase
{
    public float defaultValue;
    [SerializeField] protected float m_value;
    [SerializeField] protected UIScrollKnob m_knob;

    public float Value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }

    // The slider's knob, a child control made on first use as the library makes it at start.
    public UIScrollKnob GetKnob()
    {
        if (m_knob == null && gameObject != null)
        {
            GameObject go = new GameObject(name + " - Knob");
            go.layer = gameObject.layer;
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            m_knob = go.AddComponent<UIScrollKnob>();
            go.AddComponent<BoxCollider>();
        }
        return m_knob;
    }

    // A drag of the knob: the typed number (0..1) becomes the value, then the change is reported.
    public override void PlayerType(string t)
    {
        float v;
        if (!float.TryParse(t, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v)) return;
        Value = v;
        FireValueChanged();
    }

    public override string DescribeState()
    {
        return "value=" + m_value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + EnabledSuffix() + HiddenSuffix();
    }
}

public class UIScrollKnob : AutoSpriteControlBase
{
    // The game's build of the library reports knob drags (the control and its new value) to these.
    public delegate void DragDelegateListener(IUIObject obj, float value);

    static readonly List<DragDelegateListener> s_dragListeners = new List<DragDelegateListener>();

    public static void AddDragDelegateListener(DragDelegateListener listener)
    {
        if (listener != null) s_dragListeners.Add(listener);
    }

    public static void RemoveDragDelegateListener(DragDelegateListener listener) { s_dragListeners.Remove(listener); }

    public override string DescribeState() { return "knob" + EnabledSuffix() + HiddenSuffix(); }
}

// The library's manager of input and cameras; one per scene.
public class UIManager : MonoBehaviour
{
    static UIManager s_instance;

    public bool blockInput;

    public static UIManager instance
    {
        get
        {
            if (s_instance == null) s_instance = FindObjectOfType(typeof(UIManager)) as UIManager;
            return s_instance;
        }
    }

    internal static UIManager Current { get { return s_instance != null ? s_instance : null; } }

    public static bool Exists() { return s_instance != null; }

    void Awake()
    {
        if (s_instance == null) s_instance = this;
    }

    void OnDestroy()
    {
        if ((object)s_instance == this) s_instance = null;
    }
}
