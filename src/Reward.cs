using UnityEngine;

public class Reward : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// The object removes itself half a second after it appears.
		Destroy(this.gameObject,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
