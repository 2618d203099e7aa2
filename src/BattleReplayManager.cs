using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Unity still calls the empty Update every frame while enabled.
/// </summary>
public class BattleReplayManager : MonoBehaviour
{
    public BattleReplayManager()
    {
    }
	// Use this for initialization
	void Start ()
    {}

    // Update is called once per frame
    void Update ()
    {
	}
}
