using UnityEngine;

/// <summary>
/// The beam: hurts the zombies it touches, at most once per delayTime each; Crit and Dizziness are
/// percent chances as for bullets.
/// </summary>
public class BulletLight : MonoBehaviour {

	public float Atk = 2f;
	public float delayTime = 0.1f;
	public float Crit;
	public float Dizziness;
	public GameObject CritObj;

	void OnTriggerEnter2D (Collider2D col) {
		OnHit(col);
	}

	void OnTriggerStay2D (Collider2D col) {
		OnHit(col);
	}

	private void OnHit (Collider2D col) {
		if (col.tag != "zombie")
			return;
		float Hurt = Atk;
		if (Crit >= 100 || (Crit >= 1 && Random.Range(0, 100) < Crit))
		{
			Hurt *= 2;
			if (CritObj != null)
				Instantiate(CritObj, new Vector3(col.transform.position.x, col.transform.position.y, -1), Quaternion.identity);
		}
		zombie Zombie = col.gameObject.GetComponent<zombie>();
		Zombie.Hurt(Hurt, transform.rotation, true, delayTime);
		if (Dizziness >= 100 || (Dizziness >= 1 && Random.Range(0, 100) < Dizziness))
			Zombie.OnDizzy();
	}
}
