/*
 * Builds the daily check-in reward list and keeps its record, a LastDay saved as JSON in
 * PlayerPrefs under DailyKey. Awake loads the record or starts an unsaved one at day 1. LoadItem
 * then lays out four days starting from the current one and hands the current day's gold to the
 * GetDaily child. Claiming that reward calls UpdateDailyArchive, which advances the day and saves.
 */
using UnityEngine;
using LitJson;
using System;

public class DailyContent : MonoBehaviour {

	public LastDay PreviousDay ;

	public String DailyKey ="Daily000";

	private String ItemObjectPath ="UIRes/DailyItem";

	private Transform ItemPanel ; 
	// Use this for initialization
	void Awake () {
		if(PreviousDay==null){
			LoadDailyArchive();
		}

		ItemPanel =this.transform.Find("ItemPanel");
		LoadItem();
	}
	
	void Start () {

	}

	void Update () {
	
	}

	/// <summary>
	/// Day 1 pays 300, and each later day i adds 100*(min(i,7)-1) to the day before: 300, 400, 600,
	/// 900, 1300, and so on, rising by 600 a day from day 7. Days before DayCount are still
	/// computed, so the running total stays right, but they are skipped.
	/// </summary>
	private void LoadItem(){
		GameObject Prefab =Resources.Load<GameObject>(ItemObjectPath);
		int Gold =300 ;
		for(int i=1 ; i <PreviousDay.DayCount+4;i++){


			int TempValue =300;
			if(i>1){
				int MaxIndex =7 ;
				if(i<=7){
					MaxIndex =i;
				}

				TempValue =Gold +(100+(MaxIndex-2)*100);
			}
			Gold =TempValue ;
			if(i<PreviousDay.DayCount)
				continue;
		
			GameObject Instance =Instantiate(Prefab) as GameObject ;
			Instance.transform.parent =ItemPanel ;
			Instance.transform.localScale =new Vector3(1,1,1);
			Instance.transform.Find("DayLabel").GetComponent<UILabel>().text =i.ToString();
			Instance.transform.Find("GoldLabel").GetComponent<UILabel>().text=TempValue.ToString();


			if(i >PreviousDay.DayCount){
				Instance.transform.Find("Box").GetComponent<UISprite>().spriteName ="DailyBox";
			}
			if(PreviousDay.DayCount ==i){
				this.transform.Find("GetDaily").GetComponent<GetDaily>().GetGloldCount =TempValue ;
			}
		}



	}


	private void LoadDailyArchive(){
		string  DailyValue =PlayerPrefs.GetString(DailyKey,string.Empty);
		
		if(DailyValue ==string.Empty){
			
			
			InitDailyArchive(1);
		}else{
			PreviousDay =JsonMapper.ToObject<LastDay>(DailyValue);
		}

	}
	public void UpdateDailyArchive(){

		if(PreviousDay ==null){
			InitDailyArchive(1);
		}

		PreviousDay.DayCount ++ ;

		PreviousDay.LastDate =DateTime.Now.ToString("yyyyMMdd");
		SavaDailyArchive();

	}
	private void SavaDailyArchive(){

		if(PreviousDay ==null)
			return ;
		string PreJson =JsonMapper.ToJson(PreviousDay);

		PlayerPrefs.SetString(DailyKey,PreJson);
		
	}
	/// <summary>
	/// Only fills the field; nothing is written to PlayerPrefs until UpdateDailyArchive runs.
	/// </summary>
	private void InitDailyArchive(int DayCount){

		PreviousDay =new LastDay();
		PreviousDay.LastDate =DateTime.Now.ToString("yyyyMMdd");
		PreviousDay.DayCount =DayCount;
	}



}
