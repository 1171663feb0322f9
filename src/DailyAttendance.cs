using UnityEngine;
using System;
/// <summary>
/// Persisted as JSON in PlayerPrefs. LastDate uses "yyyyMMdd".
/// </summary>
public class LastDay{

	public String LastDate ;
	public int DayCount ;

}

public class DailyAttendance : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Debug.Log(DateTime.Now.ToString("yyyy-MM-dd"));
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
