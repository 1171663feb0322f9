/*
 * Shows a "_press" sprite while pressed and restores the normal one on click, then sets game time
 * back to normal speed and destroys its grandparent object.
 */
using UnityEngine;

public class CancelButton : MonoBehaviour {
	private string PressName;
	private string NormalName;

	// Use this for initialization
	void Start () {
		NormalName = transform.Find ("Background").GetComponent<UISprite>().spriteName;
		PressName = NormalName + "_press";
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnPress(){
		if(PressName != null){
			GetComponentInChildren<UISprite>().spriteName = PressName;
		}
	}

	void OnClick(){
		if(NormalName != null){
			GetComponentInChildren<UISprite>().spriteName = NormalName;
		}
		Time.timeScale = 1;
		// Destroys two levels up, so the button must sit two levels below the object it closes.
		Destroy(transform.parent.parent.gameObject);
	}
}
