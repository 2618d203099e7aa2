/*
 * Counts down from a remaining time in milliseconds, rewriting TimeText each frame as hours,
 * minutes and seconds until it reaches zero.
 */
using UnityEngine;

/// <summary> A countdown label: ActiveCDTiming starts it with the remaining milliseconds. </summary>
public class CDTiming : MonoBehaviour
{
	public SpriteText TimeText;

	private float _mEndTime = 0.0f;
	private bool _mActive = false;

	public void ActiveCDTiming(long remainMilliseconds)
	{
		_mEndTime = Time.time + remainMilliseconds / 1000.0f;
		_mActive = true;
		UpdateText();
	}

	private void Update()
	{
		if (_mActive)
		{
			UpdateText();
		}
	}

	private void UpdateText()
	{
		int remain = Mathf.CeilToInt(_mEndTime - Time.time);
		if (remain <= 0)
		{
			remain = 0;
			_mActive = false;
		}
		// For example, 3725 seconds left reads 01:02:05.
		TimeText.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", remain / 3600, remain / 60 % 60, remain % 60);
	}
}
