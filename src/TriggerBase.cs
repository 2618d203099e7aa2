using UnityEngine;

/// <summary>
/// 触发器基类：持有触发区域的碰撞体，子类在 Awake 中设定大小，在进入/离开时处理逻辑
/// </summary>
public class TriggerBase : MonoBehaviour
{
	// 球形触发区域的半径（DoChange 时生效）
	public float radius = 0f;
	// 盒形触发区域的大小
	public Vector3 boxSize = Vector3.zero;
	// 盒形触发碰撞体
	public BoxCollider _mCollider;

	protected SphereCollider _mSphereCollider;

	protected virtual void Awake ()
	{
		// A box collider placed on the prefab serves as the trigger zone.
		if (_mCollider == null)
			_mCollider = base.gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
		if (_mCollider != null)
		{
			_mCollider.isTrigger = true;
			boxSize = _mCollider.size;
		}
	}

	protected virtual void OnDestroy ()
	{
		_mCollider = null;
		_mSphereCollider = null;
	}

	/// <summary>
	/// What the object that placed the trigger does when a collider enters, once the trigger's own
	/// handling calls the base (a copy's monster fleet starts its battle here).
	/// </summary>
	public System.Action<Collider> EnterEvent;

	protected virtual void OnTriggerEnter (Collider other)
	{
		if (EnterEvent != null)
			EnterEvent(other);
	}

	protected virtual void OnTriggerExit (Collider other)
	{
	}

	/// <summary>
	/// 把 radius / boxSize 应用到触发碰撞体上：有半径时使用球形区域，否则使用盒形区域
	/// </summary>
	public void DoChange ()
	{
		if (radius > 0f)
		{
			if (_mSphereCollider == null)
			{
				_mSphereCollider = base.gameObject.GetComponent(typeof(SphereCollider)) as SphereCollider;
				if (_mSphereCollider == null)
					_mSphereCollider = base.gameObject.AddComponent(typeof(SphereCollider)) as SphereCollider;
			}
			_mSphereCollider.radius = radius;
			_mSphereCollider.isTrigger = true;
		}
		else if (_mCollider != null)
		{
			_mCollider.size = boxSize;
			_mCollider.isTrigger = true;
		}
	}
}
