using UnityEngine;
using System.Collections.Generic;

public partial class Guide : MonoBehaviour {

	public int GuideStep  = 0 ;
	private string GuidePath ="UIRes/Guide";

	private GameObject GuideObj ; 

	private TweenPosition GuideTweenP ;

	private List<int> OldDepth  ;

	private Vector3 Pos ;

	private bool IsOpen =false ;
	

	private GameObject  NewGuide ;
	// Use this for initialization
	void Start () {
	
		// Removes this component at start once the guide has ended, since no step opens then. Guide
		// is a partial class, so its other members must be declared with it.
		if (DSetting.GuideIndex < 0)
			Destroy(GetComponent<Guide>());
	}

	void OnClick(){
		
		// Restores sprite depths in child order, stopping when the saved list runs out.
		if(OldDepth != null&& OldDepth.Count >0)
		{
			UISprite[] Layers =GetComponentsInChildren<UISprite>();
			int Index = 0 ;
			foreach(UISprite Mysprite in  Layers)
			{
				if(Index >= OldDepth.Count)
					break;
				Mysprite.depth =OldDepth[Index];
				Index++;
			
			}


		}

		// Step 5 and beyond finishes the guide. Step 3 skips one index, so no Guide with step 4 is
		// ever opened.
		if(GuideStep >=5)
		{
			DSetting.SetGuideEnd();
			Destroy(NewGuide);
		}else{
		
			if(GuideStep ==3)
			{
				DSetting.GuideIndex += 2;
			}else{
			
				DSetting.GuideIndex ++;
			}
			
			Destroy(GetComponent<Guide>());
		}
	
	}
	// Update is called once per frame
	void Update () {
		// Opens when the global guide index reaches this component's step, and only while it is
		// not already open.
		if(!IsOpen&&DSetting.GuideIndex ==GuideStep)
		{
			Open();
		}
	
	}
}
