/*
 * Settings button with press and normal sprites. A click instantiates DialoguePanel as its sibling
 * and resets the local scale to 1, because reparenting keeps world scale.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour {
public GameObject DialoguePanel;public string NormalName="common_setting";public string PressName="common_setting_press";void Start() {}
void Update() {}
void OnClick() {
/* 加载点击效果*/
GetComponentInChildren<UISprite>().spriteName=NormalName;GameObject tempObject=Instantiate(DialoguePanel) as GameObject;tempObject.transform.parent=transform.parent;tempObject.transform.localScale=new Vector3(1,1,1);}
void OnPress() {GetComponentInChildren<UISprite>().spriteName=PressName;}}
