/*
 * Opens the Mall scene and records in Mall.BackScenName which scene to return to, defaulting to
 * the currently loaded level.
 */
using UnityEngine;

public class JumpToMall : MonoBehaviour {
	public bool DestotyParent ;
	public bool NoButton ;
	public string BackScene ;
	
	private string PressName;
	
	private string NormalName;
	// Use this for initialization
	void Start () {

		// With NoButton set, sprites are never looked up or changed on press or click.
		if(NoButton)
			return ;

		NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;

		if (PressName == null || PressName == string.Empty)
		{
			PressName = NormalName + "_press";
		}
	}
	
	void Update () {
	
	}

	void OnClick() {
		if(NormalName != null &&NoButton==false)
		{
			this.GetComponentInChildren<UISprite>().spriteName = NormalName;
		}
		if(BackScene == null ||BackScene == string.Empty )
		{
			BackScene =Application.loadedLevelName;
		}

		Mall.BackScenName =BackScene ;

		// The parent is destroyed only when DestotyParent is false.
		if(!DestotyParent)
		{
			Destroy(this.transform.parent.gameObject);	
		}
		// From leve, the game is paused and Mall loads additively, so the level stays loaded. From
		// Config, its panel is hidden and Mall also loads additively. Any other scene is replaced
		// outright.
		if(BackScene =="leve"){

          leveCamera.OnButton=true;
		
		  Time.timeScale =0;
		  Application.LoadLevelAdditiveAsync("Mall");
	  
		}else if(BackScene =="Config"){

				GameObject.Find("UI Root (2D)/Camera/Anchor/Panel").SetActive(false);
	 		
			    Application.LoadLevelAdditiveAsync("Mall");
		}
		else{
			Application.LoadLevel("Mall");
		}

	}
	void OnPress(){
		
		if(PressName != null &&NoButton==false)
		{
			this.GetComponentInChildren<UISprite>().spriteName = PressName;
		}
		
	}
}
