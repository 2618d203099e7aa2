using UnityEngine;

/// <summary>
/// Move AI component; both Unity callbacks are empty, so it adds no behaviour yet.
/// </summary>
public class AIMoveController : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
