using UnityEngine;

/// <summary>
/// Short-lived warning effect that removes itself after 1.5 seconds.
/// </summary>
public class Warning : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		Destroy (gameObject, 1.5f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
