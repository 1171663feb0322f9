/*
 * On/off toggle for music or sound, chosen by its flags. Awake reads the key and current state
 * from DSetting. Each click flips the state, writes 1 or 0 under the key in PlayerPrefs, and
 * updates DSetting; for sound it also sets the NGUI volume.
 */
using UnityEngine;

public class SettingSound : MonoBehaviour {
public bool Music=false;public bool Sound=false;UISprite BgSprite;string Key=string.Empty;string OpenSprit="set_open";string CloseSprit="set_close";bool IsOpen;int value;void Awake() {if(Music) {Key=DSetting.MusicKey;IsOpen=DSetting.MusicOpen;}if(Sound) {Key=DSetting.SoundKey;IsOpen=DSetting.SoundOpen;}}
void Start() {BgSprite=GetComponentInChildren<UISprite>();SetSprite();}
void Update() {}
void OnClick() {if(IsOpen) {IsOpen=false;}else{IsOpen=true;}SavaSet();SetSprite();}
void SavaSet() {if(IsOpen) {PlayerPrefs.SetInt(Key,1);if(Sound) {NGUITools.soundVolume=1;DSetting.SoundOpen=true;}if(Music)DSetting.MusicOpen=true;}else{PlayerPrefs.SetInt(Key,0);if(Sound) {NGUITools.soundVolume=0;DSetting.SoundOpen=false;}if(Music)DSetting.MusicOpen=false;}}
/// <summary>
/// An open setting shows set_close and a closed one shows set_open.
/// </summary>
void SetSprite() {if(IsOpen) {BgSprite.spriteName=CloseSprit;}else{BgSprite.spriteName=OpenSprit;}}}
