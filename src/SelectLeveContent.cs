/*
 * Holds SelectLeveIndex, the selection shared by the level buttons. It sets the title to
 * "MapTitle" plus map+1, so map 0 gives MapTitle1. SetContinue switches the Continue sprite and
 * enabled state, and passes the index either way.
 */
using UnityEngine;

public class SelectLeveContent : MonoBehaviour {
public int SelectLeveIndex;UISprite ContinueBG;ContineButton button;UISprite TitleSprite;void Start() {ContinueBG=transform.parent.Find("Continue/Background").GetComponent<UISprite>();button=transform.parent.Find("Continue").GetComponent<ContineButton>();TitleSprite=transform.parent.parent.Find("Title/Title_text").GetComponent<UISprite>();Dplayer.LoadPlayerData();TitleSprite.spriteName="MapTitle"+(Dplayer.PlayerLocalLeve.Map+1);}
void Update() {}
public void SetContinue(bool state,int Index) {if(state) {ContinueBG.spriteName="continue";button.IsEnable=true;button.LeveIndex=Index;}else{ContinueBG.spriteName="continue_gray";button.IsEnable=false;button.LeveIndex=Index;}}}
