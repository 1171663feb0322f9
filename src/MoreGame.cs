/*
 * Button that swaps to its "_press" sprite while pressed. On click it asks the Android side to
 * open a web view of a fixed games page.
 */
using UnityEngine;

public class MoreGame : MonoBehaviour {
string PressName;string NormalName;void Start() {
/* 获取按钮背景的名称 */
NormalName=transform.Find("Background").GetComponent<UISprite>().spriteName;
/* 设置按钮按下时的资源名称 */
PressName=NormalName+"_press";}
void Update() {}
void OnPress() {if(PressName!=null)GetComponentInChildren<UISprite>().spriteName=PressName;}
void OnClick() {if(NormalName!=null)GetComponentInChildren<UISprite>().spriteName=NormalName;AndroidSdk.JavaObject.Call("WebView","http://games.example/app/more_game");}}
