using UnityEngine;

public class PauseQuit : MonoBehaviour {
// Use this for initialization
void Start () {}
// Update is called once per frame
void Update () {}
/// <summary>
/// timeScale is global and survives scene loads, so it is reset before leaving.
/// </summary>
void OnClick() {Time.timeScale=1;Application.LoadLevel("Config");}}
