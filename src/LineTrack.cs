/*
 * Moves a point in a straight line from start to end over a fixed time, lerping each axis by the
 * elapsed share every Update, then notifies the attached missile on arrival.
 */
using UnityEngine;

public class LineTrack : MotionTrack
{		
	private float mRunningTimer;
	private float mRunningTime; 
	public LineTrack(Vector3 startPosition, Vector3 endPosition, float speed, float targetSpeed)
	{
		_mStartPosition = startPosition;
		_mEndPosition = endPosition;
		_mCurrentPosition = _mStartPosition;
		// Time is distance over closing speed, e.g. 10 units at speeds 3 and 2 gives 2 seconds.
		mRunningTime = (startPosition - endPosition).magnitude / (speed + targetSpeed);	// 计算飞行时间
		mRunningTimer = 0.0f;
		
		OnStart();
	}
	
	public override void OnStart()
	{}
	
	public override void OnEnd()
	{
		if (missile != null)
		{
			missile.OnTouchTarget();
			missile.OnEnd();
		}
	}
	
	public override void Update()
	{	
		if (mRunningTime > 0.0f)
		{
			bool isArrived = false;
			
			mRunningTimer += Time.deltaTime;
			// Clamping makes the rate exactly 1, so the point lands on the end.
			if (mRunningTimer > mRunningTime)
			{
				mRunningTimer = mRunningTime;
				isArrived = true;
			}
			
			float runningRate = mRunningTimer / mRunningTime;
			
			_mCurrentPosition.x = Mathf.Lerp(_mStartPosition.x, _mEndPosition.x, runningRate);
			_mCurrentPosition.y = Mathf.Lerp(_mStartPosition.y, _mEndPosition.y, runningRate);
			_mCurrentPosition.z = Mathf.Lerp(_mStartPosition.z, _mEndPosition.z, runningRate);
			
			if (isArrived == true)
			{
				// Zeroing the time stops later Updates, so OnEnd runs once.
				mRunningTime = 0.0f;
				OnEnd();
			}
		}
	}
}
