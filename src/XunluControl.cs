using System.Collections;
using UnityEngine;

/// <summary>
/// Automatic path finding of the player's ship to a target (straight over the sea, at the ships'
/// speed); DoStopPathfinding stops it.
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

	public void MoveTo(Vector3 target)
	{
		DoStopPathfinding();
		target.y = transform.position.y;
		_mIsPathfinding = true;
		StartCoroutine(Sail(target));
	}

	private IEnumerator Sail(Vector3 target)
	{
		while (_mIsPathfinding && (transform.position - target).sqrMagnitude > 0.0001f)
		{
			transform.position = Vector3.MoveTowards(transform.position, target, WarshipL.MOVE_SPEED * Time.deltaTime);
			yield return null;
		}
		_mIsPathfinding = false;
	}
}
