/*
 * Difficulty button. It is active only when the saved highest difficulty is at least DiffcultLeve;
 * otherwise it shows GrayName. A click stores the difficulty in PlayerLocalLeve and opens a
 * DialoguShow dialog for JumpScene, parented three levels up.
 */
using UnityEngine;using System.Collections;

public class SelectDiffcult : MonoBehaviour {
public int DiffcultLeve;public string JumpScene;bool Active;
// Use this for initialization
void Start() {Dplayer.LoadPlayerData();if(Dplayer.PlayerLocalData.PPlayerLeve.Difficulty>=DiffcultLeve) {GetComponentInChildren<UISprite>().spriteName=NormalName;Active=true;}
else{Active=false;GetComponentInChildren<UISprite>().spriteName=GrayName;}}
/// <summary>
/// These fields are declared below Start, but as field initializers they are already set when Start
/// reads them.
/// </summary>
public string NormalName="simple";public string PressName="simple_press";public string GrayName=string.Empty;
// Update is called once per frame
void Update() {}
/// <summary>
/// An empty JumpScene turns off both the click action and the press sprite.
/// </summary>
void OnClick() {if(!Active)return;if(JumpScene!=string.Empty) {
/* 加载点击效果以后跳到相应的场景*/
GetComponentInChildren<UISprite>().spriteName=NormalName;
/* 修改本地数据*/
Dplayer.LoadPlayerData();Dplayer.PlayerLocalLeve.Difficulty=DiffcultLeve;
GetComponent<DialoguShow>().Father=transform.parent.parent.parent;GetComponent<DialoguShow>().Open(JumpScene);}}
void OnPress() {if(!Active)return;if(JumpScene!=string.Empty) {GetComponentInChildren<UISprite>().spriteName=PressName;}}}
