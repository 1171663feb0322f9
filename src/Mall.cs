/*
 * Shows the player's gold and diamond totals in the mall and applies purchases reported back from
 * the Android side. Start loads the saved player data, fills both labels, then starts the Android
 * SDK and calls its InitShop method. Update polls the shared Dplayer data each frame and rewrites
 * a label only when its total has changed. AndroidCallBack adds the purchased amount, gives the
 * once-a-day first-charge bonus through DailyFirstCharge, and then saves the player data.
 */
using System; using System.IO; using System.Collections; using System.Collections.Generic; using UnityEngine; public class Mall:MonoBehaviour {
/// <summary>
/// The first-charge bonus is 1000 gold and 2 diamonds, and the day it was last given is kept in
/// PlayerPrefs under FirstHandselKey as a yyyyMMdd string.
/// </summary>
public static string BackScenName;string FirstHandselDay;int Gold;int Diamond;int FirstHandselGold=1000;int FirstHandselDiamond=2;string FirstHandselKey="FirstChargeDay_Key";UILabel GoldLable;UILabel DiamondLable;void Start() {
// The labels must be found here, before the first Update, because Update writes to them without a
// null check.
GoldLable=transform.Find("wealth/gold/Label").GetComponent<UILabel>();DiamondLable=transform.Find("wealth/diamond/Label").GetComponent<UILabel>();Dplayer.LoadPlayerData();Gold=Dplayer.PlayerLocalData.GoldCoin;Diamond=Dplayer.PlayerLocalData.Diamond;GoldLable.text=Gold.ToString();DiamondLable.text=Diamond.ToString();AndroidSdk.InitAndroidSdk();AndroidSdk.JavaObject.Call("InitShop");}
void Update() {
// The cached totals let purchases applied by AndroidCallBack reach the labels on the next frame.
if(Gold!=Dplayer.PlayerLocalData.GoldCoin){Gold=Dplayer.PlayerLocalData.GoldCoin;GoldLable.text=Gold.ToString();}if(Diamond!=Dplayer.PlayerLocalData.Diamond){Diamond=Dplayer.PlayerLocalData.Diamond;DiamondLable.text=Diamond.ToString();}}
/// <summary>
/// Removes the OnOrding child half a second later; the status text passed in is not read.
/// </summary>
public void AndroidCloseOnOrding(string OrderStatus) {GameObject tmp=transform.Find("OnOrding").gameObject;Destroy(tmp,0.5f);}
/// <summary>
/// The reply has the form "Type&amp;Count". For example "Gold&amp;30000" adds 30000 gold plus 10
/// bonus diamonds. A reply with no '&amp;' or with a count below 1 is ignored, and a count that
/// isn't numeric makes int.Parse throw. Any other type adds nothing, but it still reaches
/// DailyFirstCharge.
/// </summary>
public void AndroidCallBack(string OrderStatus) {string[] back=OrderStatus.Split('&');if(back.Length<2)return;int number=int.Parse(back[1]);if(number<1)return;if(back[0]=="Diamond")Dplayer.PlayerLocalData.Diamond+=number;if(back[0]=="Gold") {
// DailyFirstCharge runs before UpdataPlayerData so that the daily bonus is saved in the same
// write.
Dplayer.PlayerLocalData.GoldCoin+=number;if(number==30000)Dplayer.PlayerLocalData.Diamond+=10;}DailyFirstCharge(number);Dplayer.UpdataPlayerData();}
/// <summary>
/// 游戏每日充值返还金币
/// </summary>
/// <param name="Number">充值数量</param>
void DailyFirstCharge(int Number) {if(Number<1)return;string OldDay=PlayerPrefs.GetString(FirstHandselKey,string.Empty);FirstHandselDay=System.DateTime.Now.ToString("yyyyMMdd");
/* 如果天数不一致，则当作首充处理*/
if(OldDay!=string.Empty&&OldDay==FirstHandselDay)return;Dplayer.PlayerLocalData.Diamond+=FirstHandselDiamond;Dplayer.PlayerLocalData.GoldCoin+=FirstHandselGold;
// 记录下首充日期
PlayerPrefs.SetString(FirstHandselKey,FirstHandselDay);}}
