/*
 * Shows the player's health as a fill bar and a number, and opens the defeat dialogue when health
 * reaches zero. Start polls DLeve.PlayHp every 0.1 s until it is positive; only then does Update
 * redraw on each change and toggle a low-health alert below 100.
 */
using UnityEngine;

public class UIPlayBlood : MonoBehaviour
{
		private UILabel PlayBloodLabel;
		private float TempHp;
		/// <summary>
		/// Set while the defeat dialogue is open; cleared again whenever health is above zero.
		/// </summary>
		private bool IsOpen;
		private UISprite PlayBlood;
		private bool EndInit;

		private bool AlertAddShow;

		private string DialoguePath = "UIRes/FailureDialogue";
		// Use this for initialization
		void Start ()
		{

		EndInit = false;
		PlayBloodLabel = transform.Find ("Label").GetComponent<UILabel> ();
		PlayBlood = transform.Find ("Blood").GetComponent<UISprite> ();
		TempHp = 0;
				// Polling stops in GetPlayHp at the first positive reading, which also enables
				// Update.
				InvokeRepeating ("GetPlayHp", 0.001f, 0.1f);


		TempHp = DLeve.PlayHp;

		 SetPlayBlood ();
	
		}
	
		// Update is called once per frame
		void Update ()
		{

		if (!EndInit)
						return;
		
		// A change to zero or below reaches the defeat path in SetPlayBlood, which clamps it to 0.
		if (!Mathf.Approximately (DLeve.PlayHp, TempHp)) {

						if (DLeve.PlayHp > 0)
										IsOpen = false;
						SetPlayBlood ();
						TempHp = DLeve.PlayHp;

				// The alert child is shown when health drops below 100 and hidden again at 100 or
				// more.
				if (TempHp < 100 && !AlertAddShow) {
					AlertAddShow = true;
					transform.Find("AlertAddBlood").gameObject.SetActive(true);
				
				}else if (TempHp >=100)
				{
					AlertAddShow = false;
					transform.Find("AlertAddBlood").gameObject.SetActive(false);

				}	
				
				}


	
		}

		void GetPlayHp ()
		{

				TempHp = DLeve.PlayHp;
				if (TempHp > 0) {
						EndInit = true;
				CancelInvoke ("GetPlayHp");
		}

		}

	
		void SetPlayBlood ()
		{

		if(DLeve.PlayHp <=0)
			DLeve.PlayHp = 0;
		
	
		// The fill amount is the health share, so 50 of 200 gives 0.25; the label shows health
		// rounded down.
		float value = DLeve.PlayHp / DLeve.PlayInitHp;
		PlayBlood.fillAmount = value;
		PlayBloodLabel.text = Mathf.FloorToInt (DLeve.PlayHp).ToString ();

				// Requiring CreatedNumb > 0 keeps a zero health before any zombie exists from
				// opening the dialogue. Kills shown are created minus alive, so 30 and 12 give 18.
				if (DLeve.PlayHp <= 0 && !IsOpen && DLeve.CreatedNumb > 0) {
			Time.timeScale = 0.0f;
			IsOpen = true;
			GameObject Panel = Resources.Load<GameObject> (DialoguePath);
			GameObject Pan = Instantiate (Panel) as GameObject;
			Pan.transform.parent = GameObject.Find ("Anchor/Panel/Dialogue").transform;
			Pan.transform.localPosition = new Vector3 (0, 0, 0);
			Pan.transform.localScale = new Vector3 (1, 1, 1);
			Pan.name = "FailureDialogue";
			Pan.transform.Find("Defeat/Achievement/KillEnemy/Label").GetComponent<UILabel>().text = (DLeve.CreatedNumb - DLeve.LiveZombieNmb).ToString();
			Dplayer.UpdataPlayerData();
			DJob.SavaJobArchive();


		}
		}

}
