/*
 * Decides at start whether to show the daily check-in dialogue. It reads the same PlayerPrefs key
 * as DailyContent and passes that key and the loaded record to the dialogue's DailyContent.
 */
using UnityEngine;
using LitJson;
using System;



public class ShowDaily : MonoBehaviour {

	private LastDay PreviousDay ;
	
	private String DailyKey ="Daily000";

	private String DialoguePath ="UIRes/DailyDialogue";

	// Use this for initialization
	void Start () {
		LoadDailyArchive();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void Open(){
		
		GameObject Prefab =Resources.Load<GameObject>(DialoguePath);
		
		GameObject Instance =Instantiate(Prefab) as GameObject ;
		Instance.transform.parent =this.transform;
		Instance.transform.localScale =new Vector3(1,1,1);

		Instance.transform.Find("DailyContent").GetComponentInChildren<DailyContent>().PreviousDay =this.PreviousDay;
		Instance.transform.Find("DailyContent").GetComponentInChildren<DailyContent>().DailyKey =this.DailyKey;
	}
	private void LoadDailyArchive(){
		string  DailyValue =PlayerPrefs.GetString(DailyKey,string.Empty);
		
		// With no saved record, the dialogue opens at once and DailyContent starts at day 1.
		if(DailyValue ==string.Empty){
		
			Open();
			PreviousDay =null;

		}else{
			PreviousDay =JsonMapper.ToObject<LastDay>(DailyValue);

			String  Current =DateTime.Now.ToString("yyyyMMdd");

			// Dates are compared as yyyyMMdd integers, so the dialogue opens only on a day later
			// than the last claim. LastDate must be all digits, or int.Parse throws.
			int PreDate=int.Parse(PreviousDay.LastDate);
			int CurDate=int.Parse(Current);
			if(CurDate>PreDate){
				Open();
			}


		}
	}
}
