using UnityEngine;

public class ShadeTexture : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick(){
	
		
		transform.parent.GetComponent<LoadingLeve>().OnContinueLoading();
		
	}
}
