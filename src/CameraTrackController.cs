using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the camera tracks (recorded camera paths) of battles and copies. A track can be paused
/// and resumed; a resumed track goes on from where it stopped, or from the given frame.
/// </summary>
public class CameraTrackController : MonoBehaviour
{
	private Dictionary<string, int> _mPausedTracks = new Dictionary<string, int>();
	private Dictionary<string, int> _mTrackFrames = new Dictionary<string, int>();

	public void PauseTrack(string trackName)
	{
		if (string.IsNullOrEmpty(trackName))
		{
			return;
		}
		int frame;
		_mTrackFrames.TryGetValue(trackName, out frame);
		_mPausedTracks[trackName] = frame;
	}

	/// <summary>
	/// Resumes the track at frame, or where it was paused when frame is negative.
	/// </summary>
	public void ResumeTrack(string trackName, int frame)
	{
		if (string.IsNullOrEmpty(trackName))
		{
			return;
		}
		int pausedFrame;
		if (_mPausedTracks.TryGetValue(trackName, out pausedFrame))
		{
			_mPausedTracks.Remove(trackName);
		}
		_mTrackFrames[trackName] = frame < 0 ? pausedFrame : frame;
	}

	void Update()
	{
		List<string> playing = new List<string>(_mTrackFrames.Keys);
		foreach (string track in playing)
		{
			if (!_mPausedTracks.ContainsKey(track))
			{
				_mTrackFrames[track]++;
			}
		}
	}
}
