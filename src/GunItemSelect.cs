/*
 * Shows a gun's stats in the Doc panel when its item is clicked. It sets the gun image and colors
 * the crit, penetrate and dizziness icons white when that stat is above zero and black otherwise.
 * It also sets three fill bars, which Start first fills with placeholder values.
 */
using UnityEngine;
using System;

public class GunItemSelect : MonoBehaviour {

	public GunConf Conf;
	// Use this for initialization
	void Start () {

		SetGunOptionBar("SpeedOption",8);
		SetGunOptionBar("HurtOption",1.5f);
		SetGunOptionBar("PriceOption",0);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick()
	{
		// The image sprite name is the config name plus "_img".
		GameObject.Find("Doc/GunSprite").GetComponent<UISprite>().spriteName=Conf.Name+"_img";
	 	
		if(Conf.Crit > 0)
		{
		   GameObject.Find("Doc/GunOption/CritOption/Icon").GetComponent<UISprite>().color = Color.white;
		}else{
			GameObject.Find("Doc/GunOption/CritOption/Icon").GetComponent<UISprite>().color = Color.black;
		}
		if(Conf.Penetrate > 0)
		{
			GameObject.Find("Doc/GunOption/PenetrateOption/Icon").GetComponent<UISprite>().color = Color.white;
		}else{
			GameObject.Find("Doc/GunOption/PenetrateOption/Icon").GetComponent<UISprite>().color = Color.black;
		}
		if(Conf.Dizziness > 0)
		{
			GameObject.Find("Doc/GunOption/DizzinessOption/Icon").GetComponent<UISprite>().color = Color.white;
		}else{
			GameObject.Find("Doc/GunOption/DizzinessOption/Icon").GetComponent<UISprite>().color = Color.black;
		}
	 
		SetGunOptionBar("SpeedOption",(float)Conf.ShootSpeed);
		SetGunOptionBar("HurtOption",(float)Conf.Attack);
		SetGunOptionBar("PriceOption",Conf.ExpendGold);
	}
	/// <summary>
	/// Each bar divides its value by 10 for speed, 100 for price and 50 otherwise, then clamps to
	/// 0..1. For example, speed 8 fills 0.8, hurt 1.5 fills 0.03, and price 250 fills 1.
	/// </summary>
	private void SetGunOptionBar(String Name,float Value){
		float Amount =50f ;
		if(Name=="SpeedOption")
		{
			Amount =10f ;
		}
		if(Name=="PriceOption")
		{
			Amount =100f ;
		}

		String url ="Doc/GunOption/"+Name+"/Bar" ;
		float AmountValue=Value/Amount ;
		if(AmountValue<0)
		{
			AmountValue=0;
		}

		if(AmountValue >1)
		{
			AmountValue=1 ;
		}
		GameObject.Find(url).GetComponent<UISprite>().fillAmount= AmountValue;

	}
}
