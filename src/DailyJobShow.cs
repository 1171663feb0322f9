/*
 * Opens the job dialogue prefab under Father. It opens on its own at start when DJob.HasReward()
 * is true, and again on every click, while the button sprite swaps between its pressed and normal
 * names.
 */
using UnityEngine;
using System;

public class DailyJobShow : MonoBehaviour {

	public Transform Father ;
	
	private String DialoguePath ="UIRes/JobDialogue";

	private String NormalName ="daily_job";

	private String PressName ="daily_job_press";

	// Use this for initialization
	void Start () {
		if(DJob.HasReward()){
			Open();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick(){
		GetComponentInChildren<UISprite>().spriteName =NormalName ;
		Open();
	}
	void OnPress(){
		GetComponentInChildren<UISprite>().spriteName =PressName ;
	}
	private void Open(){
		// With no parent assigned, nothing is created.
		if(Father ==null)
		{
			return ;
		}
		GameObject Prefab =Resources.Load<GameObject>(DialoguePath);
		
		GameObject Instance =Instantiate(Prefab) as GameObject ;
		Instance.transform.parent =Father;
		Instance.transform.localScale =new Vector3(1,1,1);
		
	}
}
