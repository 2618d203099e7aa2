/*
 * Sends pointer and drag input to the listeners that were added, taking it from two sources.
 * Update polls mouse button 0 each frame for press and release. Move begin, move and move end come
 * from the static FingerGestures events, which this component holds only while it is enabled.
 * Dispatch offers each event to the listeners in turn and stops at the first one that takes it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receiver of finger (touch or mouse) input on the 3D scene. Each method returns true when it
/// used the event, which then goes to no other listener.
/// </summary>
public interface IFingerEventListener
{
	bool IsFingerEventActive();
	void SetFingerEventActive(bool active);
	bool OnFingerDownEvent(int fingerIndex, Vector2 fingerPos);
	bool OnFingerUpEvent(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	bool OnFingerMoveBeginEvent(int fingerIndex, Vector2 fingerPos);
	bool OnFingerMoveEvent(int fingerIndex, Vector2 fingerPos);
	bool OnFingerMoveEndEvent(int fingerIndex, Vector2 fingerPos);
	bool OnFingerPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2);
	bool OnFingerPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta);
	bool OnFingerPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2);
	bool OnFingerStationaryBeginEvent(int fingerIndex, Vector2 fingerPos);
	bool OnFingerStationaryEvent(int fingerIndex, Vector2 fingerPos, float elapsedTime);
	bool OnFingerStationaryEndEvent(int fingerIndex, Vector2 fingerPos, float elapsedTime);
	bool OnFingerDragBeginEvent(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	bool OnFingerDragMoveEvent(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	bool OnFingerDragEndEvent(int fingerIndex, Vector2 fingerPos);
}

/// <summary>
/// Hands the finger input on the 3D scene to its listeners, the one added last first, until one
/// uses it. Press and release come from the pointer, moves from FingerGestures.
/// </summary>
public class FingerEvent : MonoBehaviour
{
	/// <summary>
	/// Kept in the order the listeners were added, with no duplicates. Dispatch walks this list
	/// from the end.
	/// </summary>
	private List<IFingerEventListener> _mListeners = new List<IFingerEventListener>();
	/// <summary>
	/// Time.time of the last press of button 0. At release it is subtracted to give timeHeldDown: a
	/// press at 3.2 s and a release at 3.7 s give 0.5.
	/// </summary>
	private float _mDownTime;

	public void Add3DEventListener(IFingerEventListener listener)
	{
		if (!_mListeners.Contains(listener))
		{
			_mListeners.Add(listener);
		}
	}

	public void Remove3DEventListener(IFingerEventListener listener)
	{
		_mListeners.Remove(listener);
	}

	void OnEnable()
	{
		FingerGestures.OnFingerMoveBegin += OnFingerMoveBegin;
		FingerGestures.OnFingerMove += OnFingerMove;
		FingerGestures.OnFingerMoveEnd += OnFingerMoveEnd;
	}

	/// <summary>
	/// Mirrors OnEnable, so that a disabled component is not left attached to the static events.
	/// </summary>
	void OnDisable()
	{
		FingerGestures.OnFingerMoveBegin -= OnFingerMoveBegin;
		FingerGestures.OnFingerMove -= OnFingerMove;
		FingerGestures.OnFingerMoveEnd -= OnFingerMoveEnd;
	}

	void Update()
	{
		// Mouse input is always reported as finger 0. A press and a release can both fire in the
		// same frame.
		Vector2 pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButtonDown(0))
		{
			_mDownTime = Time.time;
			Dispatch(l => l.OnFingerDownEvent(0, pos));
		}
		if (Input.GetMouseButtonUp(0))
		{
			float held = Time.time - _mDownTime;
			Dispatch(l => l.OnFingerUpEvent(0, pos, held));
		}
	}

	private void OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
	{
		Dispatch(l => l.OnFingerMoveBeginEvent(fingerIndex, fingerPos));
	}

	private void OnFingerMove(int fingerIndex, Vector2 fingerPos)
	{
		Dispatch(l => l.OnFingerMoveEvent(fingerIndex, fingerPos));
	}

	private void OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos)
	{
		Dispatch(l => l.OnFingerMoveEndEvent(fingerIndex, fingerPos));
	}

	private void Dispatch(System.Func<IFingerEventListener, bool> handle)
	{
		// A snapshot, so a listener that adds or removes listeners while it handles the event does
		// not upset the loop.
		List<IFingerEventListener> listeners = new List<IFingerEventListener>(_mListeners);
		for (int i = listeners.Count - 1; i >= 0; i--)
		{
			// An inactive listener is skipped without ending the dispatch.
			if (listeners[i].IsFingerEventActive() && handle(listeners[i]))
			{
				return;
			}
		}
	}
}
