/*
 * Puts a coin in front at z -2, then after one second sends it toward the point (3, -2) at speed
 * 4, and removes it once it drops below y -2.
 */
using UnityEngine;

public class guard_gold : MonoBehaviour
{
	private Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator> ();
	}

	// Use this for initialization
	void Start()
	{
		Vector2 pos = transform.position;
		transform.position = new Vector3 (pos.x, pos.y, -2);
		anim.speed = 0.8F;
		Invoke ("StartMove", 1F);
	}

	void Update()
	{
		if (transform.position.y < -2F) {
			Destroy(gameObject);
				}
	}

	void StartMove()
	{
		float power = -4F;
		Vector2 self = transform.position;
		Vector2 destination = new Vector2 (3F, -2F);
		float angle = Mathf.Atan2(destination.x - self.x, destination.y - self.y) * Mathf.Rad2Deg;
		float radian = Mathf.Deg2Rad * angle;
		
		float force_x = Mathf.Sin (radian) * power * -1f;
		// The vertical speed is forced downward whatever the start point.
		float force_y = Mathf.Abs (Mathf.Cos (radian) * power);
		force_y *= -1F;
		rigidbody2D.velocity = new Vector2(force_x, force_y);
	}
}
