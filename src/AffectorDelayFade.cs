/*
 * Deactivates every object in the inherited object list one second after an affect begins, then
 * empties the list and reports completion through the stored end delegate.
 */
using System.Collections;
using UnityEngine;

public class AffectorDelayFade : Affector
{
    public AffectorDelayFade()
    {
    }

    public override void DoAffect(AffectorDelegate startDel, AffectorDelegate endDel, params object[] args)
    {
        base.DoAffect(startDel, endDel, args);

        Singleton<Globals>.Instance.MCameraController.StartCoroutine(DoCoroutineAffector());
    }

    protected IEnumerator DoCoroutineAffector()
    {
        yield return new WaitForSeconds(1);

        foreach (GameObject go in _mGameObjectList)
        {
            go.SetActiveRecursively(false);
        }
        // Cleared so that a later run starts from an empty list.
        _mGameObjectList.Clear();
        _mEndDelegate(this);
    }
}
