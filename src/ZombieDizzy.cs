using UnityEngine;

/// <summary>
/// Stun effect that lasts DizzyTime seconds, less 0.02 so it ends just before the stun itself.
/// </summary>
public class ZombieDizzy : MonoBehaviour
{

	public float DizzyTime;

	// Use this for initialization
	void Start ()
	{
			DizzyTime -= 0.02f;
			Destroy (gameObject,DizzyTime);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
