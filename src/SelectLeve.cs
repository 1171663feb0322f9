/*
 * Sets up one level button on the level-select screen in Awake. It compares the chosen difficulty
 * and map (PlayerLocalLeve) with saved progress (PPlayerLeve). At a lower difficulty or an earlier
 * map, every level shows its star grade and level 0 is preselected. On the saved map, levels above
 * the saved level are locked, the saved level is unlocked and preselected, and lower levels show
 * their grade. A later map at the same or higher difficulty changes nothing.
 */
using UnityEngine;

public class SelectLeve : MonoBehaviour {
/// <summary>
/// StarNumber comes from DPassLeve.GetScore for LocalLeveNumber.
/// </summary>
public Transform Father;public Transform GrandFather;public int LocalLeveNumber;public int StarNumber;UIAtlas CommAtlas;GameObject Status;GameObject Grade;UISprite ButtonBG;bool IsLock=false;
/* 动态处理场景对象*/
void Awake() {CommAtlas=Resources.Load("UIRes/UITexture/UI_Common",typeof(UIAtlas)) as UIAtlas;ButtonBG=transform.Find("Toggle/Background").GetComponentInChildren<UISprite>();Status=transform.Find("Lock").gameObject;Grade=transform.Find("Grade").gameObject;Father=transform.parent;GrandFather=transform.parent.parent;Dplayer.LoadPlayerData();
/* 较早前的初始化*/
if(Dplayer.PlayerLocalLeve.Difficulty<Dplayer.PlayerLocalData.PPlayerLeve.Difficulty) {StarNumber=DPassLeve.GetScore(LocalLeveNumber);ButtonBG.spriteName="count_unlock";this.SetGrade(StarNumber);
/* 设置关卡的点击状态*/
if(LocalLeveNumber==0) {transform.Find("Toggle").GetComponent<UIToggle>().startsActive=true;transform.parent.GetComponent<SelectLeveContent>().SelectLeveIndex=0;}}
/* 设置加载场景的关卡*/
else if(Dplayer.PlayerLocalLeve.Map==Dplayer.PlayerLocalData.PPlayerLeve.Map) {if(LocalLeveNumber>Dplayer.PlayerLocalData.PPlayerLeve.Leve) {ButtonBG.spriteName="count_lock";Status.GetComponentInChildren<UISprite>().spriteName="lock";IsLock=true;
// Marking the toggle's SelectLeveButton as locked makes a click only select the level and gray out
// Continue.
transform.Find("Toggle").GetComponent<SelectLeveButton>().IsLock=true;}else if(LocalLeveNumber==Dplayer.PlayerLocalData.PPlayerLeve.Leve) {
// Setting SelectLeveIndex here means the first click on the preselected level starts it straight
// away.
ButtonBG.spriteName="count_unlock";Status.GetComponentInChildren<UISprite>().spriteName="unlock";transform.Find("Toggle").GetComponent<UIToggle>().startsActive=true;transform.parent.GetComponent<SelectLeveContent>().SelectLeveIndex=LocalLeveNumber;}else{StarNumber=DPassLeve.GetScore(LocalLeveNumber);ButtonBG.spriteName="count_unlock";this.SetGrade(StarNumber);}}else if(Dplayer.PlayerLocalLeve.Map<Dplayer.PlayerLocalData.PPlayerLeve.Map) {StarNumber=DPassLeve.GetScore(LocalLeveNumber);ButtonBG.spriteName="count_unlock";this.SetGrade(StarNumber);
/* 设置关卡的点击状态*/
if(LocalLeveNumber==0) {transform.Find("Toggle").GetComponent<UIToggle>().startsActive=true;transform.parent.GetComponent<SelectLeveContent>().SelectLeveIndex=0;}}}
void Update() {}
/// <summary>
/// Hides the lock icon and shows the grade sprite, so a grade of 3 gives "grade_3".
/// </summary>
void SetGrade(int Index) {Status.SetActive(false);Grade.GetComponent<UISprite>().spriteName="grade_"+Index.ToString();Grade.SetActive(true);}
/// <summary>
/// Maps 1 to gold, 2 to silver and 3 to copper; any other value gives an empty string.
/// </summary>
string GetStarNumber(int Index) {if(Index==1)return "star_gold";if(Index==2)return "star_silver";if(Index==3)return "star_copper";return string.Empty;}}
