using System;
using UnityEngine;

/// <summary>
/// 逻辑导弹：由飞行轨迹（MotionTrack）驱动表现物体，轨迹到达目标时回调 OnTouchTarget 和 OnEnd
/// </summary>
public class MissileL
{
	// How long a hit effect stays.
	public static float HIT_EFFECT_TIME = 2.0f;

	// 表现物体（取自 MissileManager 的池）
	protected GameObject _mU3DGameObject;
	// 飞行轨迹
	protected MotionTrack _mMotionTrack;
	// 命中特效的资源路径
	protected string _mHitEffectName;
	protected bool _mIsEnd = false;
	// Called when the missile reaches its target.
	protected Action _mTouchDelegate;

	public MissileL(string missileName, string hitEffectName, MotionTrack track, Action onTouchTarget = null)
	{
		_mHitEffectName = hitEffectName;
		_mTouchDelegate = onTouchTarget;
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
	/// The missile's object in flight (null once it has ended).
	/// </summary>
	public GameObject U3DGameObject
	{
		get { return _mU3DGameObject; }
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
	/// Lands at once: the track's end (the hit, then the end) without the rest of the flight.
	/// </summary>
	public void Finish()
	{
		if (!_mIsEnd)
			_mMotionTrack.OnEnd();
	}

	/// <summary>
	/// 命中目标：在当前位置播放命中特效
	/// </summary>
	public virtual void OnTouchTarget()
	{
		if (!string.IsNullOrEmpty(_mHitEffectName))
			Singleton<Globals>.Instance.MEffectManager.CreateParticle(_mHitEffectName, _mMotionTrack.CurrentPosition, HIT_EFFECT_TIME);
		if (_mTouchDelegate != null)
			_mTouchDelegate();
	}

	/// <summary>
	/// 飞行结束：销毁表现物体
	/// </summary>
	public virtual void OnEnd()
	{
		_mIsEnd = true;
		if (_mU3DGameObject != null)
		{
			UnityEngine.Object.Destroy(_mU3DGameObject);
			_mU3DGameObject = null;
		}
	}
}
