/*
 * Drives the in-level HUD panel. On Start it caches the combo and reward widgets, shows the map
 * and level title, and may open a story dialogue. Every fifth frame Update reads the shared DLeve
 * counters. It shows the combo count from 5 upward, pays gold at fixed combo milestones and offers
 * a trial gun once its condition is met. When every planned zombie is created and none is alive,
 * it schedules the victory dialogue, which freezes time, grades the run by health left, saves
 * progress and hands the rewards to its VictoryButton children.
 */
using UnityEngine;
public class UILevePanel : MonoBehaviour
{

	/// <summary>
	/// Set only by OpenDialogue; until then the victory check in Update may keep scheduling the
	/// dialogue.
	/// </summary>
	bool IsOpen = false;

	private GameObject BatterObj;
	private bool IsOpenBatter = false;
	private GameObject BatterRewardObj;
	private UILabel BatterRewardLabel;
	private UILabel BatterRewardLabelGold;
	private int BatterRewardNumber;
	private UILabel BatterLabled;
	private TweenScale BatterTween;
	/// <summary>
	/// Combo count seen at the previous check; Update acts only when DLeve.Batter differs from it.
	/// </summary>
	private int LastBatterCount;

	private bool IsTryGun = false;
	private string DialoguePath = "UIRes/VictoryDialogue";
	private string TryObjectPath = "UIRes/TryGun";

	void Start ()
	{

		LastBatterCount = 0;
		BatterObj = transform.Find ("Batter").gameObject;
		BatterLabled = transform.Find ("Batter/Label").GetComponent<UILabel> ();
		BatterTween = transform.Find ("Batter").GetComponent<TweenScale> ();
		BatterRewardObj = transform.Find ("BatterReward").gameObject;
		BatterRewardLabel = transform.Find ("BatterReward/LabelBatter").GetComponent<UILabel> ();
		BatterRewardLabelGold = transform.Find ("BatterReward/LabelGold").GetComponent<UILabel> ();
		BatterRewardNumber = 0;
		// The tween scales the combo display from 2.2 down to 2 each time it is replayed, giving a
		// pop on every new count.
		BatterTween.from = new Vector3 (2.2f, 2.2f, 2.2f);
		BatterTween.to = new Vector3 (2, 2, 2);
		EventDelegate.Add (BatterTween.onFinished, OnFinished);
		BatterRewardObj.SetActive (false);
		BatterObj.SetActive (false);
		IsOpenBatter = false;

		SetProgress ();
		OpenStoryDialogue ();

	}

	private void SetProgress ()
	{

		string titleName = "MapTitle";
		// Map and level are stored zero-based and shown one-based: Map 0 and Leve 2 give sprite
		// "MapTitle1" with label "3".
		int map = Dplayer.PlayerLocalLeve.Map + 1;
		int leve = Dplayer.PlayerLocalLeve.Leve + 1;
		titleName += map.ToString ();
		transform.Find ("Progress/TitleSprite").GetComponent<UISprite> ().spriteName = titleName;
		transform.Find ("Progress/TitleSprite/Label").GetComponent<UILabel> ().text = leve.ToString ();
	}

	// Update is called once per frame
	void Update ()
	{

		// The checks below run only on every fifth frame.
		if (Time.frameCount % 5 != 0) {
			return;
		}
		if (LastBatterCount != DLeve.Batter) {
			LastBatterCount = DLeve.Batter;
			BatterRewardNumber = 0;
			// The combo display appears once the count reaches 5 and is hidden again when the
			// count falls below 5.
			if (DLeve.Batter >= 5 && !IsOpenBatter) {
				BatterObj.SetActive (true);
				IsOpenBatter = true;
				BatterLabled.text = DLeve.Batter.ToString ();
			} else if (DLeve.Batter < 5) {
				BatterObj.SetActive (false);
				IsOpenBatter = false;
			}

			if (DLeve.Batter >= 5 && IsOpenBatter) {
				BatterLabled.text = DLeve.Batter.ToString ();
				EventDelegate.Add (BatterTween.onFinished, OnFinished);
				// Reset then Toggle replays the scale tween from its start for each new count.
				BatterTween.Reset ();
				BatterTween.Toggle ();
			}

			// Milestones pay fixed gold: 10 pays 4, 20 pays 10, 30 pays 20, 50 pays 40, 100 pays
			// 100 and 200 pays 300; any other count leaves the reward at 0.
			if (LastBatterCount == 10) {
				BatterRewardNumber = 4;
			}
			if (LastBatterCount == 20) {
				BatterRewardNumber = 10;
			}
			if (LastBatterCount == 30) {
				BatterRewardNumber = 20;
			}
			if (LastBatterCount == 50) {
				BatterRewardNumber = 40;
			}
			if (LastBatterCount == 100) {
				BatterRewardNumber = 100;
			}
			if (LastBatterCount == 200) {
				BatterRewardNumber = 300;
			}
			// The reward goes straight into the player's gold, and the banner showing the count
			// and "+N$" is hidden after one second by CloseBatterReward.
			if (BatterRewardNumber > 0) {
				BatterRewardLabel.text = LastBatterCount.ToString ();
				BatterRewardLabelGold.text = "+" + BatterRewardNumber.ToString () + "$";
				BatterRewardObj.SetActive (true);
				Invoke ("CloseBatterReward", 1f);
				Dplayer.PlayerLocalData.GoldCoin += BatterRewardNumber;
			}
		}

		if (DLeve.CreatedNumb > 0) {
			// Victory needs every planned zombie created and none alive. The dialogue opens half a
			// second later, and later checks may schedule it again before IsOpen is set.
			if (DLeve.CreatedNumb >= DLeve.WillCreateNumb && DLeve.LiveZombieNmb <= 0 && !IsOpen) {

								Invoke ("OpenDialogue", 0.5f);
				return;
						} else {
				// While the wave is still running, the trial-gun offer is checked until AddTryGun
				// marks it handled.
				if (!IsTryGun)
					AddTryGun ();
			}
		}

	}

	void AddTryGun ()
	{
		// No trial gun is set up when the name is empty, null or the text "null".
		if (DLeve.TryGunName == string.Empty || DLeve.TryGunName == "null" || DLeve.TryGunName == null)
			return;
		bool canOpen = false;

		// "Live" needs at least ActiveTryGunNumber zombies alive and "Attack" at least that many
		// counted attacks. Any other type returns without setting IsTryGun, so the check repeats
		// on later updates.
		if (DLeve.ActiveTryGunType == "Live") {
			if (DLeve.LiveZombieNmb >= DLeve.ActiveTryGunNumber) {
				canOpen = true;
			}
		} else if (DLeve.ActiveTryGunType == "Attack") {
			if (DLeve.OnAttackNumb >= DLeve.ActiveTryGunNumber) {
				canOpen = true;
			}
		} else {
			return;
		}

		if (!canOpen)
			return;

		// The offer is marked handled before the ownership check, so a gun already bought is never
		// offered and is not checked again.
		IsTryGun = true;
		if (DGun.CheckHasBought (DLeve.TryGunName))
			return;
		
		GameObject Panel = Resources.Load<GameObject> (TryObjectPath);
		GameObject Pan = Instantiate (Panel) as GameObject;
		Pan.transform.parent = transform;
		Pan.transform.localPosition = new Vector3 (0, 0, 0);
		Pan.transform.localScale = new Vector3 (1, 1, 1);
	}

	void CloseBatterReward ()
	{

		BatterRewardObj.SetActive (false);
		CancelInvoke ("CloseBatterReward");
	}

	void OnFinished ()
	{


	}

	void OpenDialogue ()
	{

		IsOpen = true;

		// Freezes gameplay; Update still runs at time scale 0, but IsOpen stops it from scheduling
		// this again.
		Time.timeScale = 0.0f;

		GameObject Panel = Resources.Load<GameObject> (DialoguePath);
		GameObject Pan = Instantiate (Panel) as GameObject;
		int grade = 5;
		string gradeName = "grade_5";
		// Grade comes from the share of health left: 180 of 200 gives 0.9 and grade 1, 0.7 gives
		// grade 3, and below 0.45 gives grade 5.
		float result = DLeve.PlayHp / DLeve.PlayInitHp;

		if (result >= 0.90f)
						grade = 1;
		else if (result >= 0.80f)
						grade = 2;
		else if (result >= 0.65f)
						grade = 3;
		else if (result >= 0.45f)
						grade = 4;
		else
						grade = 5;

		gradeName = "grade_" + grade.ToString ();

		//Get the Diamond Number
		int diamond = 0;
		// One diamond is awarded only when DPassLeve.SaveData returns true for the grade; player
		// and job data are saved right after.
		if (DPassLeve.SaveData (grade)) {
						diamond = 1;

				}
		Dplayer.UpdataPlayerData ();
		DJob.SavaJobArchive ();



		Pan.transform.parent = transform.Find ("Dialogue");
		Pan.transform.localPosition = new Vector3 (0, 0f, 0f);
		Pan.transform.localScale = new Vector3 (1, 1, 1);
		Pan.transform.Find ("Content/Sprite").GetComponent<UISprite> ().spriteName = gradeName;
		//Get the Gold Number
		int goldNum = Mathf.FloorToInt (DLeve.LeveZombieTotall * result);


		// Gold scales the level's zombie total by the health share: 50 zombies at 0.9 gives
		// floor(45.0) = 45.
		Pan.transform.Find ("Achievement/DiamondItem/Label").GetComponent<UILabel> ().text = diamond.ToString ();
		Pan.transform.Find ("Achievement/GoldItem/Label").GetComponent<UILabel> ().text = goldNum.ToString ();



		// The continue and replay buttons get the same rewards, which VictoryButton adds when
		// clicked.
		Pan.transform.Find ("ContinueButton").GetComponent<VictoryButton> ().AddGold = goldNum;
		Pan.transform.Find ("ContinueButton").GetComponent<VictoryButton> ().AddDiamond = diamond;

		Pan.transform.Find ("Replay").GetComponent<VictoryButton> ().AddGold = goldNum;
		Pan.transform.Find ("Replay").GetComponent<VictoryButton> ().AddDiamond = diamond;

		// Drops any further OpenDialogue calls that Update scheduled during the half-second delay.
		CancelInvoke ("OpenDialogue");




		// With sound on, a victory music object is created and the background music is flagged to
		// stop.
		if (DSetting.SoundOpen) {
			GameObject winMusic = Resources.Load<GameObject> ("UIRes/VictoryMusic");
			Instantiate (winMusic);
			GameObject.Find ("BackgroundMusic").GetComponent<BackGroundMusic> ().IsStop = true;
		}

	}

	void OpenStoryDialogue ()
	{
		//===============Story==========================
		string storyKey = "StoryMap";
		// Seven story texts, indexed by map number.
		string[] Stories = new string[] {
				"不好，傍晚时分，政府已经被攻陷，大批僵尸四面八方开始涌过来了，我们需要马上进入战斗状态。。。",
				"恶毒的僵尸总喜欢阴暗的环境，连地铁里面都布满了僵尸，我们需要尽快干掉他们，让地铁交通恢复正常。。。",
				"MD，刚解决了地铁的僵尸，又全部跑到公路上来拦截机动车了，火速过来支援。。。",
				"我们收到了机场跑道上的求救信号，看上去情况十分危急，快去帮助他们！",
				"一架刚落地的民航班机刚降落就受到了僵尸的猛烈攻击，这里的事情刻不容缓。",
				"总部，我们找到了僵尸的穴巢，这里有凶猛的僵尸，继续大量高端武器支援",
				"僵尸的巢穴已经被打的七零八落，这里有最后的终极BOSS，大家小心，发起最后的猛烈攻击吧，胜利在望了。"};
		
		// The stored index is the next map whose story has not been shown. The story appears only
		// on the first level of that map, and the index then advances, so each story is shown
		// once, in order.
		int storyIndex = PlayerPrefs.GetInt (storyKey, 0);
		if (Dplayer.PlayerLocalLeve.Leve != 0)
						return;
		if (Dplayer.PlayerLocalData.PPlayerLeve.Map != storyIndex)
						return;
		
		
		string storyDialog = "UIRes/StoryDialogue";
		// Time is frozen while the story dialogue is up.
		Time.timeScale = 0.0f;
		
		GameObject Story = Resources.Load<GameObject> (storyDialog);
		GameObject StoryDialogue = Instantiate (Story) as GameObject;
		StoryDialogue.transform.parent = transform;
		StoryDialogue.transform.localScale = new Vector3 (2, 2, 2);
		

		// The story text is broken into lines of 24 characters.
		StoryDialogue.transform.Find ("Texture/Label").GetComponent<UILabel>().text = AddLine(24,Stories[storyIndex]);
		
		storyIndex++;
		PlayerPrefs.SetInt (storyKey, storyIndex);


	}


	//在一段文本中每隔较多个字符增加一个换行符 LineCount设每行最大字符数
	private string AddLine(int LineCount ,string TextValue)
	{
		// A newline goes in after every LineCount original characters, and each one shifts later
		// text by one, hence the (i-1) term. With LineCount 24 and 50 characters, breaks go in at
		// 24 and 49, after original characters 24 and 48. A text whose length is an exact multiple
		// of LineCount ends with a newline, and shorter text is returned unchanged.
		int length = TextValue.Length;
		if(length < LineCount)
			return TextValue;

		int colnum = length/LineCount;
		int locateindex = LineCount;
		for (int i = 1; i <= colnum; i++) 
		{
			locateindex = LineCount*i + (i-1);
			TextValue = TextValue.Insert(locateindex,"\n");		
		}

		return TextValue;
	}
}
