/*
 * An expanding wave grows 0.2 per frame while its damage falls 0.5 per frame; zombies it touches
 * take what remains while positive, and it lasts one second.
 */
using UnityEngine;

public class nuclear_wave : MonoBehaviour 
{

	public float Atk;

	void Start()
	{
		Destroy(gameObject, 1f);
	}

	// Update is called once per frame
	void Update()
	{
		float cScaleX = transform.localScale.x + 0.2f;
		float cScaleY = transform.localScale.y + 0.2f;
		transform.localScale = new Vector2(cScaleX, cScaleY);
		if (Atk > 0) {
			Atk -= 0.5f;
				}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "zombie" && Atk > 0) {
			col.gameObject.GetComponent<zombie>().Hurt(Atk, transform.rotation, false, 0f);
				}
	}
}
