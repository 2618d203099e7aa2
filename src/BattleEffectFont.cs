/*
 * Floats a label upward each frame: it follows the target while one exists, adds a rise
 * proportional to elapsed time, and maps the point through
 * BattleBloodControl.WorldToItemParentPoint. It destroys itself after LifeTime seconds.
 */
using UnityEngine;

/// <summary>
/// 战斗飘字：跟随目标（或停在发出的位置）向上飘 RiseHeight 像素，LifeTime 秒后删除自己
/// </summary>
public class BattleEffectFont : MonoBehaviour
{
	public enum EffectType
	{
		NUMBER_GRAY,
	}

	public float LifeTime = 1.0f;
	public float RiseHeight = 60f;

	private Transform _mTarget;
	private Vector3 _mPosition;
	private Vector3 _mOffset;
	private float _mTimer = 0f;

	public void Emit(Transform target, Vector3 position, Vector3 offset)
	{
		_mTarget = target;
		_mPosition = position;
		_mOffset = offset;
		_mTimer = 0f;
		UpdatePosition();
	}

	void Update ()
	{
		_mTimer += Time.deltaTime;
		if (_mTimer >= LifeTime)
		{
			Destroy(gameObject);
			return;
		}
		UpdatePosition();
	}

	private void UpdatePosition()
	{
		if (null != _mTarget)
			_mPosition = _mTarget.position;
		// With the defaults, at 0.5 s the rise is 30 of 60.
		Vector3 rise = new Vector3(0f, RiseHeight * Mathf.Clamp01(_mTimer / LifeTime), 0f);
		transform.localPosition = BattleBloodControl.WorldToItemParentPoint(_mPosition, _mOffset + rise);
	}
}
