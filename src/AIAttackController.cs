using UnityEngine;

/// <summary>
/// Attack AI component; Start and Update are empty, so attaching it changes no behaviour.
/// </summary>
public class AIAttackController : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
