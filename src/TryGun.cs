/*
 * Shows a trial gun picture, waits 0.5 s, then slides it down 0.08 units per frame until y is -2
 * or less. It then starts the CDLabel countdown, equips the gun through ChangGun.TryGun, and
 * destroys itself.
 */
using UnityEngine;

public class TryGun : MonoBehaviour {

	private Vector2 pos;
	private bool IsMove = false;
	private string TryGunName = "gun_m870p";
	// Use this for initialization
	void Start () {
		// The default name is always replaced by DLeve.TryGunName.
		TryGunName = DLeve.TryGunName;
		pos = this.transform.position;

		this.GetComponent<UISprite>().spriteName = TryGunName + "_img";
		Invoke ("Begin", 0.5F);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (IsMove == false)
			return;
		//移动
		if(pos.y > -2)
		{
			pos.y -= 0.08F;
			this.transform.position = pos;
			
		}else
		{
			//解锁
			this.transform.parent.Find("Foot/Right/CDLabel").gameObject.SetActive(true);
			this.transform.parent.Find("Foot/Right/CDLabel").GetComponent<CDLabel>().GunName = TryGunName;
			this.transform.parent.Find("Foot/Right/CDLabel").GetComponent<CDLabel>().OnCDgun();
			ChangGun.TryGun(TryGunName);
			Destroy(this.gameObject);
		}
	}

	//开始位移
	private void Begin()
	{
		IsMove = true;
		CancelInvoke ("Begin");
	}
}
