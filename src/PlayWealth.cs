/*
 * Label that rewrites the player's gold or diamond total every frame, as chosen by its flags. If
 * both flags are set, diamonds show, because they are written last.
 */
using UnityEngine;

public class PlayWealth : MonoBehaviour {
public bool Gold=false;public bool Diamond=false;UILabel WealthLabel;void Start() {Dplayer.LoadPlayerData();WealthLabel=transform.Find("Label").GetComponent<UILabel>();}
void Update() {if(Gold) {WealthLabel.text=Dplayer.PlayerLocalData.GoldCoin.ToString();}if(Diamond) {WealthLabel.text=Dplayer.PlayerLocalData.Diamond.ToString();}}}
