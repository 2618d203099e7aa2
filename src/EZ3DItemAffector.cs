/*
 * An empty component: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class EZ3DItemAffector : MonoBehaviour
{
	public EZ3DItemAffector()
		: base()
	{

	}

	void Start()
	{

	}

	void Update()
	{

	}
}
