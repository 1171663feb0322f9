/*
 * Keeps one background music object across scenes. If no object tagged BackGroundMusic exists, the
 * prefab is instantiated and kept with DontDestroyOnLoad. Either way, the object is renamed, moved
 * and scaled to zero.
 */
using UnityEngine;
using System;

public class LoadBgMusic : MonoBehaviour {
	private GameObject BgMusic;
	// Use this for initialization
	void Awake () {
		String BgPath ="UIRes/BackGroundMusic";
		BgMusic = GameObject.FindGameObjectWithTag("BackGroundMusic");
		if(BgMusic ==null)
		{
			GameObject Bg =Resources.Load<GameObject>(BgPath);
			BgMusic=Instantiate(Bg) as GameObject;
			GameObject.DontDestroyOnLoad(BgMusic);
		}

		BgMusic.name="BackGroundMusic";
		BgMusic.transform.localPosition =new Vector3(0,0,5);
		BgMusic.transform.localScale =new Vector3(0,0,0);
		

	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
