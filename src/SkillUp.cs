/*
 * Skill upgrade button. A click calls DSkill.UpSkill with "Gold" or "Diamond"; Diamond wins if
 * both flags are set. A positive status plays DefaulAudio, opens the OnOrding overlay and passes
 * the status to SkillPanel.OnOrder. Any other status plays SuccAudio and shows the Success child
 * for one second.
 */
using System; using System.IO; using System.Collections; using System.Collections.Generic; using UnityEngine;

public class SkillUp : MonoBehaviour {
public bool UpGold;public bool UpDiamond;public string Name;public AudioClip SuccAudio;public AudioClip DefaulAudio;bool IsSucces;Transform GrandGrandFather;int Statu=-1;void Start() {GrandGrandFather=transform.parent.parent.parent.parent;}
void Update() {if(!IsSucces)return;
// Clearing IsSucces right after scheduling keeps CloseSuccess from being queued every frame.
Invoke("CloseSuccess",1.0f);IsSucces=false;}
void OnClick() {Statu=-1;string UpAsset=null;if(UpGold) {Statu=DSkill.UpSkill(Name,"Gold");UpAsset="Gold";}if(UpDiamond) {Statu=DSkill.UpSkill(Name,"Diamond");UpAsset="Diamond";}if(Statu>0) {NGUITools.PlaySound(DefaulAudio,1,1);OpenOrding();GrandGrandFather.GetComponent<SkillPanel>().OnOrder(Statu,UpAsset,Name);}else{NGUITools.PlaySound(SuccAudio,1,1);transform.parent.parent.parent.parent.Find("Success").gameObject.SetActive(true);IsSucces=true;}}
void CloseSuccess() {transform.parent.parent.parent.parent.Find("Success").gameObject.SetActive(false);
CancelInvoke("CloseSuccess");}
string DialoguePath="UIRes/OnOrding";void OpenOrding() {
// The overlay is named OnOrding, the child name that Mall.AndroidCloseOnOrding looks up.
GameObject prefab=Resources.Load<GameObject>(DialoguePath);GameObject temp=Instantiate(prefab) as GameObject;temp.transform.parent=GrandGrandFather;temp.name="OnOrding";temp.transform.localScale=new Vector3(1,1,1);}}
