using UnityEngine;

/// <summary>
/// Shows a specified screen when the object is clicked.
/// </summary>

public class JumpButton : MonoBehaviour
{
	public bool NotOpenLoad;
	public string BackScene;
	public string NormalName ="back";
	public string PressName ="back_press";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// A null BackScene also passes this check.
		if (BackScene != string.Empty)
		{
			GetComponentInChildren<UISprite>().spriteName =NormalName;
			// Unpauses in case it was paused by the mall jump.
			Time.timeScale =1 ;
			if(NotOpenLoad)
			{
				// NotOpenLoad switches scenes directly. Otherwise the loading dialogue on this
				// object loads the scene.
				Application.LoadLevel(BackScene);
			}else{
				GetComponent<DialoguShow>().Father=transform.parent;
				GetComponent<DialoguShow>().Open(BackScene);
			}
			
		}
	}

	void OnPress(){
		if (BackScene != string.Empty)
		{
	
			GetComponentInChildren<UISprite>().spriteName =PressName;
			
		}
	}
}
