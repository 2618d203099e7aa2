using UnityEngine;

/// <summary>
/// Runs the particle effects of the scene: each frame it drops the effects that have ended, and
/// it releases them all when the starter object goes.
/// </summary>
public class EffectManager : MonoBehaviour
{
	private ParticleManager _mParticleManager = new ParticleManager();

	void Awake()
	{
		_mParticleManager.Initialize();
	}

	void Update()
	{
		_mParticleManager.Update();
	}

	void OnDestroy()
	{
		_mParticleManager.Release();
	}

	/// <summary>
	/// A particle effect at position, for lifeTime seconds.
	/// </summary>
	public ParticleEffect CreateParticle(string resourceName, Vector3 position, float lifeTime)
	{
		ParticleEffect particle = _mParticleManager.CreateParticle(resourceName);
		particle.Place(position, lifeTime);
		return particle;
	}

	/// <summary>
	/// How many effects are kept (one that has ended goes on the next frame).
	/// </summary>
	public int ParticleCount
	{
		get { return _mParticleManager._particleList.Count; }
	}
}

/// <summary>
/// One particle effect made from the prefab resourceName; alive from Initialze until Release, or
/// until its life time (Place) has run out.
/// </summary>
public class ParticleEffect
{
	private string _mResourceName;
	private GameObject _mEffectObject;
	private float _mEndTime = -1f;

	public ParticleEffect(string resourceName)
	{
		_mResourceName = resourceName;
	}

	public bool _isAlive
	{
		get { return null != _mEffectObject && (_mEndTime < 0f || Time.time < _mEndTime); }
	}

	public void Initialze()
	{
		UnityEngine.Object prefab = string.IsNullOrEmpty(_mResourceName) ? null : Resources.Load(_mResourceName);
		if (null != prefab)
			_mEffectObject = Object.Instantiate(prefab) as GameObject;
	}

	/// <summary>
	/// Puts the effect at position; it ends after lifeTime seconds (never when not above zero).
	/// </summary>
	public void Place(Vector3 position, float lifeTime)
	{
		if (null != _mEffectObject)
			_mEffectObject.transform.position = position;
		_mEndTime = lifeTime > 0f ? Time.time + lifeTime : -1f;
	}

	public void Release()
	{
		if (null != _mEffectObject)
		{
			Object.Destroy(_mEffectObject);
			_mEffectObject = null;
		}
	}
}
