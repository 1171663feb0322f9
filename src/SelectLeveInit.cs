/*
 * Resets the chosen level in Awake. It becomes 0 on an earlier map, or the saved level otherwise.
 */
using UnityEngine;

public class SelectLeveInit : MonoBehaviour {
// Use this for initialization
void Awake() {Dplayer.LoadPlayerData();
if(Dplayer.PlayerLocalLeve.Map<Dplayer.PlayerLocalData.PPlayerLeve.Map) {Dplayer.PlayerLocalLeve.Leve=0;}else{Dplayer.PlayerLocalLeve.Leve=Dplayer.PlayerLocalData.PPlayerLeve.Leve;}}
void Start() {}
void Update() {}}
