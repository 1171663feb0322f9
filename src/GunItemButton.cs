/*
 * Drives the buy, load and unload buttons of one gun row; an instance acts on the first of IsBuy,
 * IsLoad and IsUnload that is set. Purchases go through DGun.BuyGun. Loading and unloading update
 * DGun's loaded list, swap the row's Load and Unload buttons, and add or remove the gun's icon in
 * Foot/PanelIcon four levels up.
 */
using UnityEngine;
using System;

public class GunItemButton : MonoBehaviour {

	public bool IsBuy ;
	public bool IsLoad ;
	public bool IsUnload ;
	private Transform GrandFather ;
	private string[] GunNames ;
	private Transform GrandGrandFather ;
	public  string  Name ;
	public AudioClip SuccAudio;
	public AudioClip DefaulAudio;
	private String DialoguePath ="UIRes/OnOrding";
	private String BuyDialoguePath="UIRes/BuyGunDialogue";
	// Use this for initialization
	void Start () {

		// The unload button of gun_ump is grayed and this instance loses its unload role, so that
		// gun cannot be unloaded from here.
		if(IsUnload && Name=="gun_ump")
		{
			this.transform.parent.FindChild("UnloadButton/Background").GetComponent<UISprite>().spriteName="unload_gray";
			IsUnload =false ;
		}
		GrandFather =this.transform.parent.parent ;
		GrandGrandFather =this.transform.parent.parent.parent.parent;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		if(IsBuy){
	
			// A null result means the purchase succeeded. Otherwise the text is split on '&', and
			// a second part that parses to an integer of at least 1 is passed, with the first part
			// and the gun name, to GunPanel.OnOrder before the buy dialogue opens. If the second
			// part is not an integer, int.Parse throws.
			String result=DGun.BuyGun(Name);
		
			if(result ==null){
				BuySuccess();
			}else{
				NGUITools.PlaySound(DefaulAudio,1,1);
	
				string[] conf =result.Split(new char[]{'&'});	
				if(conf.Length<2)
					return ;
				int TID =int.Parse(conf[1]);
				if(TID<1)
					return;
				GrandFather.GetComponent<GunPanel>().GunObjectName =this.transform.parent.gameObject.name;
				GrandFather.GetComponent<GunPanel>().OnOrder(conf[1],conf[0],Name);
				OpenBuyDialogue();
			}
		}else if(IsLoad){
			LoadSuccess();

		}else if(IsUnload){

			UnLoadGun();
		}
	}

	public void BuySuccess(){


			NGUITools.PlaySound(SuccAudio,1,1);

			this.gameObject.SetActive(false);
			this.transform.parent.FindChild("GoldPrice").gameObject.SetActive(false);
			this.transform.parent.FindChild("DiamondPrice").gameObject.SetActive(false);

			this.transform.parent.parent.parent.parent.Find("Success").gameObject.SetActive(true);
			// Success is hidden again after one second through the method named here, while the
			// gun is loaded straight away.
			Invoke("CloseSuccess",1);
			LoadSuccess();

	}
	private void LoadSuccess(){
		
		GunNames =DGun.GetLoadedGunNames();
		// When more than four guns are already loaded, the second loaded name is first unloaded
		// through its own row's unload button. This needs the rows to sit under GrandFather in
		// config index order.
		if(GunNames.Length >4){
			string  Gun = GunNames[1];
			int index=DGun.GetGunConfIndex(Gun);
			GrandFather.GetChild(index).Find("UnloadButton").GetComponent<GunItemButton>().UnLoadGun();
		}
		DGun.AddLoadedGun(Name);
		this.gameObject.SetActive(false);
		this.transform.parent.FindChild("UnloadButton").gameObject.SetActive(true);
	
		GrandGrandFather.Find("Foot/PanelIcon").GetComponent<PanelIcon>().AddLoadIcon(Name);
	}
	public void UnLoadGun(){
		this.gameObject.SetActive(false);
		this.transform.parent.FindChild("LoadButton").gameObject.SetActive(true);
		DGun.DeletLoadedGun(Name);

		GrandGrandFather.Find("Foot/PanelIcon").GetComponent<PanelIcon>().RemoveLoadIcon(Name);
	}
	private void CloseSuccess(){
		this.transform.parent.parent.parent.parent.Find("Success").gameObject.SetActive(false);
	}


	private void OpenBuyDialogue(){
		
		GameObject Prefab =Resources.Load<GameObject>(BuyDialoguePath);
		
		GameObject Instance =Instantiate(Prefab) as GameObject ;
		Instance.name ="BuyGunDialogue";
		GameObject Father =GameObject.Find("windows/Content1");
		Instance.transform.parent =Father.transform;
		Instance.transform.localPosition  =new Vector3(0,0,0);
		Instance.transform.localScale =new Vector3(1,1,1);

		Instance.transform.Find("Content").GetComponent<BuyGunContent>().GunName=Name;
		
	}




	private void OpenOrding(){
		
		
		if(GrandGrandFather ==null)
		{
			return ;
		}
		GameObject Prefab =Resources.Load<GameObject>(DialoguePath);
		
		GameObject Instance =Instantiate(Prefab) as GameObject ;
		Instance.transform.parent =GrandGrandFather;
		Instance.name ="OnOrding";
		Instance.transform.localScale =new Vector3(1,1,1);
		
	}
}
