/*
 * Shows three damage overlays for 0.5 s whenever the player's HP drops while still above 0.
 */
using UnityEngine;

public class SufferInjury : MonoBehaviour {
	
	private float TempHp;
	private bool IsShow = false;
	// Use this for initialization
	private GameObject Left;
	private GameObject Right;
	private GameObject HelpMe;
	void Start () {

		TempHp = DLeve.PlayHp;
		Left = this.transform.FindChild ("Left").gameObject;
		Right = this.transform.FindChild ("Right").gameObject;
		HelpMe = this.transform.FindChild ("HelpMe").gameObject;

		HelpMe.SetActive(false);
		Right.SetActive(false);
		Left.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		if (DLeve.PlayHp < TempHp && DLeve.PlayHp > 0 && IsShow == false) {
			Show();
			Invoke("Close",0.5F);
			// TempHp only moves down here. After healing from 500 to 600, damage to 550 is still
			// above 500 and shows nothing. Drops that happen while the overlays are showing are
			// caught after Close.
			TempHp = DLeve.PlayHp;
		}
	}

	//关闭函数
	private void Close()
	{
		this.IsShow = false;
		HelpMe.SetActive(false);
		Right.SetActive(false);
		Left.SetActive(false);
		CancelInvoke ("Close");
	}

	//打开函数
	private void Show()
	{
		this.IsShow = true;
		HelpMe.SetActive(true);
		Right.SetActive(true);
		Left.SetActive(true);
	}
}
