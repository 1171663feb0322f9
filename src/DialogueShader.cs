using UnityEngine;

/// <summary>
/// Stretches a backdrop and its collider to the full screen so it blocks clicks behind a dialogue.
/// </summary>
public class DialogueShader : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		float width = Screen.width ;
		float height = Screen.height ;
		transform.localScale =new Vector2(width,height);
		GetComponentInChildren<BoxCollider>().size=new Vector2(width,height);
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
