/*
 * Moves a GameObject to a target position over a given time with back-out easing, then calls the
 * completion delegate.
 */
using UnityEngine;

public class AnimationControl
{
    public AnimationControl()
    {
    }

    public static void DoPositionAnimate(GameObject obj, Vector3 desPos, float durTime, EZAnimation.CompletionDelegate del)
    {
        AnimatePosition.Do(obj, EZAnimation.ANIM_MODE.To, desPos,
            new EZAnimation.Interpolator(EZAnimation.backOut), durTime, 0.0f, null, del);
    }
}
