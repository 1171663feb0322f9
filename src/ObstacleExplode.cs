using UnityEngine;

/// <summary>
/// Removes the explosion after DestoryTeim seconds.
/// </summary>
public class ObstacleExplode : MonoBehaviour {
    public float DestoryTeim;
	// Use this for initialization
	void Start () {
        Destroy(this.gameObject, DestoryTeim);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
