using UnityEngine;

/// <summary>
/// 逻辑导弹：由飞行轨迹（MotionTrack）驱动表现物体，轨迹到达目标时回调 OnTouchTarget 和 OnEnd
/// </summary>
public class MissileL
{
	// 表现物体（取自 MissileManager 的池）
	protected GameObject _mU3DGameObject;
	// 飞行轨迹
	protected MotionTrack _mMotionTrack;
	// 命中特效的资源路径
	protected string _mHitEffectName;
	protected bool _mIsEnd = false;

	public MissileL(string missileName, string hitEffectName, MotionTrack track)
	{
		_mHitEffectName = hitEffectName;
		_mMotionTrack = track;
		_mMotionTrack.mMissile = this;
		if (MissileManager.Instnace != null)
			_mU3DGameObject = MissileManager.Instnace.GetMissibleByName(missileName);
		if (_mU3DGameObject != null)
		{
			_mU3DGameObject.transform.position = track.CurrentPosition;
			_mU3DGameObject.transform.rotation = track.MRotation;
		}
	}

	public bool IsEnd
	{
		get { return _mIsEnd; }
	}

	/// <summary>
	/// Advances the track one frame and moves the missile object along it.
	/// </summary>
	public void Update()
	{
		if (_mIsEnd)
			return;
		_mMotionTrack.Update();
		if (_mU3DGameObject != null && !_mIsEnd)
			_mU3DGameObject.transform.position = _mMotionTrack.CurrentPosition;
	}

	/// <summary>
	/// 命中目标：在当前位置播放命中特效
	/// </summary>
	public virtual void OnTouchTarget()
	{
		if (string.IsNullOrEmpty(_mHitEffectName))
			return;
		Object res = Resources.Load(_mHitEffectName);
		if (res == null)
			return;
		GameObject hit = Object.Instantiate(res, _mMotionTrack.CurrentPosition, Quaternion.identity) as GameObject;
		if (hit != null)
			Object.Destroy(hit, 2.0f);
	}

	/// <summary>
	/// 飞行结束：销毁表现物体
	/// </summary>
	public virtual void OnEnd()
	{
		_mIsEnd = true;
		if (_mU3DGameObject != null)
		{
			Object.Destroy(_mU3DGameObject);
			_mU3DGameObject = null;
		}
	}
}
