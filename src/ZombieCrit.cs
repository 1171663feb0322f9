using UnityEngine;

/// <summary>
/// Crit effect that removes itself after one second.
/// </summary>
public class ZombieCrit : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		Destroy (gameObject, 1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
