/*
 * Cooldown bar whose fill shrinks as DLeve.CreatedNumb nears WillCreateNumb. For 3 of 12, the fill
 * is 0.75.
 */
using System; using System.IO; using System.Collections; using System.Collections.Generic; using UnityEngine;

public class ProgressBar : MonoBehaviour {
float LastCreatedNumb;UISprite CDBar;void Start() {CDBar=GetComponent<UISprite>();}
void Update() {if(DLeve.WillCreateNumb<=0||LastCreatedNumb>=DLeve.CreatedNumb)return;float nSpeed=(float)DLeve.CreatedNumb/DLeve.WillCreateNumb;CDBar.fillAmount=(1-nSpeed);}}
