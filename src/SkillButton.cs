/*
 * Runs one skill button. Start locks it when the skill value is 0 or less, and pressing a locked
 * button pauses the game and opens the unlock dialogue that LeveMall later closes via UnLock.
 * Pressing a ready button stops its blink, hides the light and empties the CD bar. It then either
 * freezes zombies near the origin or spawns an effect at the pointer. SkillCDBar calls OnRecove
 * when the bar fills, making the button ready again.
 */
using UnityEngine;
using System.Collections;

public class SkillButton : MonoBehaviour {
	
	public bool IsPlay = false; //开启动画
	public GameObject EffectAlert; //提示特效
	public string GoodType = "Revival"; //商品ID
	public int  Price = 100;
	public string SkillName;
	public bool Fireball =false;
	public bool Nuke  =false;
	public bool Freeze = false;

	private GameObject AnimatSprite; //闪烁精灵
	private Transform Tran;
	private int Frames = 5; //闪烁频率
	/// <summary>
	/// Skill value from DSkill: it is the freeze time in seconds for Freeze, and otherwise it is
	/// floored into the effect's Number.
	/// </summary>
	private double Value;
	private Transform Father;
	private bool IsLock;
	private string DialoguePath = "UIRes/UnlockSkillDialogue";
	// Use this for initialization
	void Start ()
	{
		//获取当前闪烁精灵
		AnimatSprite = this.transform.parent.Find ("Animation").gameObject;
		Tran = this.transform;
		Father = Tran.parent;

		//判断该技能是否激活
		Value = DSkill.GetSkillVal (SkillName);
		if (Value <= 0) {
			this.IsLock = true;
			Father.Find("Lock").gameObject.SetActive(true);
		} else {
			Destroy(GetComponent<OnOrdingShow>());
		}

	}
	
	//解锁
	public void UnLock()
	{
		Value = DSkill.GetSkillVal(SkillName);
		this.IsLock = false;
		Father.Find("Lock").gameObject.SetActive(false);
		Destroy(GetComponent<OnOrdingShow>());
	}
	// Update is called once per frame
	void Update () {

	}
	//未解锁状态
	private void Onlock()
	{
		Father.Find("Animation").gameObject.SetActive(false);;
		Father.Find("CDbar").gameObject.SetActive(false);
		Father.Find("Light").gameObject.SetActive(false);
		Father.Find("Lock").gameObject.SetActive(true);
		this.gameObject.SetActive(false);
	}

	//按下
	private void OnPress(bool Enter)
	{
		// NGUI passes true on press and false on release, so only the press acts.
		if (IsLock &&  Enter ) {
			//暂停游戏
			Time.timeScale = 0;
			OpenDialogue(SkillName);
			return ;
		}
		//未锁
		if(IsPlay && !IsLock && Enter)
		{
			//停止动画
			Destroy(AnimatSprite.GetComponent<UISpriteAnimation>());
			UISprite NormalSprite = AnimatSprite.GetComponent<UISprite>();
			// Destroying the animation leaves the current frame showing, so the sprite is reset to
			// the atlas's first sprite.
			NormalSprite.spriteName = NormalSprite.atlas.spriteList[0].name;
			IsPlay = false;

			//灯光光效
			leveCamera.OnButton = true;
			Tran.parent.Find("Light").gameObject.SetActive(false);
			
			//CD条
			Tran.parent.Find("CDbar").GetComponent<UISprite>().fillAmount = 0;
			//冰冻特效
			if(Freeze)
			{
				float FreezingTime = (float)Value;
				// Layer mask 1 covers only the Default layer, searched within radius 10 around the
				// world origin.
				Collider2D[] cols = Physics2D.OverlapCircleAll(new Vector2(0f,0f), 10, 1);         //检测碰撞的物体;
				foreach(Collider2D obj in cols)  
				{  
					if(obj.tag == "zombie")
					{   
						//造成伤害
						obj.gameObject.GetComponent<zombie>().OnSkillHurt(FreezingTime);
					}   
				}
				// This is set on the prefab before Instantiate, so the new copy gets this
				// duration.
				EffectAlert.GetComponent<EffectFreeezing>().DestroyTime = FreezingTime;
				Instantiate(EffectAlert);
				//启动CD
				StartCoroutine (OnRecoveCD(FreezingTime));
				leveCamera.OnButton = false;
				return;
			}
			//实例化
			Vector2 pos = Input.mousePosition;
			Vector2 worldPos = Camera.main.ScreenToWorldPoint(pos); //获取当前鼠标世界坐标
			GameObject alertprefab = Instantiate (EffectAlert,new Vector3 (worldPos.x, worldPos.y, -3), Tran.rotation) as GameObject;
			
			if(Fireball)
			{
				//提示指引
				alertprefab.GetComponent<GuardEffectAlert>().Bomb = this.Fireball;
				Father.GetComponent<LeveGuide>().EndSkillGuide();
			}
			if(Nuke)
				alertprefab.GetComponent<GuardEffectAlert>().Nuke = this.Nuke;
			alertprefab.GetComponent<GuardEffectAlert>().Number = Mathf.FloorToInt( (float) Value);
		}
	}


	
	//冷却
	IEnumerator OnRecoveCD(float PauseTime)
	{
		yield return  new WaitForSeconds(PauseTime);
		//启动CD
		Tran.parent.Find("CDbar").GetComponent<SkillCDBar>().OnCD();
	}
	//恢复激活
	public void OnRecove()
	{
		// Adding a UISpriteAnimation restarts the blink at Frames (5) per second, undoing the
		// Destroy in OnPress.
		AnimatSprite.AddComponent<UISpriteAnimation>().framesPerSecond = Frames;
		//灯光光效的对象
		Tran.parent.Find("Light").gameObject.SetActive(true);
		IsPlay = true;
	}
	
	//购买 参数  金额  商品ID
	private void OnOrder(int Price,string GoodType)
	{
		//复活
		string UseType = Price.ToString ();
		//购买类型	ChangGun 购买枪管 Diamond 购买钻石 Gold 购买金币  Revival 复活 
		string BusinessType = "Mall";
		
		AndroidSdk.JavaObject.Call ("OnOrder", UseType, GoodType, BusinessType, "AndroidCallBack", "Skill");
	}
	


	private void OpenDialogue(string GoodType)
	{
		
		GameObject DialoguePrefab = Resources.Load<GameObject>(DialoguePath);
		
		GameObject Dialogue = Instantiate(DialoguePrefab) as GameObject;
		GameObject HpPan = GameObject.Find("Anchor/Panel/Dialogue");
		Dialogue.transform.parent = HpPan.transform;
		// This name matches the path LeveMall searches to close the dialogue after a Freeze or
		// Nuke payment.
		Dialogue.name = "UnlockSkillDialogue";
		Dialogue.transform.localScale = new Vector3(1,1,1);
		Dialogue.GetComponent<UnlockSkillDialogue> ().SkillName = GoodType;


	}
}
