// Stand-in for part of the EZ GUI library: EZAnimation and the AnimatePosition, AnimateScale and FadeSpriteAlpha animations, run over their duration on the player loop.
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves, scales or fades a sprite's alpha over time. Each Do works out the start and end: By adds
/// dest to the current value, or multiplies it for scale. FromTo first snaps the subject to the
/// given start. Run then hands a coroutine to one EZAnimator object, made on first use and kept
/// across scene loads. The coroutine waits a frame and the delay, then calls the start delegate. It
/// applies the eased fraction each frame and ends by applying 1 and calling the completion
/// delegate, or stops without the completion delegate once the subject is destroyed.
/// </summary>
public class EZAnimation
{
    public enum ANIM_MODE
    {
        By,
        To,
        FromTo
    }

    public enum EASING_TYPE
    {
        Default = -1,
        None = -2,
        Linear = 0,
        BackIn,
        BackOut,
        BackInOut,
        BackOutIn,
        BounceIn,
        BounceOut,
        BounceInOut,
        BounceOutIn,
        CircularIn,
        CircularOut,
        CircularInOut,
        CircularOutIn,
        CubicIn,
        CubicOut,
        CubicInOut,
        CubicOutIn,
        ExponentialIn,
        ExponentialOut,
        ExponentialInOut,
        ExponentialOutIn,
        QuadraticIn,
        QuadraticOut,
        QuadraticInOut,
        QuadraticOutIn,
        SinusoidalIn,
        SinusoidalOut,
        SinusoidalInOut,
        SinusoidalOutIn
    }

    public delegate void CompletionDelegate(EZAnimation anim);

    // (time, start, change, duration) -> value.
    public delegate float Interpolator(float time, float start, float delta, float duration);

    public static float linear(float t, float b, float c, float d) { return d <= 0f ? b + c : c * t / d + b; }

    public static float quadraticIn(float t, float b, float c, float d)
    {
        if (d <= 0f) return b + c;
        t /= d;
        return c * t * t + b;
    }

    public static float quadraticOut(float t, float b, float c, float d)
    {
        if (d <= 0f) return b + c;
        t /= d;
        return -c * t * (t - 2f) + b;
    }

    public static float backIn(float t, float b, float c, float d)
    {
        if (d <= 0f) return b + c;
        const float s = 1.70158f;
        t /= d;
        return c * t * t * ((s + 1f) * t - s) + b;
    }

    public static float backOut(float t, float b, float c, float d)
    {
        if (d <= 0f) return b + c;
        const float s = 1.70158f;
        t = t / d - 1f;
        return c * (t * t * ((s + 1f) * t + s) + 1f) + b;
    }

    /// <summary>
    /// Only the quadratic and back curves exist in this stub, and every other type falls to linear,
    /// unlike EZ GUI, which gives each named easing type its own curve.
    /// </summary>
    public static Interpolator GetInterpolator(EASING_TYPE type)
    {
        switch (type)
        {
            case EASING_TYPE.QuadraticIn: return quadraticIn;
            case EASING_TYPE.QuadraticOut: return quadraticOut;
            case EASING_TYPE.BackIn: return backIn;
            case EASING_TYPE.BackOut: return backOut;
            default: return linear;
        }
    }

    protected GameObject m_subject;
    protected ANIM_MODE m_mode;
    protected Interpolator m_interpolator;
    protected float m_duration;
    protected float m_delay;
    protected CompletionDelegate m_startDelegate;
    protected CompletionDelegate m_completedDelegate;
    public object Data;
    public bool running;

    public GameObject GetSubject() { return m_subject; }

    public float Duration { get { return m_duration; } }

    public float Delay { get { return m_delay; } }

    // Sets the value at a point of the animation (0 = start, 1 = end).
    protected virtual void Apply(float t) { }

    protected float Ease(float elapsed)
    {
        if (m_duration <= 0f) return 1f;
        Interpolator f = m_interpolator ?? linear;
        return f(Mathf.Clamp(elapsed, 0f, m_duration), 0f, 1f, m_duration);
    }

    protected void Setup(GameObject subject, ANIM_MODE mode, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        m_subject = subject;
        m_mode = mode;
        m_interpolator = interp;
        m_duration = duration;
        m_delay = delay;
        m_startDelegate = startDel;
        m_completedDelegate = del;
    }

    protected void Run()
    {
        running = true;
        EZAnimator.Run(Steps());
    }

    IEnumerator Steps()
    {
        yield return null;
        if (m_delay > 0f) yield return new WaitForSeconds(m_delay);
        if (m_startDelegate != null) m_startDelegate(this);
        float elapsed = 0f;
        while (elapsed < m_duration)
        {
            if (m_subject == null) { running = false; yield break; }
            Apply(Ease(elapsed));
            yield return null;
            elapsed += Time.deltaTime;
        }
        if (m_subject != null) Apply(1f);
        running = false;
        if (m_completedDelegate != null) m_completedDelegate(this);
    }

    /// <summary>
    /// Here Stop only clears running and the coroutine goes on, unlike EZ GUI, where stopping ends
    /// the animation.
    /// </summary>
    public void Stop() { running = false; }
}

// Runs the animations' coroutines on a behaviour of its own.
sealed class EZAnimator : MonoBehaviour
{
    static EZAnimator s_runner;

    internal static void Run(IEnumerator routine)
    {
        if (s_runner == null)
        {
            GameObject go = new GameObject("EZAnimator");
            DontDestroyOnLoad(go);
            s_runner = go.AddComponent<EZAnimator>();
        }
        s_runner.StartCoroutine(routine);
    }
}

public class AnimatePosition : EZAnimation
{
    Vector3 m_start, m_end;

    public static AnimatePosition Do(GameObject sprite, ANIM_MODE mode, Vector3 dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        Vector3 start = sprite == null ? Vector3.zero : sprite.transform.localPosition;
        return Do(sprite, mode, start, dest, interp, duration, delay, startDel, del);
    }

    public static AnimatePosition Do(GameObject sprite, ANIM_MODE mode, Vector3 start, Vector3 dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        AnimatePosition a = new AnimatePosition();
        a.Setup(sprite, mode, interp, duration, delay, startDel, del);
        Vector3 now = sprite == null ? Vector3.zero : sprite.transform.localPosition;
        a.m_start = mode == ANIM_MODE.FromTo ? start : now;
        a.m_end = mode == ANIM_MODE.By ? now + dest : dest;
        if (sprite != null && mode == ANIM_MODE.FromTo) sprite.transform.localPosition = a.m_start;
        a.Run();
        return a;
    }

    protected override void Apply(float t)
    {
        m_subject.transform.localPosition = m_start + (m_end - m_start) * t;
    }
}

public class AnimateScale : EZAnimation
{
    Vector3 m_start, m_end;

    public static AnimateScale Do(GameObject sprite, ANIM_MODE mode, Vector3 dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        Vector3 start = sprite == null ? Vector3.one : sprite.transform.localScale;
        return Do(sprite, mode, start, dest, interp, duration, delay, startDel, del);
    }

    public static AnimateScale Do(GameObject sprite, ANIM_MODE mode, Vector3 start, Vector3 dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        AnimateScale a = new AnimateScale();
        a.Setup(sprite, mode, interp, duration, delay, startDel, del);
        Vector3 now = sprite == null ? Vector3.one : sprite.transform.localScale;
        a.m_start = mode == ANIM_MODE.FromTo ? start : now;
        a.m_end = mode == ANIM_MODE.By ? Vector3.Scale(now, dest) : dest;
        if (sprite != null && mode == ANIM_MODE.FromTo) sprite.transform.localScale = a.m_start;
        a.Run();
        return a;
    }

    protected override void Apply(float t)
    {
        m_subject.transform.localScale = m_start + (m_end - m_start) * t;
    }
}

public class FadeSpriteAlpha : EZAnimation
{
    SpriteRoot m_sprite;
    Color m_start, m_end;

    public static FadeSpriteAlpha Do(SpriteRoot sprite, ANIM_MODE mode, Color dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        Color start = sprite == null ? Color.white : sprite.Color;
        return Do(sprite, mode, start, dest, interp, duration, delay, startDel, del);
    }

    public static FadeSpriteAlpha Do(SpriteRoot sprite, ANIM_MODE mode, Color start, Color dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate del)
    {
        FadeSpriteAlpha a = new FadeSpriteAlpha();
        a.m_sprite = sprite;
        a.Setup(sprite == null ? null : sprite.gameObject, mode, interp, duration, delay, startDel, del);
        Color now = sprite == null ? Color.white : sprite.Color;
        a.m_start = mode == ANIM_MODE.FromTo ? start : now;
        a.m_end = mode == ANIM_MODE.By ? now + dest : dest;
        if (sprite != null && mode == ANIM_MODE.FromTo) sprite.Color = a.m_start;
        a.Run();
        return a;
    }

    protected override void Apply(float t)
    {
        if (m_sprite == null) return;
        Color c = m_sprite.Color;
        c.a = m_start.a + (m_end.a - m_start.a) * t;
        m_sprite.Color = c;
    }
}
