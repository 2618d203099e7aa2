/*
 * Detection trigger of radius 200 on the Ignore Raycast layer. On any entry it interrupts an
 * AIPathPatrol and restarts an AIChase aimed at the entering object, both searched for under the
 * parent.
 */
using UnityEngine;

/// <summary>
/// 侦查机触发器
/// </summary>
public class DetectionTrigger : TriggerBase
{
	protected override void Awake ()
	{
        base.Awake();
        this.radius = 200f;
        this.DoChange();
        LayerMaskDefine.SetLayerRecursively(base.gameObject, LayerMaskDefine.IGNORE_RAYCAST);	
    }

    protected override void OnDestroy()
    {
        base.OnDestroy ();
        LayerMaskDefine.SetLayerRecursively(base.gameObject, LayerMaskDefine.DEFAULT);
    }

	protected override void OnTriggerEnter (Collider other)
	{
		base.OnTriggerEnter(other);
        // This needs a parent transform. Searching from the parent finds components on siblings,
        // and any that are absent are skipped.
        AIPathPatrol apc = base.transform.parent.gameObject.GetComponentInChildren(typeof(AIPathPatrol)) as AIPathPatrol;
        if (apc != null) apc.Interrupt();

        AIChase ac = base.transform.parent.gameObject.GetComponentInChildren(typeof(AIChase)) as AIChase;
        if (ac != null)
        {
            ac.TargetGameObj = other.gameObject;
            ac.Restart();
        }
	}
	
	protected override void OnTriggerExit (Collider other)
	{
		base.OnTriggerExit(other);
	}
}
