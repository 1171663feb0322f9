using UnityEngine;

/// <summary>
/// Removes the freeze effect after DestroyTime seconds.
/// </summary>
public class EffectFreeezing : MonoBehaviour
{
    public float DestroyTime = 1f;
	// Use this for initialization
	void Start () {
        Destroy(this.gameObject,DestroyTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
