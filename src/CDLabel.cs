/*
 * Counts down once per second on a UILabel after OnCDgun is called. When the count runs out it
 * stops itself, pauses the game, opens a buy-gun dialogue carrying GunName, and hides its own
 * object.
 */
using UnityEngine;

public class CDLabel : MonoBehaviour {

	private UILabel Label;
	/// <summary>
	/// Starts at 11 so the first tick, which runs at once, shows 10. The 12th tick, about 11
	/// seconds in, finds 0 and ends the countdown.
	/// </summary>
	private int CDseconds = 11;
	public string GunName;
	string DialoguePath = "UIRes/BuyGunDialogue";
	// Use this for initialization
	void Start () {
	
		Label = this.GetComponent<UILabel> ();
	}
	

	public void OnCDgun()
	{
		InvokeRepeating ("CDRepeat", 0, 1);
	}


	// Update is called once per frame
	void Update () {
	
	}
	
	private void CDRepeat()
	{
		if (CDseconds > 0) {
			CDseconds--;
			Label.text = CDseconds.ToString ();
		} else {
			EndCDgun();

		}


	}
	//结束Gungun
	private void EndCDgun()
	{
		this.CancelInvoke ("CDRepeat");
		OpenBuyGun ();
		this.gameObject.SetActive (false);
	}

	//开启购买
	private void OpenBuyGun()
	{
		// With no gun name the dialogue is skipped, but EndCDgun still hides the label.
		if (GunName == null || GunName == string.Empty)
			return ;
		//暂停游戏
		Time.timeScale = 0;
		GameObject DialoguePrefab = Resources.Load<GameObject>(DialoguePath);
		
		GameObject Dialogue = Instantiate(DialoguePrefab) as GameObject;
		Dialogue.name = "BuyGunDialogue";
		Dialogue.transform.parent = this.transform.parent.parent.parent.Find("Dialogue");
		Dialogue.transform.localPosition = new Vector3(0,0,0);
		Dialogue.transform.localScale = new Vector3(1,1,1);
		//赋值
		Dialogue.transform.Find("Content").GetComponent<BuyGunContent>().GunName = GunName;
	}
}
