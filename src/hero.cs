/*
 * Switches the hero's animation between attacking and idle by the left button, ignoring presses on
 * UI buttons and in two bottom screen zones.
 */
using UnityEngine;

public class hero : MonoBehaviour 
{
	private Vector2 screen_mousePos;
	private Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator> ();
	}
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
			Vector2 screen_mousePos = Input.mousePosition;
			Vector2 world_mousePos = Camera.main.ScreenToWorldPoint(screen_mousePos);
			if (world_mousePos.x < 1F && world_mousePos.x > -1.3F && world_mousePos.y < -1.7F) {
				return;
					}
			// This zone covers every press right of x -2.1 and below y -1.5, which includes the
			// zone above.
			if (world_mousePos.x > -2.1F && world_mousePos.y < -1.5f) {
				return;
					}
			anim.SetTrigger("idle_attack_3");
		} else {
			anim.SetTrigger("attack_idle_3");
				}
	}
	void FixedUpdate()
	{
	}
}
