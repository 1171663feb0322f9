/*
 * Click logic for a level toggle. If the level is unlocked and already selected, the click stores
 * the level and jumps through Continue. If it is unlocked but not selected, the click only selects
 * it, so such a level takes two clicks. In both cases Continue is enabled. A locked level is
 * selected but leaves Continue gray.
 */
using UnityEngine;

public class SelectLeveButton : MonoBehaviour {
public bool IsLock=false;int SelectLocalIndex;SelectLeveContent Content;Transform ContinueFather;void Start() {SelectLocalIndex=transform.parent.GetComponent<SelectLeve>().LocalLeveNumber;Content=transform.parent.parent.GetComponent<SelectLeveContent>();ContinueFather=transform.parent.parent.parent;}
void Update() {}
void OnClick() {if(!IsLock) {if(Content.SelectLeveIndex==SelectLocalIndex) {
/* 跳转到相应的关卡界面*/
Dplayer.PlayerLocalLeve.Leve=transform.parent.GetComponent<SelectLeve>().LocalLeveNumber;ContinueFather.Find("Continue").GetComponentInChildren<ContineButton>().JumpScene();}else{
/* 选择不同的关卡*/
Content.SelectLeveIndex=SelectLocalIndex;}Content.SetContinue(true,SelectLocalIndex);}else{Content.SelectLeveIndex=SelectLocalIndex;Content.SetContinue(false,SelectLocalIndex);}}}
