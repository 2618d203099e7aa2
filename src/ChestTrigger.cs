/*
 * Chest pickup trigger. Awake adds a 20-unit cube trigger collider on the Ignore Raycast layer.
 * When an object tagged Dordano_Actor enters, the chest ID is added to the current drop data's
 * pickup list, sent through NetSender and passed to the copy status to destroy the chest.
 */
using UnityEngine;


/// <summary>
/// 宝箱触发器
/// </summary>
public class ChestTrigger : TriggerBase
{
    private int chestID;

    /// <summary>
    /// Write-only; it must be set before an actor enters, otherwise the default 0 is recorded and
    /// requested.
    /// </summary>
    public int ChestID
    {
        set { this.chestID = value; }
    }
	
    protected override void Awake ()
	{
		base.Awake();
        this.boxSize = new Vector3(20,20,20);
        BoxCollider m_trigger = base.gameObject.AddComponent<BoxCollider>();
        m_trigger.size = boxSize;
        this._mCollider = m_trigger;
        this._mCollider.isTrigger = true;
        LayerMaskDefine.SetLayerRecursively(base.gameObject, LayerMaskDefine.IGNORE_RAYCAST);
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy();
        LayerMaskDefine.SetLayerRecursively(base.gameObject, LayerMaskDefine.DEFAULT);
	}

	protected override void OnTriggerEnter (Collider other)
	{
		base.OnTriggerEnter(other);
		if (other.gameObject.CompareTag ("Dordano_Actor")) 
		{
            // 添加pickup数据
            DropData data = ItemDataManager.Instance.CopyDropData;
            if(data != null)
                data.PickupItemList.Add(chestID);
            // 请求
            NetSender.Instance.RequestRandomCopyChest(chestID);
            // 销毁
            Singleton<GameStatusManager>.Instance.MCopyStatus.DestroyRandomChest(chestID);
		}
	}
	
	protected override void OnTriggerExit (Collider other)
	{
		base.OnTriggerExit(other);
	}
}
