/*
 * Exit trigger for a copy: Awake adds a 70×20×70 trigger box on the Ignore Raycast layer, and the
 * first Dordano_Actor to enter shows the copy drops.
 */
using UnityEngine;

/// <summary>
/// 离开副本的trigger，以BoxCollider封闭副本的尽头出口处
/// </summary>
public class LeaveCopyTrigger : MonoBehaviour 
{
    void Awake()
    {
        Vector3 boxSize = new Vector3(70, 20, 70);
        BoxCollider m_trigger = base.gameObject.AddComponent<BoxCollider>();
        m_trigger.size = boxSize;
        m_trigger.isTrigger = true;
        LayerMaskDefine.SetLayerRecursively(base.gameObject, LayerMaskDefine.IGNORE_RAYCAST);	
    }

    void OnTriggerEnter(Collider other)
    {
        if (!this.enabled) return;
        if (other.CompareTag("Dordano_Actor"))
        {
            Singleton<GameStatusManager>.Instance.MCopyStatus.DisplayCopyDrops();
            // Disabling the component makes the check above drop every later entry, so the drops
            // are shown once.
            this.enabled = false;
            Debug.Log("[LeaveCopyTrigger]: The actor enter the trigger, request leave copy.");
        }
    }

    void OnTriggerExit(Collider other)
    {
        
    }

}
