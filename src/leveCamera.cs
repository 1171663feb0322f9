/*
 * Sets up a level: Awake resets time, loads player, skill, level and gun data, loads each equipped
 * gun prefab with its configured stats, and places the active gun under the player's hero. Static
 * fields let other scripts read OnButton and the loaded guns and start OnVibration, which shakes
 * this camera in Update and plays one of three sounds loaded in Start.
 */
using UnityEngine;
using System.Collections;

public class leveCamera : MonoBehaviour 
{
	public static GameObject ActiveGun = null;
	public static int ActiveGunIndex = 0;
	public static GameObject[] LoadGuns;
	public static int LoadGunCount = 0;
	public static bool OnButton = false;
	private string[] GunNames;
	private string ActiveGunName;
	private string BasePath = "Prefabs/guns/";
	private static Vector3 BgPos = Vector3.zero;
	private static Vector3 ShakePos = Vector3.zero;
	private static int ShakeCount = 2;
	private static bool IsVibration = false;
	private static AudioClip[] AudioArray;
	private player Player;
	private float SkillParam;
	private float GunParam;
	private Vector3 ActiveGunPos = new Vector3(-0.16f, -1.3f, 37f);

	void Awake() 
	{
		Time.timeScale = 1F;
		Dplayer.LoadPlayerData ();
		DSkill.Init ();
		DLeve.LoadLeveData ();
		DGun.InitLoadedGun ();
		GunNames = DGun.GetLoadedGunNames ();
		ActiveGunName = DGun.GetActiveGunName ();
		LoadGunCount = GunNames.Length;
		// The array has one extra slot for the first gun that AddLoadedGun appends; it grows for
		// more.
		LoadGuns = new GameObject[GunNames.Length + 1];
		for (int i =0; i < GunNames.Length; i ++) {
			InitLoadedGun(i, GunNames[i]);
				}
		
		// ActiveGun is static, so a gun is placed only while that field reads null.
		if (ActiveGun == null) {
			Player = GameObject.FindGameObjectWithTag ("Player").GetComponent<player> ();
			Transform hero = Player.transform.Find ("hero").transform;
			ActiveGun = Instantiate (LoadGuns [ActiveGunIndex], ActiveGunPos, transform.rotation) as GameObject;
			ActiveGun.transform.parent = hero;
		}
		
	}
	void Start()
	{
		// BgPos is the rest position a shake returns to; the ShakePos set here is replaced when
		// OnVibration runs.
		BgPos = transform.position;
		ShakePos = BgPos;
		ShakePos.y -= 0.1F;
		string path = "Sound/";
		AudioArray = new AudioClip[3];
		AudioArray [0] = Resources.Load<AudioClip> (path + "fat_blast");
		AudioArray [1] = Resources.Load<AudioClip> (path + "sound_hells_messager_skill_2");
		AudioArray [2] = Resources.Load<AudioClip> (path + "sound_terminator_skill_2");
	}

	void Update()
	{
		if (IsVibration) {
			// Shakes step every other frame: OnVibration drops the view 0.05, rising 0.01 per step
			// takes about five steps, then each of two more bounces starts 0.025 low.
			if (Time.frameCount % 2 != 0) {
				return;
					}
			ShakePos.y += 0.01F;
			transform.position = ShakePos;
			if (ShakePos.y >= BgPos.y) {
				if (ShakeCount > 0) {
					ShakeCount --;
					ShakePos = BgPos;
					ShakePos.y -= 0.025F;
						} else {
					IsVibration = false;
						}
					}
				}
	}

	public void AddLoadedGun(string GunName)
	{
		// Grows the array by one when full; LoadGunCount is the next free slot.
		if (LoadGunCount >= LoadGuns.Length)
			System.Array.Resize (ref LoadGuns, LoadGunCount + 1);
		InitLoadedGun (LoadGunCount, GunName);
		LoadGunCount ++;
	}

	public void InitLoadedGun(int index, string name)
	{
		SkillParam = 0;
		GunParam = 0;
		// A gun whose name matches the active one sets ActiveGunIndex, so the last match wins.
		if (name == ActiveGunName) {
			ActiveGunIndex = index;
				}
		string path = BasePath + name;
		// Values are written onto the loaded prefab, so every gun copied from it inherits them.
		LoadGuns [index] = Resources.Load<GameObject> (path);
		LoadGuns [index].GetComponent<gun> ().minus_coin = DGun.GetGunOption (name, "ExpendGold");
		LoadGuns [index].GetComponent<gun> ().speed = DGun.GetGunOption (name, "ShootSpeed");
		LoadGuns [index].GetComponent<gun> ().Attack = DGun.GetGunOption (name, "Attack");
		LoadGuns [index].GetComponent<gun> ().IsTry = false;
		LoadGuns [index].GetComponent<gun> ().delayTime = DGun.GetGunOption (name, "Interval");
		LoadGuns [index].GetComponent<gun> ().Bursts = DGun.GetGunOption (name, "Bursts");
		GunParam = DGun.GetGunOption (name, "Crit");
		// Skills add only to a positive base: base 10 with skill value 0.05 gives 15, while a base
		// of 0 stays 0.
		if (GunParam > 0) {
			SkillParam = (float)DSkill.GetSkillVal ("Crit");
			GunParam += SkillParam * 100;
				}
		LoadGuns [index].GetComponent<gun> ().Crit = GunParam;
		GunParam = DGun.GetGunOption (name, "Penetrate");
		if (GunParam > 0) {
			SkillParam = (float)DSkill.GetSkillVal ("Penetrate");
			GunParam += SkillParam * 100;
				}
		LoadGuns [index].GetComponent<gun> ().Penetrate = GunParam;
		GunParam = DGun.GetGunOption (name, "Dizziness");
		if (GunParam > 0) {
			SkillParam = (float)DSkill.GetSkillVal ("Dizziness");
			GunParam += SkillParam * 100;
				}
		LoadGuns [index].GetComponent<gun> ().Dizziness = GunParam;
		LoadGuns [index].GetComponent<gun> ().BlowRadius = DGun.GetGunOption (name, "BlowRadius");
	}

	/// <summary>
	/// A coroutine: callers run it with StartCoroutine, and IndexAudio must be 0, 1 or 2.
	/// </summary>
	public static IEnumerator OnVibration(int IndexAudio)
	{
		if (IsVibration) {
			yield return 0;
				}
		ShakeCount = 2;
		ShakePos = BgPos;
		ShakePos.y -= 0.05F;
		IsVibration = true;
		PlayAudio(IndexAudio);
		yield return 0;
	}

	private static void PlayAudio(int index)
	{
		if (AudioArray [ index] != null && DSetting.SoundOpen) {
			AudioSource.PlayClipAtPoint(AudioArray[index], new Vector3(0, 0, -7));
				}
	}
}
