using UnityEngine;
using System.Collections;

public class MapDragSound : MonoBehaviour {
public AudioClip DragAudio;
// Use this for initialization
void Start() {}
// Update is called once per frame
void Update() {}
public void PlayAudio() {StartCoroutine(Play());}
/// <summary>
/// Waits one frame. It plays only when a clip is set and sound is on.
/// </summary>
IEnumerator Play() {
/* 等待等待一帧*/
yield return 1;if(DragAudio!=null&&DSetting.SoundOpen)NGUITools.PlaySound(DragAudio,1,1);}}
