/*
 * Aims and fires the player's weapon while the left button is held: Update computes a clamped
 * angle and velocity, then runs the beam mode or starts a volley. Each volley or beam tick first
 * takes floor(minus_coin) gold from the player's data, and opens a buy dialog that pauses the game
 * when gold runs short. isFireing spans a volley plus delayTime and IsCreatBullet spans its shots,
 * so a new volley waits for both. Projectile stats are written onto the prefab before each copy is
 * made.
 */
using UnityEngine;
using System.Collections;

public class gun : MonoBehaviour 
{
	public Rigidbody2D bullet;
	public float speed = 8.0f; 
	public float Bursts = 2f;
	public float delayTime = 0.1f; 
	public GameObject Barrel;
	public Rigidbody2D fall_coin;
	public float minus_coin = 2f;
	private float speed_x;
	private float speed_y;
	private bool isFireing;
	public GameObject GunIcon;
	public bool IsBarrel;
	public bool IsArc;
	public GameObject ArcBarrel;
	public float Attack = 2f;
	public GameObject SpecialBullet;
	public bool IsBulletLight = false;
	private GameObject BulletLight;
	public bool IsTry = false;
	public float BlowRadius = 0f;
	public float Crit = 0f;
	public float Dizziness = 0f;
	public float Penetrate = 0f;
	private float angle;
	private float radian;
	private Quaternion targetRotation;
	private Vector2 gunPos;
	public AudioClip AudioGun;
	public bool IsCreatBullet = false;
	private GameObject CritObj;
	private Animator anim;
	private int CreatedBullet;
	private Vector2 mousePos;
	private float ShakeSpeedX;
	private string BuyCoinDialoguePath = "UIRes/BuyCoinDialogue";
	private GameObject BuyCoinDialogue;
	private GameObject Dialogue;
	private GameObject Child;

	void Start()
	{
		anim = GetComponent<Animator> ();
		gunPos = new Vector2 (transform.position.x, transform.position.y);
		if (transform.childCount > 0) {
			Child = transform.Find("OnFire").gameObject;
				}
		if (Child != null) {
			Child.SetActive(false);
				}
		BuyCoinDialogue = Resources.Load<GameObject>(BuyCoinDialoguePath);
		Dialogue = GameObject.Find("Anchor/Panel/Dialogue");
		if (AudioGun == null) {
			string path = "Sound/light_machine_gun";
			string gunName = gameObject.name;
			// Instantiated copies carry a "(Clone)" suffix, which is stripped before matching the
			// shotgun names.
			gunName = gunName.Replace("(Clone)", string.Empty);
			if (gunName == "gun_m870p" || gunName == "gun_double_barrel") {
				path = "Sound/shotgun";
					}
			AudioGun = Resources.Load<AudioClip>(path);
				}
		if (Crit > 0) {
			// Loaded only when Crit is above 0; otherwise CritObj stays null and bullets show no
			// crit effect.
			CritObj = Resources.Load<GameObject>("Prefabs/Crit");
		}
	}
	
	void Update()
	{
		// Only every other frame is processed, so ShakeSpeedX grows per processed frame.
		if (Time.frameCount % 2 != 0) {
			return;
				}
		// This also holds firing while the buy dialog has time stopped.
		if (Time.timeScale < 1f) {
			return;
				}
		if (Input.GetMouseButton (0)) {
			if (leveCamera.OnButton) {
				return;
					}
			gunPos = new Vector2(transform.position.x, transform.position.y);
			Vector2 screen_mousePos = Input.mousePosition;
			mousePos = Camera.main.ScreenToWorldPoint(screen_mousePos);
			// Presses in the bottom strip of the screen neither aim nor fire.
			if (mousePos.y < -1.5F) {
				return;
					}
			// The angle is measured from straight up and negated for the z rotation: a pointer
			// level with the gun on its right gives atan2(dx, 0) = 90, so -90, then speed_x =
			// -sin(-90°)·speed = speed and speed_y = 0.
			angle = Mathf.Atan2(mousePos.x - gunPos.x, mousePos.y - gunPos.y) * Mathf.Rad2Deg;
			angle *= -1.0F;
			if (angle >= 90.0F) {
				angle = 90.0F;
			} else if (angle <= -90.0F) {
				angle = -90.0F;
					}
			if (IsBulletLight) {
				OnLightFiring(true);
				return;
			} else {
				radian = Mathf.Deg2Rad * angle;
				targetRotation = Quaternion.Euler (0, 0, angle);
				speed_x = Mathf.Sin (radian) * speed * -1f;
				// Abs keeps the vertical speed upward.
				speed_y = Mathf.Abs (Mathf.Cos (radian) * speed);
				// Spread grows by 0.005 per processed frame while held and stops once past 0.5, so
				// it peaks at 0.505; releasing resets it.
				if ( ShakeSpeedX <= 0.5F) {
					ShakeSpeedX += 0.005F;
						}
				if (isFireing == false) {
					OnFiring ();
				}
					}
		} else {
			if (IsBulletLight) {
				OnLightFiring(false);
				return;
					} else {
				DLeve.Batter = 0;
				ShakeSpeedX = 0f;
					}
		}
		if (!isFireing && Child != null) {
			Child.SetActive(false);
				}
	}
	void OnLightFiring(bool Firing)
	{
		if (!Firing) {
			audio.Stop();
			if (BulletLight != null) {
				Destroy(BulletLight);
					}
			isFireing = false;
				} else {
			// The beam is created once per press and parented to the gun so it follows the aim;
			// releasing destroys it.
			if (BulletLight == null) {
				Vector3 LightPos = transform.position;
				LightPos.z = 0;
				BulletLight = Instantiate(SpecialBullet, LightPos, transform.rotation) as GameObject;
				BulletLight.transform.parent = transform;
				BulletLight.transform.FindChild("Bullet").GetComponent<BulletLight>().Atk = Attack;
				BulletLight.transform.FindChild("Bullet").GetComponent<BulletLight>().delayTime = delayTime;
				BulletLight.transform.FindChild("Bullet").GetComponent<BulletLight>().Crit = Crit;
				BulletLight.transform.FindChild("Bullet").GetComponent<BulletLight>().Dizziness = Dizziness;
				BulletLight.transform.FindChild("Bullet").GetComponent<BulletLight>().CritObj = CritObj;
				audio.Play();
					}
			// With OnLightExpense this charges the beam once per delayTime while held.
			if (IsCreatBullet) {
				return;
					}
			IsCreatBullet = true;
			if (minus_coin > 0f && !IsTry) {
				// Only the whole part is charged: minus_coin 2.7 takes 2 gold while the falling
				// label shows "-2.7$".
				if (Dplayer.PlayerLocalData.GoldCoin >= Mathf.FloorToInt(minus_coin)) {
					Dplayer.PlayerLocalData.GoldCoin -= Mathf.FloorToInt(minus_coin);
				} else {
					OpenBuyCoinDialogue();
					isFireing = false;
					IsCreatBullet = false;
					return;
				}
				// Set on the prefab, so the spawned copy shows this text and is thrown.
				fall_coin.GetComponent<fall_gold_coin>().str = "-" + minus_coin + "$";
				fall_coin.GetComponent<fall_gold_coin>().rigid = true;
				Instantiate(fall_coin, new Vector3(2F, -1.3F, -90F), new Quaternion());
					}
			StartCoroutine(OnLightExpense());
				}

	}

	IEnumerator OnLightExpense()
	{
		yield return new WaitForSeconds (delayTime);
		IsCreatBullet = false;
	}

	void OnFiring()
	{
		if (IsCreatBullet) {
			return;
				}
		if (Child != null) {
			Child.SetActive(true);
				}
		anim.SetTrigger("onfire");
		isFireing = true;
		if (!IsCreatBullet) {
			if (minus_coin > 0f && !IsTry) {
				if (Dplayer.PlayerLocalData.GoldCoin >= Mathf.FloorToInt(minus_coin)) {
					Dplayer.PlayerLocalData.GoldCoin -= Mathf.FloorToInt(minus_coin);
				} else {
					OpenBuyCoinDialogue();
					// isFireing is cleared so a later press tries again.
					isFireing = false;
					return;
				}
				fall_coin.GetComponent<fall_gold_coin>().str = "-" + minus_coin + "$";
				fall_coin.GetComponent<fall_gold_coin>().rigid = true;
				Instantiate(fall_coin, new Vector3(2F, -1.3F, -90F), new Quaternion());
					}
			CreatedBullet = 0;
			if (Bursts > 1f) {
				// Shots in a volley are 0.8/speed seconds apart: speed 8 gives 0.1 s.
				float interval = 8f / speed;
				interval *= 0.1f;
				InvokeRepeating("CreatBullet", 0.001f, interval);
					} else {
				CreatBullet();
					}
		}
	}
	void OpenBuyCoinDialogue()
	{
		// Update returns while timeScale is below 1, so this gun stops until something restores
		// it.
		Time.timeScale = 0F;
		GameObject PopupDialog = Instantiate (BuyCoinDialogue) as GameObject;
		PopupDialog.name = "BuyCoinDialogue";
		PopupDialog.transform.parent = Dialogue.transform;
		PopupDialog.transform.localPosition = new Vector3 (0f, 0f, 0f);
		PopupDialog.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	void CreatBullet()
	{
		IsCreatBullet = true;
		Vector3 createBulletPos = transform.position;
		StartCoroutine(playGunAudio());
		createBulletPos.z = createBulletPos.z + 2f;
		if (!IsBarrel) {
			bullet.GetComponent<bullet>().Atk = Attack;
			bullet.GetComponent<bullet>().Crit = Crit;
			bullet.GetComponent<bullet>().BlowRadius = BlowRadius;
			bullet.GetComponent<bullet>().Penetrate = Penetrate;
			bullet.GetComponent<bullet>().Dizziness = Dizziness;
			bullet.GetComponent<bullet>().CritObj = CritObj;
			Rigidbody2D bulletClone = (Rigidbody2D) Instantiate(bullet, createBulletPos, targetRotation);
			// Shots alternate their sideways drift by plus and minus ShakeSpeedX, so a volley fans
			// out.
			if (CreatedBullet % 2 == 0) {
				bulletClone.velocity = new Vector2 (speed_x + ShakeSpeedX, speed_y);
			} else {
				bulletClone.velocity = new Vector2 (speed_x + (ShakeSpeedX * -1), speed_y);
			}
			} else {
			Barrel.GetComponent<Barrel>().Atk = Attack;
			Barrel.GetComponent<Barrel>().Crit = Crit;
			Barrel.GetComponent<Barrel>().BlowRadius = BlowRadius;
			Barrel.GetComponent<Barrel>().Penetrate = Penetrate;
			Barrel.GetComponent<Barrel>().Dizziness = Dizziness;
			createBulletPos.y -= 0.5f;
			GameObject BarrelClone = Instantiate(Barrel, createBulletPos, targetRotation) as GameObject;
			// Barrel reassigns these as its velocity in every Update.
			BarrelClone.GetComponent<Barrel>().SpeedX = speed_x / 100f;
			BarrelClone.GetComponent<Barrel>().SpeedY = speed_y / 100f;
				}
		if (IsArc && ArcBarrel != null) {
			// This adds to the barrel's own 0.5 offset, so with IsBarrel the arc spawns 1 below
			// the gun.
			createBulletPos.y -= 0.5f;
			GameObject ArcBarrelClone = Instantiate(ArcBarrel, createBulletPos, targetRotation) as GameObject;
			bullet[] bullArr = ArcBarrelClone.GetComponentsInChildren<bullet>();
			foreach (bullet obj in bullArr){
				obj.Atk = Attack;
				obj.Crit = Crit;
				obj.BlowRadius = BlowRadius;
				obj.Penetrate = Penetrate;
				obj.Dizziness = Dizziness;
				obj.CritObj = CritObj;
					}
				}
		
		if (Bursts > 1f) {
			CreatedBullet ++;
			// A fractional Bursts rounds up: 2.5 gives three shots.
			if (CreatedBullet >= Bursts) {
				IsCreatBullet = false;
				CancelInvoke("CreatBullet");
				StartCoroutine(EndOnFiring());
					}
				} else {
			IsCreatBullet = false;
			StartCoroutine(EndOnFiring());
				}
	}
	IEnumerator EndOnFiring()
	{
		// The next volley waits delayTime after the last shot.
		yield return new WaitForSeconds(delayTime);
		isFireing = false;
	}
	IEnumerator playGunAudio()
	{
		// yield return 1 waits one frame before the sound plays.
		yield return 1;
		if (AudioGun != null && DSetting.SoundOpen) {
			AudioSource.PlayClipAtPoint (AudioGun, new Vector3 (0, 0, 5), 0.2F);
				}
	}
}
