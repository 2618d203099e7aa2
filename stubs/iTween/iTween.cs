// Stand-in for the iTween tweening plug-in: MoveTo/ScaleTo/RotateTo/RotateAdd/ColorTo/ValueTo/Stop run on the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public delegate void EventDelegate();

    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic,
        punch
    }

    // ---- the arguments table ----

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        // Keys are stored through the indexer, so a repeated key keeps its last value; iTween's
        // Hash adds with Hashtable.Add and throws on a repeated key.
        for (int i = 0; i < args.Length - 1; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    // ---- the calls src makes ----

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, null, null); }

    public static void MoveTo(GameObject target, Hashtable args, EventDelegate onUpdate, EventDelegate onComplete)
    {
        Launch(target, args, Kind.Move, onUpdate, onComplete);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, null, null); }

    public static void ScaleTo(GameObject target, Hashtable args, EventDelegate onUpdate, EventDelegate onComplete)
    {
        Launch(target, args, Kind.Scale, onUpdate, onComplete);
    }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, null, null); }

    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateAdd, null, null); }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        Launch(target, Hash("color", color, "time", time), Kind.Color, null, null);
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, null, null); }

    // Stops (without completion callbacks) every tween running on the target.
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween t in target.GetComponents<iTween>())
            t.Dispose();
    }

    // ---- the tween component ----

    enum Kind { Move, Scale, Rotate, RotateAdd, Color, Value }

    Kind m_kind;
    Hashtable m_args;
    EventDelegate m_onUpdate;
    EventDelegate m_onComplete;
    float m_time;
    float m_delay;
    float m_elapsed;
    bool m_running;
    bool m_disposed;
    bool m_local;
    Func<float, float> m_ease;

    Vector3 m_fromV, m_toV;
    Quaternion m_fromQ;
    Color m_fromC, m_toC;
    object m_fromValue, m_toValue;

    static void Launch(GameObject target, Hashtable args, Kind kind, EventDelegate onUpdate, EventDelegate onComplete)
    {
        if (target == null) return;
        Hashtable clean = new Hashtable();
        if (args != null)
            foreach (DictionaryEntry e in args)
                clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
        iTween t = target.AddComponent<iTween>();
        t.m_kind = kind;
        t.m_args = clean;
        t.m_onUpdate = onUpdate;
        t.m_onComplete = onComplete;
        // Only "time" and "delay" control timing here. iTween's "speed", "looptype" and
        // "ignoretimescale" keys are ignored, so each tween plays once on scaled Time.deltaTime.
        t.m_time = clean.ContainsKey("time") ? ToFloat(clean["time"]) : 1f;
        t.m_delay = clean.ContainsKey("delay") ? ToFloat(clean["delay"]) : 0f;
        t.m_local = clean.ContainsKey("islocal") && Convert.ToBoolean(clean["islocal"]);
        t.m_ease = Ease(clean.ContainsKey("easetype") ? ParseEase(clean["easetype"]) : EaseType.easeOutExpo);
    }

    void Update()
    {
        if (m_disposed) return;
        float dt = Time.deltaTime;
        if (!m_running)
        {
            if (m_delay > 0f)
            {
                m_delay -= dt;
                if (m_delay > 1e-5f) return;
                dt = -m_delay;
            }
            Begin();
            if (m_disposed) return;
        }
        m_elapsed += dt;
        float percent = m_time <= 0f ? 1f : Mathf.Clamp01(m_elapsed / m_time);
        Apply(m_ease(percent));
        CallUpdate();
        if (!m_disposed && percent >= 1f) Complete();
    }

    void Begin()
    {
        m_running = true;
        // A new tween of the same kind replaces one already running on the object.
        if (m_kind != Kind.Value)
            foreach (iTween other in gameObject.GetComponents<iTween>())
                if (other != this && other.m_running && !other.m_disposed && other.m_kind == m_kind)
                    other.Dispose();
        Callback(gameObject, "onstart", null, false);
        Transform tr = transform;
        switch (m_kind)
        {
            case Kind.Move:
                m_fromV = m_local ? tr.localPosition : tr.position;
                m_toV = Target(m_fromV, "position", m_local);
                break;
            case Kind.Scale:
                m_fromV = tr.localScale;
                m_toV = Target(m_fromV, "scale", true);
                break;
            case Kind.Rotate:
                m_fromV = m_local ? tr.localEulerAngles : tr.eulerAngles;
                m_toV = Target(m_fromV, "rotation", m_local);
                m_toV = new Vector3(Clerp(m_fromV.x, m_toV.x), Clerp(m_fromV.y, m_toV.y), Clerp(m_fromV.z, m_toV.z));
                break;
            case Kind.RotateAdd:
                m_fromQ = tr.localRotation;
                m_toV = m_args.ContainsKey("amount") ? (Vector3)m_args["amount"] : Vector3.zero;
                if (m_args.ContainsKey("x")) m_toV.x = ToFloat(m_args["x"]);
                if (m_args.ContainsKey("y")) m_toV.y = ToFloat(m_args["y"]);
                if (m_args.ContainsKey("z")) m_toV.z = ToFloat(m_args["z"]);
                break;
            case Kind.Color:
                m_fromC = ReadColor(gameObject);
                m_toC = m_args.ContainsKey("color") ? (Color)m_args["color"] : m_fromC;
                if (m_args.ContainsKey("r")) m_toC.r = ToFloat(m_args["r"]);
                if (m_args.ContainsKey("g")) m_toC.g = ToFloat(m_args["g"]);
                if (m_args.ContainsKey("b")) m_toC.b = ToFloat(m_args["b"]);
                if (m_args.ContainsKey("a")) m_toC.a = ToFloat(m_args["a"]);
                if (m_args.ContainsKey("alpha")) m_toC.a = ToFloat(m_args["alpha"]);
                break;
            case Kind.Value:
                // A missing "from" or "to" is read as null here and no error is raised; iTween's
                // ValueTo logs an error and starts no tween when "from", "to" or "onupdate" is
                // missing.
                m_fromValue = m_args["from"];
                m_toValue = m_args["to"];
                break;
        }
    }

    // The end value from a Vector3 or Transform under the key, with "x"/"y"/"z" overriding.
    Vector3 Target(Vector3 from, string key, bool local)
    {
        Vector3 to = from;
        if (m_args.ContainsKey(key))
        {
            object v = m_args[key];
            if (v is Transform t)
            {
                if (key == "position") to = local ? t.localPosition : t.position;
                else if (key == "scale") to = t.localScale;
                else to = local ? t.localEulerAngles : t.eulerAngles;
            }
            else if (v is Vector3 v3) to = v3;
            else if (v is Vector2 v2) to = new Vector3(v2.x, v2.y, from.z);
        }
        if (m_args.ContainsKey("x")) to.x = ToFloat(m_args["x"]);
        if (m_args.ContainsKey("y")) to.y = ToFloat(m_args["y"]);
        if (m_args.ContainsKey("z")) to.z = ToFloat(m_args["z"]);
        return to;
    }

    void Apply(float e)
    {
        Transform tr = transform;
        switch (m_kind)
        {
            case Kind.Move:
                Vector3 p = m_fromV + (m_toV - m_fromV) * e;
                if (m_local) tr.localPosition = p; else tr.position = p;
                break;
            case Kind.Scale:
                tr.localScale = m_fromV + (m_toV - m_fromV) * e;
                break;
            case Kind.Rotate:
                Quaternion q = Quaternion.Euler(m_fromV + (m_toV - m_fromV) * e);
                if (m_local) tr.localRotation = q; else tr.rotation = q;
                break;
            case Kind.RotateAdd:
                // The "space" key is ignored and the added angles are always applied in local
                // space, which matches iTween only for its default Space.Self.
                tr.localRotation = m_fromQ * Quaternion.Euler(m_toV * e);
                break;
            case Kind.Color:
                WriteColor(gameObject, new Color(
                    m_fromC.r + (m_toC.r - m_fromC.r) * e, m_fromC.g + (m_toC.g - m_fromC.g) * e,
                    m_fromC.b + (m_toC.b - m_fromC.b) * e, m_fromC.a + (m_toC.a - m_fromC.a) * e));
                break;
            case Kind.Value:
                m_current = Interpolate(m_fromValue, m_toValue, e);
                break;
        }
    }

    object m_current;

    static object Interpolate(object from, object to, float e)
    {
        if (from is Vector3 a3 && to is Vector3 b3) return a3 + (b3 - a3) * e;
        if (from is Vector2 a2 && to is Vector2 b2) return a2 + (b2 - a2) * e;
        if (from is Color ac && to is Color bc)
            return new Color(ac.r + (bc.r - ac.r) * e, ac.g + (bc.g - ac.g) * e, ac.b + (bc.b - ac.b) * e, ac.a + (bc.a - ac.a) * e);
        float f = ToFloat(from), t = ToFloat(to);
        return f + (t - f) * e;
    }

    void CallUpdate()
    {
        if (m_kind == Kind.Value) Callback(gameObject, "onupdate", m_current, true);
        else Callback(gameObject, "onupdate", null, false);
        if (m_onUpdate != null) m_onUpdate();
    }

    void Complete()
    {
        EventDelegate done = m_onComplete;
        GameObject self = gameObject;
        Dispose();
        Callback(self, "oncomplete", null, false);
        if (done != null) done();
    }

    // Sends the named callback (key "oncomplete" etc.) to its target, default this object.
    void Callback(GameObject self, string key, object value, bool useValue)
    {
        if (!m_args.ContainsKey(key)) return;
        object name = m_args[key];
        GameObject target = m_args[key + "target"] as GameObject;
        if (target == null) target = self;
        object arg = useValue ? value : m_args[key + "params"];
        if (name is string s)
        {
            if (target != null) target.SendMessage(s, arg);
        }
        else if (name is Delegate d)
        {
            d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? null : new object[] { arg });
        }
    }

    void Dispose()
    {
        if (m_disposed) return;
        m_disposed = true;
        Destroy(this);
    }

    // ---- colour of a target: the first component with SetColor/Color, else a renderer material ----

    static Color ReadColor(GameObject go)
    {
        // The colour is found by reflection on any component that has a Color/color property or a
        // material colour, and WriteColor also tries a SetColor(Color) method on every child,
        // inactive ones included; iTween's ColorTo handles only GUITexture, GUIText, Renderer
        // materials and Light.
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c == null || c is Transform || c is iTween) continue;
            PropertyInfo p = c.GetType().GetProperty("Color", BindingFlags.Public | BindingFlags.Instance);
            if (p != null && p.PropertyType == typeof(Color) && p.CanRead) return (Color)p.GetValue(c);
            p = c.GetType().GetProperty("color", BindingFlags.Public | BindingFlags.Instance);
            if (p != null && p.PropertyType == typeof(Color) && p.CanRead) return (Color)p.GetValue(c);
            object mat = c.GetType().GetProperty("material", BindingFlags.Public | BindingFlags.Instance)?.GetValue(c);
            PropertyInfo mc = mat?.GetType().GetProperty("color", BindingFlags.Public | BindingFlags.Instance);
            if (mc != null && mc.PropertyType == typeof(Color)) return (Color)mc.GetValue(mat);
        }
        return Color.white;
    }

    static void WriteColor(GameObject go, Color color)
    {
        foreach (Component c in go.GetComponentsInChildren<Component>(true))
        {
            if (c == null || c is Transform || c is iTween) continue;
            Type t = c.GetType();
            MethodInfo set = t.GetMethod("SetColor", BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(Color) }, null);
            if (set != null) { set.Invoke(c, new object[] { color }); continue; }
            PropertyInfo p = t.GetProperty("Color", BindingFlags.Public | BindingFlags.Instance)
                ?? t.GetProperty("color", BindingFlags.Public | BindingFlags.Instance);
            if (p != null && p.PropertyType == typeof(Color) && p.CanWrite) { p.SetValue(c, color); continue; }
            object mat = t.GetProperty("material", BindingFlags.Public | BindingFlags.Instance)?.GetValue(c);
            PropertyInfo mc = mat?.GetType().GetProperty("color", BindingFlags.Public | BindingFlags.Instance);
            if (mc != null && mc.PropertyType == typeof(Color) && mc.CanWrite) mc.SetValue(mat, color);
        }
    }

    // ---- helpers ----

    static float ToFloat(object o)
    {
        if (o == null) return 0f;
        return Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture);
    }

    static EaseType ParseEase(object o)
    {
        if (o is EaseType e) return e;
        if (o is string s && Enum.TryParse(s, true, out EaseType parsed)) return parsed;
        return EaseType.easeOutExpo;
    }

    // Shortest way round from one angle to another, as iTween's clerp does.
    static float Clerp(float from, float to)
    {
        float diff = ((to - from) % 360f + 540f) % 360f - 180f;
        return from + diff;
    }

    static Func<float, float> Ease(EaseType type)
    {
        const float PI = (float)Math.PI;
        switch (type)
        {
            case EaseType.linear: return t => t;
            case EaseType.spring: return t => (float)((Math.Sin(t * PI * (0.2f + 2.5f * t * t * t)) * Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t)));
            case EaseType.easeInQuad: return t => t * t;
            case EaseType.easeOutQuad: return t => -t * (t - 2f);
            case EaseType.easeInOutQuad: return InOut(t => t * t);
            case EaseType.easeInCubic: return t => t * t * t;
            case EaseType.easeOutCubic: return Out(t => t * t * t);
            case EaseType.easeInOutCubic: return InOut(t => t * t * t);
            case EaseType.easeInQuart: return t => t * t * t * t;
            case EaseType.easeOutQuart: return Out(t => t * t * t * t);
            case EaseType.easeInOutQuart: return InOut(t => t * t * t * t);
            case EaseType.easeInQuint: return t => t * t * t * t * t;
            case EaseType.easeOutQuint: return Out(t => t * t * t * t * t);
            case EaseType.easeInOutQuint: return InOut(t => t * t * t * t * t);
            case EaseType.easeInSine: return t => 1f - (float)Math.Cos(t * PI / 2f);
            case EaseType.easeOutSine: return t => (float)Math.Sin(t * PI / 2f);
            case EaseType.easeInOutSine: return t => -0.5f * ((float)Math.Cos(PI * t) - 1f);
            case EaseType.easeInExpo: return t => t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeOutExpo: return t => t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInOutExpo: return InOut(t => t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1)));
            case EaseType.easeInCirc: return t => 1f - (float)Math.Sqrt(1f - t * t);
            case EaseType.easeOutCirc: return Out(t => 1f - (float)Math.Sqrt(1f - t * t));
            case EaseType.easeInOutCirc: return InOut(t => 1f - (float)Math.Sqrt(1f - t * t));
            case EaseType.easeInBounce: return t => 1f - Bounce(1f - t);
            case EaseType.easeOutBounce: return Bounce;
            case EaseType.easeInOutBounce: return InOut(t => 1f - Bounce(1f - t));
            case EaseType.easeInBack: return t => t * t * (2.70158f * t - 1.70158f);
            case EaseType.easeOutBack: return Out(t => t * t * (2.70158f * t - 1.70158f));
            case EaseType.easeInOutBack: return InOut(t => t * t * (2.70158f * t - 1.70158f));
            case EaseType.easeInElastic: return t => t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075f) * 2 * PI / 0.3f));
            case EaseType.easeOutElastic: return Out(t => t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075f) * 2 * PI / 0.3f)));
            case EaseType.easeInOutElastic: return InOut(t => t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075f) * 2 * PI / 0.3f)));
            default: return t => t >= 1f ? 1f : (float)Math.Sin(t * PI) * (1f - t);
        }
    }

    static Func<float, float> Out(Func<float, float> easeIn) { return t => 1f - easeIn(1f - t); }

    static Func<float, float> InOut(Func<float, float> easeIn)
    {
        return t => t < 0.5f ? easeIn(t * 2f) / 2f : 1f - easeIn((1f - t) * 2f) / 2f;
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
