/*
 * Purchase button. On click it passes Price, GoodType, the channel "Mall" and the callback name
 * "AndroidCallBack" to the Android OnOrder method. Price and GoodType come from the inspector or
 * from SetSelect.
 */
using UnityEngine;using System.Collections;

public class Order : MonoBehaviour {
public int Price;public string GoodType;string PressName;string NormalName;void Start() {
NormalName=transform.Find("Background").GetComponent<UISprite>().spriteName;
PressName=NormalName+"_press";AndroidSdk.InitAndroidSdk();}
void Update() {}
void OnClick() {if(NormalName!=null)GetComponentInChildren<UISprite>().spriteName=NormalName;OnOrder();}
void OnPress() {if(PressName!=null)GetComponentInChildren<UISprite>().spriteName=PressName;}
public void SetSelect(int grice,string good_type) {Price=grice;GoodType=good_type;}
/// <summary>
/// "AndroidCallBack" is the name of the public method in Mall that parses the "Type&amp;Count"
/// reply.
/// </summary>
public void OnOrder() {string Pamas=Price.ToString();string chanel="Mall";AndroidSdk.JavaObject.Call("OnOrder",Pamas,GoodType,chanel,"AndroidCallBack","False");}}
