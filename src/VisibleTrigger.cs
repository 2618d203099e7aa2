/*
 * Switches an assigned target off while this renderer is visible to any camera and back on when it
 * becomes invisible; without a target nothing happens.
 */
using UnityEngine;

public class VisibleTrigger : MonoBehaviour
{
    /// <summary>
    /// 当离开镜头时，其下的某个物体会显示
    /// </summary>
    private GameObject controlTarget;

    public GameObject ControlTarget
    {
        get
        {
            return controlTarget;
        }
        set
        {
            controlTarget = value;
        }
    }

    void Awake()
    {
        // Awake clears the target, so it must be assigned after Awake.
        controlTarget = null;
    }

    void OnBecameVisible()
    {
        if (null != controlTarget)
        {
            controlTarget.SetActiveRecursively(false);
        }
    }

    void OnBecameInvisible()
    {
        if (null != controlTarget)
        {
            controlTarget.SetActiveRecursively(true);
        }
    }
}
