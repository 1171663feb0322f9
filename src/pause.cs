using UnityEngine;

public class pause : MonoBehaviour 
{
	private bool paused = false;

	// Use this for initialization
	void Start()
	{
	}
	// Update is called once per frame
	void Update()
	{
		// Time scale is forced every frame, which overrides any pause set elsewhere, such as by
		// the buy-coins dialog.
		if (paused) 
		{
			Time.timeScale = 0;
		} 
		else 
		{
			Time.timeScale = 1;
		}
		
	}
	void OnMouseUp()
	{
		if (!paused) 
		{
			paused = true;
		}
		else 
		{
			paused = false;
		}
	}
}
