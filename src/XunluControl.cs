using UnityEngine;

/// <summary>
/// Automatic path finding of the player's ship to a target; DoStopPathfinding stops it.
/// </summary>
public class XunluControl : MonoBehaviour
{
	public static XunluControl Instance = null;

	private bool _mIsPathfinding = false;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void DoStopPathfinding()
	{
		_mIsPathfinding = false;
		StopAllCoroutines();
	}
}
