/*
 * Moves a marker along x from -90 to 90 as DLeve.CreatedNumb grows. For 6 of 12 it sits at 0. It
 * moves only when the count passes the last value seen.
 */
using System; using System.IO; using System.Collections; using System.Collections.Generic; using UnityEngine;

public class ProgressCard : MonoBehaviour {
float LastCreatedNumb;Vector3 Pos=new Vector3(-90f,11f,1f);void Awake() {transform.localPosition=Pos;}
void Start() {}
void Update() {if(DLeve.WillCreateNumb<=0||LastCreatedNumb>=DLeve.CreatedNumb)return;LastCreatedNumb=DLeve.CreatedNumb;float Position=180f*((float)DLeve.CreatedNumb/DLeve.WillCreateNumb)-90f;transform.localPosition=new Vector3(Position,11f,1f);}}
