/*
 * Moves a fired barrel at a fixed velocity and, when IsBulletLight is set, sets it off: it spawns
 * a wave effect and a blast object as children, copies its damage stats into the blast's "Bullet"
 * component, charges the map's gold and ingot cost, and removes its first child 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Barrel : MonoBehaviour 
{
	public float BlowRadius = 0f;
	public GameObject ClearWave;
	public GameObject wave;
	public GameObject boom;
	public float Atk = 2f;
	public float Crit;
	public float Dizziness;
	public float Penetrate;
	public float SpeedX;
	public float SpeedY;
	private bool IsCreat;
	public bool InitAnimation;
	public bool IsBulletLight = false;
	public GameObject ChildBarrel = null;

	void Update ()
	{
		// Reapplied every frame, so physics forces never change the course; gun sets SpeedX and
		// SpeedY to one hundredth of its bullet speed.
		rigidbody2D.velocity = new Vector2 (SpeedX, SpeedY);
		if (IsBulletLight) {
			CreatBulletLight();
				}
		// ChildBarrel is cleared as the removal starts, so one removal runs per blast.
		if (ChildBarrel) {
			StartCoroutine(OnBulletLight());
			ChildBarrel = null;
				}
	}
	IEnumerator OnBulletLight()
	{
		yield return new WaitForSeconds(0.2f);

		Destroy(transform.GetChild(0).gameObject);
		 ChildBarrel = null;
	}
	void CreatBulletLight()
	{
		// IsCreat is never reset, so a barrel goes off at most once.
		if (IsCreat) {
			return;
				}
		IsCreat = true;
		if (wave != null) {
			Vector3 waveVector = new Vector3(transform.position.x, transform.position.y, 5);
			GameObject cloneWave = Instantiate(wave, waveVector, new Quaternion(0, 180, 0, 0)) as GameObject;
			cloneWave.name = wave.name;
			cloneWave.transform.parent = gameObject.transform;
				}
		
		Vector3 objPos = transform.position;
		objPos.y += 0.6f;
		GameObject obj = Instantiate(boom, objPos, new Quaternion(0, 0, 0, 0)) as GameObject;
		obj.name = boom.name;
		obj.transform.parent = gameObject.transform;
		obj.transform.FindChild("Bullet").GetComponent<bullet>().Atk = Atk;
		obj.transform.FindChild("Bullet").GetComponent<bullet>().Crit = Crit;
		obj.transform.FindChild("Bullet").GetComponent<bullet>().BlowRadius = BlowRadius;
		obj.transform.FindChild("Bullet").GetComponent<bullet>().Penetrate = Penetrate;
		obj.transform.FindChild("Bullet").GetComponent<bullet>().Dizziness = Dizziness;
		// bullet's Update, in barrel mode, triggers its explode animation while this field is set.
		ChildBarrel = obj;
		InitMap Map = GameObject.Find("camera/mapRes").GetComponent<InitMap>();
		Map.own_gold -= (int)Map.Cost_gold;
		Map.own_ingot -= (int)Map.Cost_ingot;
	}
}
