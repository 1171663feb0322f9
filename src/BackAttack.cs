using UnityEngine;

/// <summary>
/// Helper on the wall: every Interval seconds it hurts one zombie in reach by AttackVal, doubled
/// with chance AttackRate.
/// </summary>
public class BackAttack : MonoBehaviour {

	public float AttackVal;
	public float Interval;
	public float AttackRate;
	//攻击范围
	private float Reach = 3f;
	private float Elapsed;

	void Update () {
		Elapsed += Time.deltaTime;
		if (Elapsed < Interval)
			return;
		Elapsed = 0;
		foreach (Collider2D col in Physics2D.OverlapCircleAll(transform.position, Reach, 1))
		{
			if (col.tag != "zombie")
				continue;
			float Atk = AttackVal;
			if (Random.Range(0f, 1f) < AttackRate)
				Atk *= 2;
			col.gameObject.GetComponent<zombie>().Hurt(Atk, transform.rotation, false, 0);
			return;
		}
	}
}
