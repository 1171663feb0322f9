/*
 * On click, passes the parent GameObject's name to DSkill.SetDoc, so the parent's name decides
 * what is sent.
 */
using System; using System.IO; using System.Collections; using System.Collections.Generic; using UnityEngine;

public class SkillSelect : MonoBehaviour {
string Name;void Start() {Name=transform.parent.gameObject.name;}
void Update() {}
void OnClick() {DSkill.SetDoc(Name);}}
