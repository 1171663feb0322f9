/*
 * Applies a projectile's hit on zombies: it rolls a critical hit, deals damage, and then either
 * damages everything in a circle or rolls stun and pass-through. In barrel mode it takes its stats
 * from the parent Barrel in Awake, never passes through and ignores obstacles.
 */
using UnityEngine;

public class bullet : MonoBehaviour 
{
	public float BlowRadius = 0f;
	public GameObject ClearWave;
	public float Atk = 2f;
	public GameObject ObstacleExplode;
	public GameObject CritObj;
	public float Crit;
	public float Dizziness;
	public float Penetrate;
	public bool InitAnimation;
	public bool IsBarrel;
	private bool IsPenetrate;
	private Animator anim;

	private bool OnExplode;
	private Barrel BarrelObj;
	
	void Awake()
	{
		if (IsBarrel) {
			OnExplode = false;
			Atk = transform.parent.GetComponent<Barrel>().Atk;
			Crit = transform.parent.GetComponent<Barrel>().Crit;
			Dizziness = transform.parent.GetComponent<Barrel>().Dizziness;
			BlowRadius = 0f;
			rigidbody2D.velocity = new Vector2(0, 0);
				}
	}
	void Start () 
	{
		anim = GetComponent<Animator>();
		// Every bullet lives at most 1.2 seconds, whatever it hits.
		Destroy(gameObject, 1.2f);
		if (IsBarrel) {
			BarrelObj = transform.parent.GetComponent<Barrel>();
			
				}
	}
	void Update()
	{
		if (IsBarrel && !OnExplode && BarrelObj.ChildBarrel) {
			anim.SetTrigger("explode");
			OnExplode = true;
				}
	}
	void OnCrit()
	{
		// Atk stays doubled in the field, so a bullet that passes through deals the doubled damage
		// to later zombies as well.
		Atk *= 2;
		Vector3 ObjPos = transform.position;
		ObjPos.z = -1;
		if (CritObj != null) {
			Instantiate(CritObj, ObjPos, Quaternion.identity);
				}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "zombie") {
			// Crit, Dizziness and Penetrate are percentages: with Crit 30, rolls 0 to 29 of the
			// 100 possible values crit; below 1 never crits, 100 or more always does.
			if (Crit < 100 && Crit >= 1) {
				int roll = Random.Range (0, 100);
				if (roll < Crit) {
					OnCrit ();
						}
			} else if (Crit >= 100) {
				OnCrit ();
			}
			
			col.gameObject.GetComponent<zombie> ().Hurt (Atk, transform.rotation, false, 0f);
			if (BlowRadius > 0) {
				anim.SetTrigger("smoke");
				if (ClearWave != null) {
					Instantiate(ClearWave, transform.position, Quaternion.identity);
				}
				// Layer mask 1 selects only the Default layer; each zombie found in the circle
				// takes Atk.
				Collider2D[] range = Physics2D.OverlapCircleAll(col.transform.position, BlowRadius, 1);
				rigidbody2D.velocity = new Vector2(0, 0);
				foreach (Collider2D cols in range) {
					if (cols.tag == "zombie") {
						cols.gameObject.GetComponent<zombie> ().Hurt (Atk, transform.rotation, false, 0f);
					}
				}
				Destroy (gameObject, 0.5f);
			} else {
				if (Dizziness < 100 && Dizziness >= 1) {
					int roll = Random.Range (0, 100);
					if (roll < Dizziness) {
						col.gameObject.GetComponent<zombie> ().OnDizzy ();
					}
				} else if (Dizziness >= 100) {
					col.gameObject.GetComponent<zombie> ().OnDizzy ();
				}
				if (!IsBarrel && !IsPenetrate) {
					if (Penetrate < 100 && Penetrate >= 1) {
						int roll = Random.Range (0, 100);
						// With Penetrate 40, rolls 41 to 99 destroy the bullet and 0 to 40 let it
						// through; once through, IsPenetrate skips every later roll, so it passes
						// all further zombies.
						if (roll > Penetrate) {
							Destroy (gameObject);
						} else {
							IsPenetrate = true;
								}
						
					} else if (Penetrate < 1) {
						Destroy (gameObject);
					}
				}
			}
		} else if (col.tag == "Obstacle") {
			if (!IsBarrel) {
				if (ObstacleExplode != null) {
					Instantiate(ObstacleExplode, transform.position, Quaternion.identity);
						}
				Destroy (gameObject);
			}
		}
	}
}
