/*
 * Loading screen for the leve scene. Start shows a random tip from a JSON text asset and begins an
 * asynchronous load with scene activation held back. Update fills the bar until loading pauses,
 * then shows the continue label. OnContinueLoading, called from a click, lets the scene activate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;


public class Tip
{
	public string ObjectName ;
	public string SpriteName ;
	public string Title ;
	public string Descrip ;

}
public class LoadTips
{
	public Tip[] LoadTip ;
}
public class LoadingLeve : MonoBehaviour {

	private string SceneName = "leve";
	
	private AsyncOperation async;
	
	private UISprite Bar;
	
	private bool OnLoading =false ;
	
	private bool LoadingComplete =false;
	
	private GameObject ContinueLabel ;

	private UILabel DescLabel;

	private UISprite TipSprite;
	
	private static string TextFileName="SysData/LoadTips";

	
	// Use this for initialization
	void Start () {
		
		Bar = transform.Find("Content/LoadBar/Bar").GetComponent<UISprite>();
	
	
		ContinueLabel = transform.Find("Content/ContinueLabel").gameObject;
	
		DescLabel =transform.Find("Content/DecLabel").GetComponent<UILabel>();

		TipSprite =transform.Find ("Content/TipSprite").GetComponent<UISprite>();

		Tip LabelData =LoadTips();

		// The title is wrapped in NGUI color markup and placed ahead of the description, which is
		// wrapped every 22 characters.
		DescLabel.text ="[fed902]"+LabelData.Title+"[-]"+AddLine(22,LabelData.Descrip);
		
	 	string  Path ="UIRes/UITexture/"+LabelData.ObjectName;

		
		
		 UIAtlas MyAtlas =Resources.Load(Path,typeof(UIAtlas)) as UIAtlas;

		 TipSprite.atlas = MyAtlas;

		 TipSprite.spriteName =LabelData.SpriteName;



		Bar.fillAmount = 0 ;

		
		if (SceneName != null && SceneName != string.Empty)
		{
			OnLoading = true;
			StartCoroutine(loadScene(SceneName));
		}

	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(OnLoading)
		{
			
			
			// While activation is held, progress stops at 0.9 and isDone stays false. Reaching 0.9
			// therefore fills the bar and shows the continue label, and this happens only once.
			if(!async.isDone && async.progress <0.9f)
			{
				Bar.fillAmount =async.progress ;
			}else if(!LoadingComplete)
			{
				Bar.fillAmount =1 ;
				LoadingComplete = true;
				ContinueLabel.SetActive(true);
				
			}
		}
	
	}

	private Tip LoadTips(){
		
			
			TextAsset Asset =Resources.Load(TextFileName) as TextAsset;
			LoadTips TipsData = JsonMapper.ToObject<LoadTips>(Asset.text);
			// The int overload of Random.Range excludes its upper bound, so any index it returns
			// is valid, but at least one tip must exist.
			int  Index =Random.Range(0,TipsData.LoadTip.Length);
		
			return TipsData.LoadTip[Index];
		
		
	}

	/// <summary>
	/// Each inserted newline shifts later positions by one, hence the +(i-1). For example, 50
	/// characters get breaks at 22 and 45, and a length of exactly 44 ends with a newline.
	/// </summary>
	private string AddLine(int LineCount ,string TextValue){
	
			int Count =TextValue.Length ;
			if(Count<LineCount){
				return TextValue ;
			}
			int CountLine =(Count/LineCount) ;
			int TempOut =LineCount;
			for(int i =1 ; i <=CountLine;i++){
				TempOut=LineCount*i+(i-1);
			 	TextValue=TextValue.Insert(TempOut,"\n");
		}
		return TextValue;

	}

	public  void OnContinueLoading(){
		if(LoadingComplete  )
		{
			async.allowSceneActivation = true;
			
		}
	}
	
	IEnumerator loadScene(string Name)
	{
		
		async = Application.LoadLevelAsync(Name);
		async.allowSceneActivation = false;
		yield return async;
		
	}
}
