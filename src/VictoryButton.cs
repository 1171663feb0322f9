/*
 * Handles the continue and replay buttons of the victory dialogue. A click adds the gold and
 * diamonds set by UILevePanel, saves player data, opens the level loading panel under the
 * dialogue's grandparent and destroys the dialogue.
 */
using UnityEngine;

public class VictoryButton : MonoBehaviour
{
	public int AddGold;
	public int AddDiamond;
	public string JumpScale;


	public bool Replay = false;
	private string PressName;
	private string NormalName;
	private Transform Father;

	// Use this for initialization
	void Start ()
	{
		// JumpScale is overwritten here, whatever the inspector set.
		JumpScale = "leve";
		NormalName = transform.Find ("Background").GetComponent<UISprite> ().spriteName;
		// The pressed sprite is the normal name plus "_press", so "btn" becomes "btn_press".
		PressName = NormalName + "_press";
		Father = transform.parent.parent;    
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnPress ()
	{


				if (PressName != null) {
						GetComponentInChildren<UISprite> ().spriteName = PressName;
				}
	}

	void OnClick ()
	{


		// A replay after a diamond award steps the stored level back by one. From level 0 it moves
		// to level 5 of the previous map, so Map 2 Leve 0 becomes Map 1 Leve 5.
		if (Replay && AddDiamond > 0) {
						if (Dplayer.PlayerLocalLeve.Leve > 0)
								Dplayer.PlayerLocalLeve.Leve--;
						else {
						
								Dplayer.PlayerLocalLeve.Map--;
				Dplayer.PlayerLocalLeve.Leve =5;
						}

				}

				if (NormalName != null) {
						GetComponentInChildren<UISprite> ().spriteName = NormalName;
				}
		Dplayer.PlayerLocalData.GoldCoin += AddGold;
		Dplayer.PlayerLocalData.Diamond +=  AddDiamond;
		Dplayer.UpdataPlayerData();
		Open ();

		Destroy (transform.parent.gameObject);

	}
	

	void Open(){
		
		string LoadingPanel = "UIRes/LoadingLeve";
		if (Father== null)
			return;
		GameObject OpenPanel = Resources.Load<GameObject> (LoadingPanel);
		GameObject Pan = Instantiate (OpenPanel) as GameObject;
		Pan.transform.parent = Father;
		Pan.transform.localScale = new Vector3 (1f, 1f, 1f);
		
	}
}
