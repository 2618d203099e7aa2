/*
 * Base for missile paths: a subclass moves the current position from start toward end in Update
 * and may end there, while the owning missile and rotation are assigned from outside through the
 * properties.
 */
using UnityEngine;

public abstract class MotionTrack 
{
	protected bool		 	_mEnabled = false;
	protected MissileL 		missile;
	protected Vector3		_mStartPosition;
	protected Vector3		_mEndPosition;
	protected Vector3		_mCurrentPosition;
	/// <summary>
	/// Dirvation from straight to destination
	/// </summary>
	protected Quaternion	rotation;
	
	public abstract void OnStart();
	public abstract void OnEnd();
	public abstract void Update();
	
	public MissileL mMissile
	{
		get { return missile;}
		set { missile = value; }
	}
	public Vector3 CurrentPosition
	{
		get { return _mCurrentPosition; }
		set { _mCurrentPosition = value; }
	}
	public Quaternion MRotation
	{
		get { return rotation; }
		set { rotation = value; }
	}
}
