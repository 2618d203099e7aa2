using UnityEngine;

public class AnimTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        Animation animation = this.GetComponentInChildren<Animation>();
        if (animation)
        {
            // Any collider entering cross-fades the first Animation found in children to the "die"
            // clip.
            animation.CrossFade("die");
        }
    }
    void OnTriggerExit(Collider other)
    {
    }
}
