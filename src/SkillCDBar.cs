/*
 * Fills a UISprite from 0 to 1 over CDtime seconds in 0.1 s steps. It then makes the sibling
 * Button ready again via OnRecove and stops.
 */
using UnityEngine;

public class SkillCDBar : MonoBehaviour {

	//CD时间
	public float CDtime;
	private bool  IsCD ;

	private UISprite Bar;
	private float OnCDtime;
	private float Interval = 0.1F;
	// Use this for initialization
	void Start () {
		Bar = this.gameObject.GetComponent<UISprite> ();
		Bar.fillAmount = 0;
		if (this.gameObject.activeSelf) {
			OnCD ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

	//启动CD
	public void OnCD()
	{
		// IsCD blocks a second repeating invoke while one is running.
		if (IsCD == false) {
			IsCD = true;
			OnCDtime = 0;
			InvokeRepeating ("CDing", Interval, Interval);
		}
	}

	//CD控制
	private void CDing()
	{
		// The first tick reads 0. With CDtime 3, the bar reaches 1 on the 31st tick, about 3.1 s
		// in.
		float FillRate = OnCDtime/CDtime;
		//重定位
		if (FillRate > 1)
			FillRate = 1;
		if (FillRate < 0)
			FillRate = 0;

		Bar.fillAmount = FillRate;
		if (FillRate >= 1) 
		{
			IsCD = false;
			//启动按钮
			this.transform.parent.Find("Button").GetComponent<SkillButton>().OnRecove();
			//关闭CD计时器
			CancelInvoke("CDing");
		}
		OnCDtime += Interval;
	}
}
