using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Called with the affector when it starts and when it has ended.
/// </summary>
public delegate void AffectorDelegate(Affector affector);

/// <summary>
/// A timed change applied to a set of objects (e.g. AffectorDelayFade). DoAffect starts it: the
/// arguments are the objects it works on; it calls the start delegate at once and the end delegate
/// (_mEndDelegate) when it has finished.
/// </summary>
public abstract class Affector
{
	protected List<GameObject> _mGameObjectList = new List<GameObject>();

	protected AffectorDelegate _mEndDelegate;

	public virtual void DoAffect(AffectorDelegate startDel, AffectorDelegate endDel, params object[] args)
	{
		_mGameObjectList.Clear();
		foreach (object arg in args)
		{
			GameObject go = arg as GameObject;
			if (null != go)
			{
				_mGameObjectList.Add(go);
			}
		}

		_mEndDelegate = delegate(Affector affector)
		{
			Singleton<Globals>.Instance.MAffectorManager.RemoveAffector(affector);
			if (null != endDel)
			{
				endDel(affector);
			}
		};

		Singleton<Globals>.Instance.MAffectorManager.AddAffector(this);
		if (null != startDel)
		{
			startDel(this);
		}
	}
}

/// <summary>
/// Keeps the affectors that are running until they end.
/// </summary>
public class AffectorManager : MonoBehaviour
{
	private List<Affector> _mAffectors = new List<Affector>();

	public void AddAffector(Affector affector)
	{
		if (!_mAffectors.Contains(affector))
		{
			_mAffectors.Add(affector);
		}
	}

	public void RemoveAffector(Affector affector)
	{
		_mAffectors.Remove(affector);
	}
}
