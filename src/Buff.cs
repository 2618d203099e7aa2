/*
 * Tracks a buff's data entries and spawned effect objects, creating both lists in Init and
 * emptying them in UnInit.
 */
using System.Collections.Generic;
using UnityEngine;

public class Buff
{
    private List<BuffData> _mBuffDataList;
    private List<GameObject> _mBuffEffectList;

	public Buff ()
	{
	}

    public void Init()
    {
        _mBuffDataList = new List<BuffData>();
        _mBuffEffectList = new List<GameObject>();
    }

    /// <summary>
    /// Needs Init to have run first, since the lists start out null.
    /// </summary>
    public void UnInit()
    {
        _mBuffDataList.Clear();

        foreach (GameObject go in _mBuffEffectList)
        {
            Object.DestroyImmediate(go);
        }

        _mBuffEffectList.Clear();
    }

    void Update()
    {

    }
}
