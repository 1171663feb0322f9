/*
 * Handles results sent back from the Android payment layer. AndroidCallBack receives "Type&Money"
 * and, by type, revives the player, unlocks the Freeze or Nuke skill, or credits diamonds or gold.
 * It then closes the matching dialogue and resumes time. The IsBuy flags tell it which purchase
 * dialogue is open, and OnBuyGun finishes a gun purchase by adding the gun to the loaded list and
 * equipping it.
 */
using UnityEngine;
//安卓SDK
public class LeveMall : MonoBehaviour {
	
	public bool IsBuyGun ; //购买枪管
	public bool IsBuyCoin; //购买金币
	public bool IsBuyDiamond; //购买钻石
	//枪管名字
	public string GunName;
	private string FirstHandselKey = "FirstChargeDay_Key";//固定名字
	// Use this for initialization
	void Start () {
		IsBuyGun = false;
		//初始化安卓SDK
		AndroidSdk.InitAndroidSdk ();
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	
	//关闭阻止定位
	public void AndroidCloseOnOrding(string OrderStatus)
	{
		//复活中
		GameObject OnOrding = GameObject.Find ("Anchor/Panel/OnOrding");
		// Only the first overlay found is removed, and the battle panel's is checked before the
		// mall's.
		if (OnOrding != null) {
			Destroy(OnOrding);
			return ;
		}

		OnOrding = GameObject.Find ("MaillRoot/Camera/Anchor/MallPanel/Mall/OnOrding");
		if (OnOrding != null) {
			Destroy(OnOrding);
		}
	}

	//支付之后的回调函数
	public void AndroidCallBack(string OrderStatus)
	{
		//复活中
		GameObject OnOrding = GameObject.Find ("Anchor/Panel/OnOrding");
		if (OnOrding != null) {
			Destroy(OnOrding);
		}

		// For example, "Gold&500" splits into Gold and 500. int.Parse throws if the second part is
		// not a whole number.
		string[] TempString = OrderStatus.Split ('&');
		//数组过小直接返回
		if (TempString.Length < 2)
			return ;
		
		int Money = int.Parse(TempString [1]);
		if (Money > 0) {

			// Any paid amount records today's date as yyyyMMdd under the first-charge key.
			PlayerPrefs.SetString (FirstHandselKey, System.DateTime.Now.ToString ("yyyyMMdd"));
		}
		//复活
		if (TempString [0] == "Revival") {
			//加载不成功，则继续停留
			if(Money < 1)
			{
				// A failed revival payment resumes the revival countdown instead of closing the
				// dialogue.
				GameObject CdSender = GameObject.Find ("Anchor/Panel/Dialogue/FailureDialogue/Resurrection/CDLabel");
				CdSender.GetComponent<RecoverCD>().OnContinue();


			}
			else
			{
				DLeve.PlayHp = DLeve.PlayInitHp;
				GameObject FailureDialogue = GameObject.Find("Anchor/Panel/Dialogue/FailureDialogue");
				if(FailureDialogue != null)
				{
					Destroy(FailureDialogue);
				}
				Time.timeScale = 1;
			}
			return;
		}
		if (TempString [0] == "Freeze") {
			if (Money < 1) {
				Time.timeScale = 1;
			} else {
				DSkill.UnlockSkillByOther("Freeze");
				//解锁
				GameObject SkillButton = GameObject.Find ("Anchor/Panel/Foot/Left/Skill/Freeze/Button");
				SkillButton.GetComponent<SkillButton>().UnLock();
				
				GameObject Dialogue = GameObject.Find ("Anchor/Panel/Dialogue/UnlockSkillDialogue");
				if (Dialogue != null)
					Destroy (Dialogue);
				Time.timeScale = 1;
			}
			return;
		}
		if (TempString [0] == "Nuke") {
			if (Money < 1) {
				Time.timeScale = 1;
			} else {
				DSkill.UnlockSkillByOther("Nuke");
				//解锁
				GameObject SkillButton = GameObject.Find ("Anchor/Panel/Foot/Left/Skill/Nuke/Button");
				SkillButton.GetComponent<SkillButton>().UnLock();
				
				GameObject Dialogue = GameObject.Find ("Anchor/Panel/Dialogue/UnlockSkillDialogue");
				if (Dialogue != null)
					Destroy (Dialogue);
				Time.timeScale = 1;
			}
			return;
		}

		// A failed payment during a gun purchase returns here, leaving the purchase dialogue and
		// the time scale as they are.
		if (IsBuyGun && Money < 1)
			return;

		if (TempString [0] == "Diamond") {
			Dplayer.PlayerLocalData.Diamond += Money;
			if(IsBuyGun)
				OnBuyGun();
		}
		if (TempString [0] == "Gold") {
			Dplayer.PlayerLocalData.GoldCoin += Money;
			if(IsBuyGun)
				OnBuyGun();
		}

		// Player data is saved after any credit, including types that neither branch above
		// matched.
		Dplayer.UpdataPlayerData();

		if (IsBuyCoin && Money > 0) {
			GameObject Dialogue = GameObject.Find ("Anchor/Panel/Dialogue/BuyCoinDialogue");
			if (Dialogue != null)
				Destroy (Dialogue);
			IsBuyCoin = false;
			Time.timeScale = 1;
		} else if(IsBuyDiamond && Money > 0){
			GameObject Dialogue = GameObject.Find ("Anchor/Panel/Dialogue/AlertDiamondDialogue");
			if (Dialogue != null)
				Destroy (Dialogue);
			IsBuyDiamond =  false;
			Time.timeScale = 1;
		}
	}

	//购买枪管成功
	private void OnBuyGun()
	{
		//购买枪管
		DGun.BuyGun (GunName);
		DGun.InitLoadedGun ();
		string[] LoadedGuns = DGun.GetLoadedGunNames ();
		// The count is taken before adding. With five guns, the one at index 1 is removed and the
		// new one makes five again; index 0 is never removed here.
		if (LoadedGuns.Length > 4) {
			DGun.DeletLoadedGun(LoadedGuns[1]);
		}
		DGun.AddLoadedGun (GunName);
		
		//切换为新的枪管
		GameObject.Find ("LeveCamera").GetComponent<leveCamera> ().AddLoadedGun (GunName);
		
		//允许切换
		ChangGun.Enable = true;
		leveCamera.ActiveGun.GetComponent<gun> ().IsTry = false;
		
		//关闭对话框
		GameObject Dialogue = GameObject.Find ("Anchor/Panel/Dialogue/BuyGunDialogue");

		if (Dialogue != null)
			Destroy (Dialogue);
		//取消
		IsBuyGun = false;
		Time.timeScale = 1;
	}

}
