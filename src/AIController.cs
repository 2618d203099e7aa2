using UnityEngine;

public class AIController : MonoBehaviour
{
	
    /// <summary>
    /// Unity constructs components itself, so put setup in Awake instead.
    /// </summary>
    public AIController()
	{
	}

	// Use this for initialization
	void Awake ()
	{
	}
	
	void Start ()
	{
	}
}
