/*
 * Claim button of the daily dialogue, with GetGloldCount set by DailyContent. A click reloads the
 * player data, adds that gold and saves it, then advances the daily record through the parent
 * DailyContent and destroys the dialogue two levels up.
 */
using UnityEngine;

public class GetDaily: MonoBehaviour {

	public int GetGloldCount ;

	private string PressName;
	
	private string NormalName;

	
	// Use this for initialization
	void Start () {
		NormalName = transform.Find("Background").GetComponent<UISprite>().spriteName;
		
		if (PressName == null || PressName == string.Empty)
		{
			PressName = NormalName + "_press";
		}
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

		Dplayer.LoadPlayerData();
		Dplayer.PlayerLocalData.GoldCoin+=GetGloldCount ;
		Dplayer.UpdataPlayerData();

		this.transform.parent.GetComponent<DailyContent>().UpdateDailyArchive();
		Destroy(this.transform.parent.parent.gameObject);
	}
}
