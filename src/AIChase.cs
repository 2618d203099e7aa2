using UnityEngine;

/// <summary>
/// 追击AI：朝目标物体移动，直到进入停止距离；Restart 后重新开始追击
/// </summary>
public class AIChase : MonoBehaviour
{
	// 追击速度（每秒）
	public float ChaseSpeed = 60f;
	// 转向速度（每秒角度的插值系数）
	public float TurnSpeed = 3f;
	// 与目标相距小于此距离时停止
	public float StopDistance = 30f;

	private GameObject _mTargetGameObj;
	private bool _mIsChasing = false;

	/// <summary>
	/// 追击目标
	/// </summary>
	public GameObject TargetGameObj
	{
		get { return _mTargetGameObj; }
		set { _mTargetGameObj = value; }
	}

	/// <summary>
	/// Starts the chase again toward the current target; without a target it stays idle.
	/// </summary>
	public void Restart ()
	{
		_mIsChasing = _mTargetGameObj != null;
	}

	void Update ()
	{
		if (!_mIsChasing)
			return;

		// A target destroyed mid-chase ends the chase.
		if (_mTargetGameObj == null)
		{
			_mIsChasing = false;
			return;
		}

		Vector3 selfPos = transform.position;
		Vector3 targetPos = _mTargetGameObj.transform.position;
		targetPos.y = selfPos.y;

		Vector3 dir = targetPos - selfPos;
		if (dir.magnitude <= StopDistance)
		{
			_mIsChasing = false;
			return;
		}

		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), TurnSpeed * Time.deltaTime);
		transform.position = Vector3.MoveTowards(selfPos, targetPos, ChaseSpeed * Time.deltaTime);
	}
}
