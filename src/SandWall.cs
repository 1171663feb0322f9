/*
 * Receives hits on the wall and subtracts the attack from the player's HP unless a dodge roll
 * succeeds. It flashes the wall red, shows a dodge marker and plays a hit sound, and a short
 * coroutine resets each of these.
 */
using UnityEngine;
using System.Collections;

public class SandWall : MonoBehaviour {

	private Transform Tran;
	private bool IsHurt = false;
	private Color OrgColor ;
	private double DodgeRate; //闪避概率
	private SpriteRenderer DodgeSprite;

	private AudioClip AudioHurt;
	private bool IsPlayAudioHurt = false;
	//初始化
	void Start ()
	{
		Tran = this.transform;
		OrgColor = Tran.renderer.material.color;

		DSkill.Init();
		DodgeRate = DSkill.GetSkillVal("Dodge");

		// The dodge skill value becomes a percent for the roll in OnHurt.
		DodgeRate *= 100;
		DodgeSprite = this.transform.Find("Dodge").GetComponent<SpriteRenderer> ();
		DodgeSprite.enabled = false;

		this.AudioHurt = Resources.Load<AudioClip> ("Sound/wall_hit");


	}

	//数据更新
	void Update ()
	{
	
	}

	public void OnHurt(float Attack)
	{
		//时间内受到多次伤害
		if(this.IsHurt)
			return ;

		this.IsHurt = true;
		//闪避
		if(DodgeRate > 0)
		{
			// Integer Range excludes 100, so the roll is 0 to 99. A skill of 0.15 becomes 15, and
			// rolls 0 to 14 dodge, 15 in 100.
			int rate = Random.Range(0,100);
			if(rate < this.DodgeRate)
			{
				this.DodgeSprite.enabled = true;
				StartCoroutine(ReDodge());
				this.IsHurt = false;
				return ;
			}
		}
		//是否播放打击音乐
		DLeve.PlayHp -= Attack;
		Tran.renderer.material.color = new Color (0.5F, 0.1F, 0.1F);
		StartCoroutine (ReCover ());
		// The sound plays at most once per 0.3 s, because PlayAudio holds the flag for that long.
		if (!this.IsPlayAudioHurt)
			StartCoroutine (PlayAudio ());

		this.IsHurt = false;
	}
	//播放打击音乐
	IEnumerator PlayAudio()
	{
		this.IsPlayAudioHurt = true;
		if (DSetting.SoundOpen) {
			AudioSource.PlayClipAtPoint(this.AudioHurt,new Vector3(0,0,-5));
		}
		yield return new WaitForSeconds (0.3F);
		this.IsPlayAudioHurt = false;
	}

	//回归
	IEnumerator ReCover()
	{
		yield return new WaitForSeconds (0.5F);
		Tran.renderer.material.color = this.OrgColor;
	}
	//关闭闪避
	IEnumerator ReDodge()
	{
		yield return new WaitForSeconds (0.5F);
		this.DodgeSprite.enabled = false;
	}
}
