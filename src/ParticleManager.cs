/*
 * Owns the live particle effects: CreateParticle builds, initializes and registers one, Update
 * drops those no longer alive, and Release tears all of them down.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleManager
{
	public List<ParticleEffect> _particleList = new List<ParticleEffect>();

	public ParticleManager()
	{
	}

	public void Initialize() 
	{
	}

	public void Release()
	{
		foreach( ParticleEffect particle in _particleList )
		{
			particle.Release();
		}
		
		_particleList.Clear();
	}

	public void Update()
	{		
		// Dead effects are collected first and removed afterwards, because removing from the list
		// inside its own foreach would throw.
		List<ParticleEffect> needRemoveList = new List<ParticleEffect>();
		foreach(ParticleEffect particle in _particleList)
		{
			if (false == particle._isAlive)
			{
				needRemoveList.Add(particle);
			}
		}
		if (0 == needRemoveList.Count) return;

		foreach (ParticleEffect particle in needRemoveList)
		{
			RemoveParticle(particle);
		}
		needRemoveList.Clear();

	}

	public ParticleEffect CreateParticle(string resourceName)
	{
		ParticleEffect particle = new ParticleEffect(resourceName);

		particle.Initialze();
		_particleList.Add(particle);
	
		return particle;
	}


	public void RemoveParticle(ParticleEffect particle)
	{
		particle.Release();
		_particleList.Remove(particle);
	}
}
