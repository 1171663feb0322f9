/*
 * Drives a pair of left and right gun-switch buttons that share static state, so either button and
 * the static helpers act on one current index, one icon sprite and one Enable flag. A click steps
 * the index around leveCamera's loaded guns. OnChange then swaps the active gun object for the
 * prefab at that index, keeping its position, rotation and parent. TryGun instead loads a named
 * prefab for a trial, applies config stats scaled by skill values, and blocks switching until
 * OnChange runs again.
 */
using UnityEngine;


//按钮
public class ChangGun : MonoBehaviour {
	public bool Left;
	public bool Right;
	private string PressName;
	private string NormalName;
	/// <summary>
	/// Both button instances share this index, and each Start resets it to
	/// leveCamera.ActiveGunIndex.
	/// </summary>
	private static int LoadGunIndex;
	//枪管图片
	private static UISprite GunIcon;
	private static  string GunName;
	public static bool Enable =true;
	// Use this for initialization
	void Start () {

		Enable = true;
		LoadGunIndex = leveCamera.ActiveGunIndex;

		//获取枪管的Icon
		if (Right) {
			GunIcon = this.transform.parent.Find("GunIcon").GetComponent<UISprite>();
			SetGunIcon();
		}

		if(Left) {
			// The left button reaches the same icon under its sibling Right, so both instances
			// point the static GunIcon at one sprite.
			GunIcon = this.transform.parent.parent.Find("Right/GunIcon").GetComponent<UISprite>();
		}
		
		//获取当前图片
		NormalName = this.transform.Find ("Background").GetComponent<UISprite> ().spriteName;
		//获取按压时的图片
		PressName = this.NormalName + "_press";

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void  OnPress()
	{
		if (Enable == false)
			return ;
		if(PressName != null)
		{
			this.GetComponentInChildren<UISprite>().spriteName = PressName;
		}
	}
	
	private void OnClick()
	{		
		if (Enable == false)
			return ;
		
		if(NormalName != null)
		{
			this.GetComponentInChildren<UISprite>().spriteName = NormalName;
		}
		
		
		if (Left) {
			 // Left moves forward and Right moves backward, wrapping at the ends. With
			 // LoadGunCount 3, Left takes index 2 to 0 and Right takes 0 to 2.
			 LoadGunIndex ++;
			if(LoadGunIndex >= leveCamera.LoadGunCount)
				LoadGunIndex = 0;
		}
		if (Right) {
			LoadGunIndex --;
			if(LoadGunIndex < 0)
				LoadGunIndex = leveCamera.LoadGunCount -1 ;

			this.transform.parent.GetComponent<LeveGuide>().EndGunGuide();
		}
		
		//刷新当前枪管
		OnChange (false);
	}


//默认枪管
	public static void ChangeDefaulGun()
	{
		LoadGunIndex = 0;
		OnChange (false);
	}

	//试用枪
	public static void TryGun(string GunName)
	{
		// Switching stays off until OnChange sets Enable back. It is also restored if the prefab
		// cannot be loaded.
		Enable = false;
		 DGun.InitGun (); 
		//位置，朝向
		Vector3 Position = leveCamera.ActiveGun.GetComponent<SpriteRenderer> ().transform.position;
		Quaternion Rotation = leveCamera.ActiveGun.GetComponent<SpriteRenderer> ().transform.rotation;

		//父窗口
		Transform Father = leveCamera.ActiveGun.transform.parent;
		
		string GunPath = "Prefabs/guns/" + GunName;

		GunConf Conf = DGun.GetGunConf (GunName);

		//生成新枪管
		GameObject GunPrefab = Resources.Load<GameObject> (GunPath);
		if(GunPrefab == null)
		{
			Enable = true;
			return;
		}
		//删除老枪管
		Destroy (leveCamera.ActiveGun);
		//试用属性写在新枪管上，不写进共用的预制体
		GameObject NewGun = Instantiate (GunPrefab, Position, Rotation) as GameObject;
		NewGun.GetComponent<gun> ().IsTry = true;
		NewGun.GetComponent<gun> ().minus_coin = Conf.ExpendGold;
		double GunAttr = Conf.ShootSpeed + 2 * DSkill.GetSkillVal("ShootSpeed");
		NewGun.GetComponent<gun> ().speed = (float)GunAttr;

		GunAttr = Conf.Attack * (1 + DSkill.GetSkillVal("Hurt"));
		NewGun.GetComponent<gun> ().Attack = (float)GunAttr;
		
		// Fire delay shrinks by half the shoot-speed skill: Interval 0.5 with skill 0.2 gives 0.5
		// × 0.9 = 0.45.
		GunAttr = Conf.Interval*(1-DSkill.GetSkillVal("ShootSpeed")/2);
		NewGun.GetComponent<gun> ().delayTime = (float)GunAttr;
		

		NewGun.GetComponent<gun> ().Bursts = Conf.Bursts;
	
		float Fortune = 0;
		float SkillFortune = 0;
		Fortune = (float)Conf.Crit;
		
		// The skill bonus is added as a percent, and only to guns with a nonzero base. Base 5 with
		// skill 0.1 gives 15, while a base of 0 stays 0.
		if(Fortune > 0 )
		{
			SkillFortune = (float)DSkill.GetSkillVal("Crit");
			Fortune += SkillFortune*100;
		}
		NewGun.GetComponent<gun> ().Crit = Fortune;

		Fortune = (float)Conf.Penetrate;
		if(Fortune > 0)
		{
			SkillFortune = (float)DSkill.GetSkillVal("Penetrate");
			Fortune += SkillFortune *100;
		}
		NewGun.GetComponent<gun> ().Penetrate = Fortune;

		Fortune =(float) Conf.Dizziness;
		if(Fortune > 0)
		{
			SkillFortune = (float)DSkill.GetSkillVal("Dizziness");
			Fortune += SkillFortune *100;
		}
		NewGun.GetComponent<gun> ().Dizziness = Fortune;
		NewGun.GetComponent<gun> ().BlowRadius = (float)Conf.BlowRadius;

		leveCamera.ActiveGun = NewGun;
		//加载父节点
		leveCamera.ActiveGun.transform.parent = Father;
		//设置枪管图片
		SetGunIcon ();
		
	}
	//设置当前枪管为LoadGunIndex
	public static void OnChange(bool IsRecover = false)
	{
		Enable = true;
		//是否默认
		if(IsRecover)
		{
			// IsRecover discards any stepped index and returns to the gun leveCamera records as
			// active.
			LoadGunIndex = leveCamera.ActiveGunIndex;
		}

		//位置，朝向
		Vector3 Position = leveCamera.ActiveGun.GetComponent<SpriteRenderer> ().transform.position;
		Quaternion Rotation = leveCamera.ActiveGun.GetComponent<SpriteRenderer> ().transform.rotation;

		//父窗口
		Transform Father = leveCamera.ActiveGun.transform.parent;
		//删除老枪管
		Destroy (leveCamera.ActiveGun);
		//生成新枪管
		leveCamera.ActiveGun = Instantiate (leveCamera.LoadGuns [LoadGunIndex], Position, Rotation) as GameObject;
		//加载父节点
		leveCamera.ActiveGun.transform.parent = Father;
		//设置枪管图片
		SetGunIcon ();

		//设置激活枪管名字
		DGun.SetActiveGunName (leveCamera.ActiveGun.name);
	}

	//设置GunIcon
	private static void SetGunIcon()
	{
		GunName = leveCamera.ActiveGun.name;
		// Instantiate appends "(Clone)" to object names, so it is removed to get the icon name;
		// gun_m870p(Clone) gives gun_m870p_icon.
		GunName = GunName.Replace ("(Clone)", string.Empty);
		GunIcon.spriteName = GunName + "_icon";
	}
}
