/*
 * Handles clicks and drags on a map card's frame. A click on a card that isn't centered springs
 * the draggable panel to that card and updates the Continue button to match the card's lock state.
 * A click on a centered, unlocked card stores the map index and jumps through Continue. Releasing
 * after a drag plays the panel's drag sound.
 */
using UnityEngine;
using System.Collections;

public class MapFrame : MonoBehaviour {
/// <summary>
/// Start walks up the hierarchy. The grandparent holds the panel, the grid and MapDragSound; the
/// parent holds Map; the great-grandparent holds the Continue button.
/// </summary>
public bool IsCenter=false;public bool IsLock=false;public string NormalName="map_frame";public string PressName="map_frame_press";UIDraggablePanel mDrag;int MapIndex;float CellWidth=310.0f;bool IsMove=false;Transform ContinueFather;bool IsDrag=false;void Start() {mDrag=transform.parent.parent.GetComponentInChildren<UIDraggablePanel>();CellWidth=transform.parent.parent.GetComponentInChildren<UIGrid>().cellWidth;MapIndex=transform.parent.GetComponent<Map>().MapNumber;ContinueFather=transform.parent.parent.parent;}
void OnDragFinished() {}
void Update() {}
/// <summary>
/// IsDrag is set only by OnDrag, so a plain tap never plays the drag sound. It is reset on release.
/// </summary>
void OnPress(bool Param) {if(Param) {GetComponentInChildren<UISprite>().spriteName=PressName;}else{GetComponentInChildren<UISprite>().spriteName=NormalName;if(IsDrag) {transform.parent.parent.GetComponent<MapDragSound>().PlayAudio();IsDrag=false;}}}
void OnDrag() {IsDrag=true;}
/// <summary>
/// For MapIndex 2 with a cell width of 310, the panel springs to x = -620. IsMove then ignores
/// further clicks until StopMove clears it 0.5 seconds later.
/// </summary>
void OnClick() {if(IsMove)return;if(!IsCenter) {float CenterPath=MapIndex*CellWidth*-1;SpringPanel.Begin(mDrag.gameObject,new Vector3(CenterPath,0,0),8.0f).onFinished=OnDragFinished;
/* 修改地图右边开始按钮的属性*/
SetContinue(IsLock);IsMove=true;StartCoroutine(StopMove());}else{if(!IsLock) {GetComponentInChildren<UISprite>().spriteName=PressName;Dplayer.PlayerLocalLeve.Map=MapIndex;ContinueFather.Find("Continue").GetComponentInChildren<ContineButton>().JumpScene();
}
IsMove=false;}}
IEnumerator StopMove() {
/* 等待一定时间间隔后执行结束动作*/
yield return new WaitForSeconds(0.5f);IsMove=false;}
/// <summary>
/// 设置ContineButton属性
/// </summary>
/// <param name="val">是否被锁</param>
void SetContinue(bool val) {bool Enable=true;string Continue="continue";string name="SelectLeve";
/* 修改地图右边开始按钮的属性*/
if(val) {Continue="continue_gray";name=string.Empty;Enable=false;}ContinueFather.Find("Continue/Background").GetComponentInChildren<UISprite>().spriteName=Continue;ContinueFather.Find("Continue").GetComponentInChildren<ContineButton>().SceneName=name;ContinueFather.Find("Continue").GetComponentInChildren<ContineButton>().IsEnable=Enable;ContinueFather.Find("Continue").GetComponentInChildren<ContineButton>().MapIndex=MapIndex;}}
