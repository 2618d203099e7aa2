/*
 * Arranges GUI windows side by side with EZAnimation position tweens. GUIWindowLayoutDouble holds
 * two windows: Start slides them apart, and Remove drops one window and slides the other back to
 * its LocalOriginalPos. Each move uses the stored duration and delay with no easing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class GUIWindowLayout
{
    protected List<GUIWindow> _mGUIWindowList = new List<GUIWindow>();
    public abstract void Start();
    public abstract bool Remove(GUIWindow w);
}

public class GUIWindowLayoutDouble : GUIWindowLayout
{
    private float _mDuration;
    private float _mDelay;
    /// <summary>
    /// Scratch target reused for each animation call.
    /// </summary>
    private Vector3 _mDestPos;
    public GUIWindowLayoutDouble(GUIWindow w1, GUIWindow w2, float duration, float delay)
    {
        _mDuration = duration;
        _mDelay = delay;

        _mGUIWindowList.Add(w1);
        _mGUIWindowList.Add(w2);
    }

    public override void Start()
    {
        GUIWindow w1 = _mGUIWindowList[0];
        GUIWindow w2 = _mGUIWindowList[1];
        if (null == w1 || null == w2)
        {
            return;
        }
        // Each window moves a quarter of the combined width plus a 10-unit gap; widths 400 and 300
        // give 710, so w1 moves 177.5 left and w2 177.5 right.
        float totalwidth = w1.GUIWidth + w2.GUIWidth + 10f;
        float offset_w = 0.25f * totalwidth;
        // Both windows end at the smaller of their two z values.
        float z = w1.transform.localPosition.z;
        if (w2.transform.localPosition.z < z) { z = w2.transform.localPosition.z; }
        ///
        _mDestPos = w1.transform.localPosition; _mDestPos.x -= offset_w; _mDestPos.z = z;
        AnimatePosition.Do(w1.gameObject, EZAnimation.ANIM_MODE.To, _mDestPos, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.None),
            _mDuration, _mDelay, StartDelegate, EndDelegate);
        ///
        _mDestPos = w2.transform.localPosition; _mDestPos.x += offset_w; _mDestPos.z = z;
        AnimatePosition.Do(w2.gameObject, EZAnimation.ANIM_MODE.To, _mDestPos, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.None),
            _mDuration, _mDelay, StartDelegate, EndDelegate);
    }

    public override bool Remove(GUIWindow w)
    {
        // Works only while both windows are held; after one removal the list has one entry, so
        // later calls return false.
        if (2 != _mGUIWindowList.Count)
        {
            return false;
        }
        if (w == _mGUIWindowList[0])
        {
            ResetPosition(_mGUIWindowList[1]);
            _mGUIWindowList.RemoveAt(0);
            return true;
        }
        else if (w == _mGUIWindowList[1])
        {
            ResetPosition(_mGUIWindowList[0]);
            _mGUIWindowList.RemoveAt(1);
            return true;
        }
        return false;
    }

    protected void ResetPosition(GUIWindow w)
    {
        _mDestPos = w.LocalOriginalPos;
        AnimatePosition.Do(w.gameObject, EZAnimation.ANIM_MODE.To, _mDestPos, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.None),
            _mDuration, _mDelay, StartDelegate, EndDelegate);
    }

    protected void StartDelegate(EZAnimation anim)
    {

    }

    protected void EndDelegate(EZAnimation anim)
    {

    }

}
