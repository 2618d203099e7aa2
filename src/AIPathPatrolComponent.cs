/*
 * Runs a per-frame turn, move and wait cycle over the PathPoints loop. Turning eases toward the
 * current point, Moving steps straight to it, and Waiting holds for DelayTime seconds. Then the
 * index advances and the next turn starts. Interrupt stops all of it, and no shown code leaves
 * that state.
 */
using UnityEngine;

/// <summary>
/// 定点巡逻AI：依次转向并驶向 PathPoints 中的点，到点后停留 DelayTime 秒，走完后从头循环；Interrupt 后停止巡逻
/// </summary>
public class AIPathPatrol : MonoBehaviour
{
	// 巡逻点
	public PathPointInfo[] PathPoints;
	// 移动速度（每秒）
	public float MoveSpeed = 40f;

	private enum PatrolState
	{
		Turning,
		Moving,
		Waiting,
		Interrupted,
	}

	private PatrolState _mState = PatrolState.Turning;
	private int _mCurrIndex = 0;
	private float _mTimer = 0f;
	private Quaternion _mTurnFrom;

	void Start ()
	{
		BeginTurn();
	}

	/// <summary>
	/// 打断巡逻（例如侦查到目标后改为追击），之后不再移动
	/// </summary>
	public void Interrupt ()
	{
		_mState = PatrolState.Interrupted;
	}

	private void BeginTurn ()
	{
		_mState = PatrolState.Turning;
		_mTimer = 0f;
		_mTurnFrom = transform.rotation;
	}

	private void NextPoint ()
	{
		// Wraps past the last point: with three points, index 2 becomes 0.
		_mCurrIndex = (_mCurrIndex + 1) % PathPoints.Length;
		BeginTurn();
	}

	void Update ()
	{
		if (_mState == PatrolState.Interrupted || PathPoints == null || PathPoints.Length == 0)
			return;

		PathPointInfo point = PathPoints[_mCurrIndex];
		Vector3 target = point.Position;
		// The target is flattened to this object's own height, so the patrol stays level.
		target.y = transform.position.y;

		switch (_mState)
		{
		case PatrolState.Turning:
		{
			Vector3 dir = target - transform.position;
			// The object is already on the point, so LookRotation would get a zero vector; turning
			// is skipped.
			if (dir.sqrMagnitude < 0.0001f)
			{
				_mState = PatrolState.Moving;
				break;
			}
			// The turn toward the point takes TransformTime seconds; zero turns at once.
			_mTimer += Time.deltaTime;
			// With TransformTime 2, 0.5 s gives a rate of 0.25, a quarter of the way from
			// _mTurnFrom.
			float rate = point.TransformTime > 0f ? Mathf.Clamp01(_mTimer / point.TransformTime) : 1f;
			transform.rotation = Quaternion.Slerp(_mTurnFrom, Quaternion.LookRotation(dir), rate);
			if (rate >= 1f)
				_mState = PatrolState.Moving;
			break;
		}
		case PatrolState.Moving:
			transform.position = Vector3.MoveTowards(transform.position, target, MoveSpeed * Time.deltaTime);
			if ((transform.position - target).sqrMagnitude < 0.0001f)
			{
				_mState = PatrolState.Waiting;
				_mTimer = 0f;
			}
			break;
		case PatrolState.Waiting:
			_mTimer += Time.deltaTime;
			if (_mTimer >= point.DelayTime)
				NextPoint();
			break;
		}
	}
}
