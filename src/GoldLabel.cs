using UnityEngine;

public class GoldLabel : MonoBehaviour {

	// Use this for initialization
	private UILabel GoldLab ;
	void Start () {
		GoldLab = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame, so any change to the gold count shows immediately.
		GoldLab.text = Dplayer.PlayerLocalData.GoldCoin.ToString();
	}
}
