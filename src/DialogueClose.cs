/*
 * Closes the enclosing dialogue. The pressed sprite is the background's name plus "_press". A
 * click restores the normal sprite, sets Time.timeScale back to 1 so a paused game resumes, and
 * destroys the parent.
 */
using UnityEngine;

public class DialogueClose : MonoBehaviour {

	private string PressName;
	
	private string NormalName;
	
	// Use this for initialization
	void Start () {
		NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;
		PressName = NormalName + "_press";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnPress(){
		
		if(PressName != null)
		{
			this.GetComponentInChildren<UISprite>().spriteName = PressName;
		}
		
	}

	void OnClick() {
		if(NormalName != null)
		{
			this.GetComponentInChildren<UISprite>().spriteName = NormalName;
		}
		Time.timeScale = 1 ;

		Destroy(this.transform.parent.gameObject);

	}
}
