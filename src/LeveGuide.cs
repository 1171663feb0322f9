/*
 * Shows first-time hint objects for switching guns and using skills. Start drops each hint already
 * finished in PlayerPrefs; otherwise it polls every 0.1 s until the hint's condition holds. The
 * End methods hide the hint and save that it is done.
 */
using UnityEngine;

public class LeveGuide : MonoBehaviour {

	public bool Gun;
	public bool Skill;

	private GameObject GunGuidObj;
	private GameObject SkillGuidObj;

	private string GunGuidKey = "GameGuideGun";
	private string SkillGuidKey = "GameGuideSkill";

	// Use this for initialization
	void Start () {
	
		if (Gun) {
			GunGuidObj = this.transform.Find("ChangeGuide").gameObject;

			// A missing key reads as 1, so the hint runs until EndGunGuide stores 0.
			if(PlayerPrefs.GetInt(GunGuidKey,1) <= 0)
			{
				Destroy(GunGuidObj);
				Gun = false;
			}
			else{
				InvokeRepeating("GunGuide",0.001F,0.1F);
			}
		}

		if (Skill) {
				
			SkillGuidObj = this.transform.Find("SkillGuide").gameObject;

			if(PlayerPrefs.GetInt(SkillGuidKey,1) <= 0)
			{
				Destroy(SkillGuidObj);
				Skill = false;
			}
			else{
				InvokeRepeating("SkillGuide",0.001F,0.1F);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//开炮
	private void GunGuide()
	{
		if (Dplayer.PlayerLocalData.GoldCoin > 3500) {
			GunGuidObj.SetActive(true);
		}
	}

	//技能
	private void SkillGuide()
	{
		if (this.transform.Find ("Light").gameObject.activeSelf) {
			SkillGuidObj.SetActive(true);
		}
	}

	//结束枪管指挥
	public void EndGunGuide()
	{
		// The flag makes repeat calls do nothing, since ChangGun calls this on every right-button
		// click.
		if (Gun) {
			Gun = false;
			this.CancelInvoke("GunGuide");
			PlayerPrefs.SetInt(GunGuidKey,0);
			Destroy(GunGuidObj);
		}
	}

	//结束技能指引
	public void EndSkillGuide()
	{
		if (Skill) {
			Skill = false;
			this.CancelInvoke("SkillGuide");
			PlayerPrefs.SetInt(SkillGuidKey,0);
			Destroy(SkillGuidObj);
		}
	}

}
