/*
 * Fills one job row of the job dialogue from DJob. Index 0 to 3 selects which job's target,
 * progress, reward and completion flag are read; any other index keeps a target of 1000, progress
 * 0 and a gold reward of 0. The row then takes one of three states, which also decide whether its
 * JobItemButton can claim.
 */
using UnityEngine;


public class JobItem : MonoBehaviour {

	public int Index;
	private UILabel LabelDest;
	private UILabel LabelLocal;
	private UILabel RewardLabel;
	private UISprite IconSprite;


	private Transform ItemButton ;

	private GameObject IsEnd;

	private string LabelDestText ;
	private int DestNumber;
	private int LocalNumber ;
	private string RewardType ;
	private int RewardNum ;
	private bool IsCompleted;
	
	// Use this for initialization
	void Start () {
	
		LabelDest =transform.Find("Label1").GetComponent<UILabel>();

		// The label's text from the prefab is kept as a prefix, so the target count can be
		// appended to it.
		LabelDestText = LabelDest.text ;

		LabelLocal =transform.Find("Label3").GetComponent<UILabel>();
		RewardLabel =transform.Find("Reward/RewardLabel").GetComponent<UILabel>();
		IconSprite =transform.Find("Reward/IconSprite").GetComponent<UISprite>();
		ItemButton  =transform.Find("CompleteButton") ;
		IsEnd =transform.Find("IsEnd").gameObject;
		DestNumber =1000 ;
		LocalNumber =0 ;
		RewardType ="Gold";
		RewardNum =0 ;

		if(Index ==0 )
		{
			DestNumber=DJob.JobComp.JobDest_0;
			LocalNumber =DJob.JobData.Job_0 ;
			RewardType =DJob.JobComp.RewardType_0;
			RewardNum=DJob.JobComp.RewardNum_0;
			IsCompleted=DJob.JobData.JobCompleted_0;
		}
		if(Index ==1 )
		{
			DestNumber=DJob.JobComp.JobDest_1;
			LocalNumber =DJob.JobData.Job_1 ;
			RewardType =DJob.JobComp.RewardType_1;
			RewardNum=DJob.JobComp.RewardNum_1;
			IsCompleted=DJob.JobData.JobCompleted_1;
		}
		if(Index ==2 )
		{
			DestNumber=DJob.JobComp.JobDest_2;
			LocalNumber =DJob.JobData.Job_2 ;
			RewardType =DJob.JobComp.RewardType_2;
			RewardNum=DJob.JobComp.RewardNum_2;
			IsCompleted=DJob.JobData.JobCompleted_2;
		}
		if(Index ==3 )
		{
			DestNumber=DJob.JobComp.JobDest_3;
			LocalNumber =DJob.JobData.Job_3 ;
			RewardType =DJob.JobComp.RewardType_3;
			RewardNum=DJob.JobComp.RewardNum_3;
			IsCompleted=DJob.JobData.JobCompleted_3;
		}


		RewardLabel.text =RewardNum.ToString();

		// Only a diamond reward changes the icon; every other reward type keeps the prefab's
		// sprite.
		if(RewardType =="Diamond")
		{
			IconSprite.spriteName ="diamond";
		}


		LabelDest.text =LabelDestText+DestNumber.ToString()+"个"; 

		// Progress reads as current/target, for example 3/10.
		LabelLocal.text =LocalNumber.ToString()+"/"+DestNumber.ToString();


		// Below target, the button is grayed, cannot claim and plays no sound. At or above target
		// but unclaimed, it can claim. Once claimed, the end mark shows and the button is hidden.
		if(!IsCompleted &&LocalNumber < DestNumber)
		{
			ItemButton.GetComponentInChildren<UISprite>().spriteName ="GetDaily_gray";
			ItemButton.GetComponentInChildren<JobItemButton>().EnAbled=false;
			ItemButton.GetComponentInChildren<UIPlaySound>().audioClip =null;
		}
		if(!IsCompleted && LocalNumber >= DestNumber)
		{
			ItemButton.GetComponentInChildren<JobItemButton>().EnAbled=true;
		}
		if(IsCompleted ){
			IsEnd.SetActive(true);
			ItemButton.gameObject.SetActive(false);
		}
	



	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



}
