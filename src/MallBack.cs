/*
 * Back button for the mall, triggered by a click or the Escape key. It returns to the scene in
 * Mall.BackScenName, or to "Main" when that is empty. For "leve" and "Config" it destroys the
 * MaillRoot object instead of loading a scene, and for "Config" it also reactivates the settings
 * panel.
 */
using UnityEngine;

public class MallBack : MonoBehaviour {
public string PressName="back_press";string NormalName="back";string BackScene;GameObject MallScene;void Start() {
NormalName=transform.Find("Background").GetComponent<UISprite>().spriteName;
if(PressName==null)PressName=NormalName+"_press";MallScene=GameObject.Find("MaillRoot");}
void Update() {if(Input.GetKeyDown(KeyCode.Escape))OnClick();}
/// <summary>
/// BackScenName is cleared before branching, so the next visit to the mall starts with no target.
/// Time.timeScale is reset on every path.
/// </summary>
void OnClick() {if(NormalName!=null)GetComponentInChildren<UISprite>().spriteName=NormalName;string BackScene=Mall.BackScenName;Mall.BackScenName=null;if(BackScene==string.Empty||BackScene==null)BackScene="Main";if(BackScene=="leve") {
Time.timeScale=1;leveCamera.OnButton=false;Mall.BackScenName=null;Destroy(MallScene);}else if(BackScene=="Config") {
Time.timeScale=1;GameObject.Find("UI Root (2D)").transform.Find("Camera/Anchor/Panel").gameObject.SetActive(true);Mall.BackScenName=null;Destroy(MallScene);}else{Time.timeScale=1;Application.LoadLevel(BackScene);}}
void OnPress() {if(PressName!=null)GetComponentInChildren<UISprite>().spriteName=PressName;}}
