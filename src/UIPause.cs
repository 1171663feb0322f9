/*
 * Opens the pause dialogue on a click or the Escape key, freezing time and restoring the button's
 * normal sprite.
 */
using UnityEngine;

public class UIPause : MonoBehaviour
{
		public GameObject DialoguePanel;
	public string NormalName = "pause";
	public string PressName = "pause_press";

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Escape is ignored while time is already frozen, so a paused game does not open a second
		// dialogue.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (Time.timeScale > 0.0f) {
				OnClick ();
			}
		}
	}


	void OnClick ()
	{
		GetComponentInChildren<UISprite> ().spriteName = NormalName;


		Time.timeScale = 0.0f;
		GameObject Pan = Instantiate (DialoguePanel) as GameObject;
		Pan.transform.parent = transform.parent;
		Pan.transform.localScale = new Vector3 (1f, 1f, 1f);
		// OnPress raises the shared leveCamera.OnButton flag, and this lowers it once the dialogue
		// is open.
		leveCamera.OnButton = false;
	}

	void OnPress ()
	{
		 
		leveCamera.OnButton = true;
		GetComponentInChildren<UISprite> ().spriteName = PressName;
	}


}
