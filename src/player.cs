/*
 * Turns the player toward the pointer while the left button is held, clamped to 90 degrees either
 * side of up, skipping UI buttons and two bottom screen zones.
 */
using UnityEngine;

public class player : MonoBehaviour
{
	private Vector2 heroPos;
	private float angle;
	private Quaternion targetRotation;

	// Use this for initialization  
	void Start () 
	{  
	}
	// Update is called once per frame  
	void Update ()  
	{
		if(Input.GetMouseButton(0))  
		{ 
			if (leveCamera.OnButton) {
				return;
					}
			heroPos = new Vector2(transform.position.x, transform.position.y);
			Vector2 screen_mousePos = Input.mousePosition;
			
			Vector2 world_mousePos = Camera.main.ScreenToWorldPoint(screen_mousePos);
			if (world_mousePos.x < 1F && world_mousePos.x > -1.3F && world_mousePos.y < -1.7F) {
				return;
					}
			if (world_mousePos.x < -2.1F && world_mousePos.y < -1.5f) {
				return;
					}
			angle = Mathf.Atan2(world_mousePos.x - heroPos.x, world_mousePos.y - heroPos.y) * Mathf.Rad2Deg;
			angle *= -1.0F;
			if (angle >= 90.0F) {
				angle = 90.0F;
			} else if (angle <= -90.0F) {
				angle = -90.0F;
					}
			targetRotation = Quaternion.Euler (0, 0, angle);
		}
	}
	void FixedUpdate()
	{
		// In FixedUpdate Time.deltaTime is the fixed step, so with 0.02 s each step covers 60
		// percent of the remaining turn.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 30);
	}
}
