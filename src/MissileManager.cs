/*
 * Keeps pools of pre-built, hidden missile particle objects loaded from Resources, one list per
 * enum type, so that firing code can take a ready object instead of instantiating on demand.
 * StartProduceMissile runs a coroutine that tops each pool up by one object per 0.1-second step
 * until frequent pools hold 12 and common pools hold 6. GetMissibleByName pops the last object of
 * the pool whose full resource path matches the requested name and activates it, or loads a new
 * one when no pool matches or that pool is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissileManager : MonoBehaviour
{
    /// <summary>
    /// Prepended to each enum name to form the Resources path, e.g. S_TankB1 becomes
    /// TempArtist/Prefab/Particle/S_TankB1; GetMissibleByName expects names in this full form.
    /// </summary>
    string resourcePrex = "TempArtist/Prefab/Particle/";
    /// <summary>
    /// Pool sizes the coroutine fills up to; each pass adds at most one object per type.
    /// </summary>
    private int maxFrequentCount = 12;
    private int maxCommonCount = 6;

    Dictionary<EFrequentMissileType, List<GameObject>> dictFrequentMissile = new Dictionary<EFrequentMissileType, List<GameObject>>();

    Dictionary<ECommonMissileType, List<GameObject>> dictCommonMissile = new Dictionary<ECommonMissileType, List<GameObject>>();

    Dictionary<string, List<GameObject>> dictOtherMissile = new Dictionary<string, List<GameObject>>();

    public enum EFrequentMissileType
    {
        S_TankA1_L,
        S_TankA1_R,
        S_TankB1,
        S_TankC1,
    }

    public enum ECommonMissileType
    {
        S_ATankA1,
        S_ATankB1,
        S_ATankC1,
        S_SPRLA1,
        S_SPRLB1,
        S_SPRLC1
    }

    private static MissileManager instance = null;
    /// <summary>
    /// Finds the scene's MissileManager on first use and caches it; stays null while none exists.
    /// </summary>
    public static MissileManager Instnace
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(MissileManager)) as MissileManager;
            }

            return instance;
        }

    }

    public void StartProduceMissile()
    {
        StopCoroutine("ProduceMissile");
        StartCoroutine(ProduceMissile());
    }

    private IEnumerator ProduceMissile()
    {
        float timeInterval = 0.1f;

        while (true)
        {
            // The bound is the last enum value plus one (3 + 1 = 4), so every frequent type is
            // visited; a value added after S_TankC1 needs this bound changed.
            for (int i = 0; i < (int)EFrequentMissileType.S_TankC1 + 1; i++)
            {
                EFrequentMissileType type = (EFrequentMissileType)i;

                if (dictFrequentMissile.ContainsKey(type))
                {
                    List<GameObject> listGo = dictFrequentMissile[type];

                    if (listGo.Count < maxFrequentCount)
                    {
                        listGo.Add(InitMissileByName(resourcePrex, type.ToString()));

                        yield return new WaitForSeconds(timeInterval);
                    }
                }
                else
                {
                    // A type with no list yet gets one holding its first object, so on the first
                    // pass every type gets a pool, one per step.
                    List<GameObject> listGo = new List<GameObject>();

                    dictFrequentMissile[type] = listGo;

                    listGo.Add(InitMissileByName(resourcePrex, type.ToString()));

                    yield return new WaitForSeconds(timeInterval);
                }
            }

            for (int i = 0; i < (int)ECommonMissileType.S_SPRLC1 + 1; i++)
            {
                ECommonMissileType type = (ECommonMissileType)i;

                if (dictCommonMissile.ContainsKey(type))
                {
                    List<GameObject> listGo = dictCommonMissile[type];

                    if (listGo.Count < maxCommonCount)
                    {
                        listGo.Add(InitMissileByName(resourcePrex, type.ToString()));

                        yield return new WaitForSeconds(timeInterval);
                    }
                }
                else
                {
                    List<GameObject> listGo = new List<GameObject>();

                    dictCommonMissile[type] = listGo;

                    listGo.Add(InitMissileByName(resourcePrex, type.ToString()));

                    yield return new WaitForSeconds(timeInterval);
                }
            }

            // This wait keeps the endless loop yielding once every pool is full and no step above
            // has waited.
            yield return new WaitForSeconds(timeInterval);
        }
    }

    private GameObject InitMissileByName(string name)
    {
        Object resObj = Resources.Load(name);
        if (resObj != null)
        {
            // Parked under this manager, 10000 units below its origin and inactive, so pooled
            // objects stay out of sight until handed out.
            GameObject target = Instantiate(resObj) as GameObject;
            target.transform.parent = transform;
            target.transform.localPosition = new Vector3(0f, -10000, 0f);
            target.transform.rotation = Quaternion.identity;
            target.name = name;
            target.SetActiveRecursively(false);
            return target;
        }
        else
        {
            return null;
        }
    }

    private GameObject InitMissileByName(string resourcePrex, string name)
    {
        return InitMissileByName(resourcePrex + name);
    }

    public GameObject GetMissibleByName(string missileName)
    {
        GameObject target = null;

        foreach (EFrequentMissileType type in dictFrequentMissile.Keys)
        {
            if (resourcePrex + type.ToString() == missileName)
            {
                List<GameObject> listGo = dictFrequentMissile[type];

                if (listGo.Count > 0)
                {
                    // Takes from the end of the list, so the most recently built object is handed
                    // out first and removal needs no shifting.
                    target = listGo[listGo.Count - 1];

                    listGo.RemoveAt(listGo.Count - 1);


                    target.SetActiveRecursively(true);

                    return target;
                }
            }
        }

        foreach (ECommonMissileType type in dictCommonMissile.Keys)
        {
            if (resourcePrex + type.ToString() == missileName)
            {
                List<GameObject> listGo = dictCommonMissile[type];

                if (listGo.Count > 0)
                {
                    target = listGo[listGo.Count - 1];

                    listGo.RemoveAt(listGo.Count - 1);

                    target.SetActiveRecursively(true);

                    return target;
                }
            }
        }

        // Reached when no pool key matches missileName or its pool is empty; the name is then used
        // as the whole Resources path.
        target = InitMissileByName(missileName);

        target.SetActiveRecursively(true);

        return target;
    }
}
