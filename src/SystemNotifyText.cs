using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scrolling system notice line. Messages queue up and are shown one after another, each
/// for ShowSeconds.
/// </summary>
public class SystemNotifyText : MonoBehaviour
{
	private static Queue<string> _mMessages = new Queue<string>();

	public SpriteText NotifyText;
	public float ShowSeconds = 5.0f;

	private float _mShowEndTime = 0.0f;

	public static void AddMessage(string message)
	{
		_mMessages.Enqueue(message);
	}

	private void Update()
	{
		if (Time.time < _mShowEndTime)
			return;

		if (_mMessages.Count > 0)
		{
			NotifyText.Text = _mMessages.Dequeue();
			_mShowEndTime = Time.time + ShowSeconds;
		}
		else if (_mShowEndTime > 0.0f)
		{
			NotifyText.Text = string.Empty;
			_mShowEndTime = 0.0f;
		}
	}
}
