using UnityEngine;

public class PauseResum : MonoBehaviour {
// Use this for initialization
void Start() {}
// Update is called once per frame
void Update() {}
/// <summary>
/// Clears OnButton, restores time and destroys the whole pause dialog.
/// </summary>
void OnClick() {Time.timeScale=1;leveCamera.OnButton=false;Destroy(transform.parent.gameObject);}
void OnPress() {leveCamera.OnButton=true;}}
