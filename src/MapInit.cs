/*
 * When the map screen opens, springs the map panel to the saved map at 310 units per map, so map 3
 * goes to -930. Map 0 skips the spring. Either way, Continue is told the current map.
 */
using UnityEngine;

public class MapInit : MonoBehaviour {
UIDraggablePanel mDrag;void Start() {Dplayer.LoadPlayerData();mDrag=GetComponentInChildren<UIDraggablePanel>();
/* 初始加载时，跳到地图上的相应位置*/
int CenterPath=Dplayer.PlayerLocalData.PPlayerLeve.Map;if(CenterPath>0) {CenterPath=-310*CenterPath;SpringPanel.Begin(mDrag.gameObject,new Vector3(CenterPath,0,0),8.0f).onFinished=OnDragFinished;}
/* 设置地图当前刷新地图*/
transform.parent.Find("Continue").GetComponent<ContineButton>().MapIndex=Dplayer.PlayerLocalData.PPlayerLeve.Map;}
/* 初始化结束回掉函数*/
void OnDragFinished() {}
void Update() {}}
