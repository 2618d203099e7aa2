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
}

/// <summary>
/// One particle effect made from the prefab resourceName; alive from Initialze until Release.
/// </summary>
public class ParticleEffect
{
	public bool _isAlive = false;

	private string _mResourceName;
	private GameObject _mEffectObject;

	public ParticleEffect(string resourceName)
	{
		_mResourceName = resourceName;
	}

	public void Initialze()
	{
		UnityEngine.Object prefab = Resources.Load(_mResourceName);
		if (null == prefab)
		{
			_isAlive = false;
			return;
		}

		_mEffectObject = Object.Instantiate(prefab) as GameObject;
		_isAlive = null != _mEffectObject;
	}

	public void Release()
	{
		if (null != _mEffectObject)
		{
			Object.Destroy(_mEffectObject);
			_mEffectObject = null;
		}
		_isAlive = false;
	}
}
