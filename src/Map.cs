/*
 * Drives one map card in a horizontally scrolled list. Start locks the frame of any map numbered
 * beyond the furthest map reached at the current difficulty. Update enlarges and brightens the
 * card as its world x nears zero.
 */
using UnityEngine;using System.Collections;

public class Map : MonoBehaviour {
public int MapNumber;UISprite Content;UISprite FrameBG;UIButton Frame;UISprite TextSprite;UISprite ContentLock;float PosX;float LastPox;Transform Tran;
/* 地图对象的灰度系数*/
float FloatGray=0.5f;float AbsPosX;void Awake() {Dplayer.LoadPlayerData();Tran=transform;PosX=Tran.position.x;AbsPosX=Mathf.Abs(PosX);LastPox=AbsPosX;}
/* 初始化动态对象*/
void Start() {Frame=Tran.Find("Frame").GetComponentInChildren<UIButton>();Content=Tran.Find("Content").GetComponentInChildren<UISprite>();FrameBG=Tran.Find("Frame/Background").GetComponentInChildren<UISprite>();TextSprite=Tran.Find("TextSprite").GetComponentInChildren<UISprite>();ContentLock=Tran.Find("ContentLock").GetComponentInChildren<UISprite>();
/* 解锁地图关卡*/
if(Dplayer.PlayerLocalLeve.Difficulty<Dplayer.PlayerLocalData.PPlayerLeve.Difficulty)return;if(MapNumber>Dplayer.PlayerLocalData.PPlayerLeve.Map) {
// This code runs only when the chosen difficulty is not below the saved one. Locked maps keep the
// lock overlay; reached maps hide it.
transform.Find("Frame").GetComponent<MapFrame>().IsLock=true;}else{transform.Find("ContentLock").gameObject.SetActive(false);}}
/* 修改地图比例大小美化地图显示*/
void Update() {PosX=Tran.position.x;AbsPosX=Mathf.Abs(PosX);if(Mathf.Approximately(AbsPosX,LastPox))return;if(AbsPosX<1) {
// At |x| = 0.4 the scale is 1.6 and the gray is 0.8. At x = 0 the scale is 2 and the gray is 1.
// From |x| = 1 outward both are pinned to 1 and 0.5. The hover and pressed colors change only r, g
// and b, so their alpha is kept.
Tran.localScale=new Vector3((2-AbsPosX),(2-AbsPosX),(2-AbsPosX));FloatGray=1-AbsPosX/2;}else{FloatGray=0.5f;Tran.localScale=new Vector3(1,1,1);}FrameBG.color=new Color(FloatGray,FloatGray,FloatGray,1);Content.color=new Color(FloatGray,FloatGray,FloatGray,1);TextSprite.color=new Color(FloatGray,FloatGray,FloatGray,1);ContentLock.color=new Color(FloatGray,FloatGray,FloatGray,1);Frame.defaultColor=new Color(FloatGray,FloatGray,FloatGray,1);Frame.hover.r=FloatGray;Frame.hover.g=FloatGray;Frame.hover.b=FloatGray;Frame.pressed.r=FloatGray;Frame.pressed.g=FloatGray;Frame.pressed.b=FloatGray;LastPox=AbsPosX;}}
