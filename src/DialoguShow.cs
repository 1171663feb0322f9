/*
 * Opens a loading dialogue under Father. When LoadingLeve is set, Start switches to the level
 * loading prefab, which gets no scene name; otherwise the common prefab's CommLoading receives the
 * requested scene.
 */
using UnityEngine;
using System;

public class DialoguShow : MonoBehaviour {

	public bool LoadingLeve ;

	public Transform Father ;
	
	private String DialoguePath ="UIRes/CommLoading";

	// Use this for initialization
	void Start () {
		if(LoadingLeve)
		{
		 	DialoguePath ="UIRes/LoadingLeve";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Open(String Name){

			// A null or empty name, or a missing Father, opens nothing.
			if (Name == string.Empty || Name == null)
			 {
				return ;
			 }
		 
		     if(Father ==null)
		     {
			 	return ;
		    }
		
			GameObject Prefab =Resources.Load<GameObject>(DialoguePath);
			
			GameObject Instance =Instantiate(Prefab) as GameObject ;
			if(!LoadingLeve)
				Instance.GetComponent<CommLoading>().SceneName=Name;
			
			Instance.transform.parent =Father;
			Instance.transform.localScale =new Vector3(1,1,1);
		
	}
}
