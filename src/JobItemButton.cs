/*
 * Claim button of a job row. It takes its Index from the parent JobItem, which also sets EnAbled.
 */
using UnityEngine;

public class JobItemButton : MonoBehaviour {

	// Use this for initialization

	public bool EnAbled;

	private string NormalName ="complete";
	
	private string PressName ="complete_press";

	private int Index =0 ;

	void Start () {

		Index = transform.parent.GetComponent<JobItem>().Index;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){

		// A claim happens only once: after DJob.GetReward the button is disabled, grayed and
		// muted, and the row's end mark shows.
		if(EnAbled)
		{
			GetComponentInChildren<UISprite>().spriteName=NormalName;
			DJob.GetReward(Index);
			EnAbled=false;
			GetComponentInChildren<UISprite>().spriteName="complete_gray";
			transform.parent.Find("IsEnd").gameObject.SetActive(true);
			GetComponentInChildren<UIPlaySound>().audioClip =null;
		}
		
	}
	void OnPress(){

		if(EnAbled)
		{
			GetComponentInChildren<UISprite>().spriteName=PressName;
		}
		
	}
}
