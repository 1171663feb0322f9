/*
 * A heal button that spends 2 diamonds to restore up to 100 HP and spawns a diamond effect at the
 * pointer. With too few diamonds it pauses the game and opens a diamond purchase dialogue priced
 * at 45, which LeveMall closes by name.
 */
using UnityEngine;

public class UIAddBlood : MonoBehaviour {

    private string NormalName;
    private string PressName;
    private GameObject FallDiamond;
    private string FallDiamondPath = "Prefabs/diamond-2";
	string AlertDiamondDialogueDPath = "UIRes/AlertDiamondDialogue";
    // Use this for initialization
    void Start () {
        NormalName = this.transform.Find("Background").GetComponent<UISprite> ().spriteName;
        PressName = NormalName + "_press";

        FallDiamond = Resources.Load<GameObject>(FallDiamondPath);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClick()
	{
		if(NormalName != null)
		{
			this.GetComponentInChildren<UISprite>().spriteName = NormalName;
		}
		leveCamera.OnButton = false;

		// No heal happens when HP is at 0 or already full.
		if (Mathf.Approximately (0, DLeve.PlayHp))
			return ;
		if (Mathf.Approximately (DLeve.PlayInitHp, DLeve.PlayHp))
			return ;
		
		if (Dplayer.PlayerLocalData.Diamond < 2) {
			
			//播放钻石不足的对话框
			Time.timeScale = 0;
			OpenDialogue();
			return;
		}

		// With PlayInitHp 1000, HP 850 is missing 150 and becomes 950, while HP 950 is missing 50
		// and becomes 1000.
		if(DLeve.PlayInitHp - DLeve.PlayHp >100)
			DLeve.PlayHp += 100;
		else
			DLeve.PlayHp =DLeve.PlayInitHp;
		Dplayer.PlayerLocalData.Diamond -= 2;
		
		//生成钻石
		Vector2 pos = Input.mousePosition;
		Vector2 worldPos = Camera.main.ScreenToWorldPoint(pos); //获取当前鼠标世界坐标
		Vector2 diamondPos = worldPos;
		// The effect appears 0.6 units right of the pointer and is removed after 1 s.
		diamondPos.x = worldPos.x + 0.6F;
		GameObject Diamond = Instantiate (FallDiamond,diamondPos, this.transform.rotation) as GameObject;

		Destroy (Diamond, 1);


		
	}
	private void OnPress()
	{
		// OnButton is set on press and cleared again in OnClick.
		leveCamera.OnButton = true;
		if(PressName != null)
		{
			this.GetComponentInChildren<UISprite>().spriteName = PressName;
		}
	}
	//开启对话框
	private void OpenDialogue()
	{
		GameObject DialoguePrefab = Resources.Load<GameObject>(AlertDiamondDialogueDPath);
		
		GameObject Dialogue = Instantiate(DialoguePrefab) as GameObject;
		GameObject HpPan = GameObject.Find("Anchor/Panel/Dialogue");
		Dialogue.transform.parent = HpPan.transform;
		Dialogue.name = "AlertDiamondDialogue";
		Dialogue.transform.localScale = new Vector3(1,1,1);
		Dialogue.GetComponent<AlertDialogue> ().Price = 45;
		Dialogue.GetComponent<AlertDialogue> ().GoodType = "Diamond";
	}
}
