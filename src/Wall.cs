/*
 * Spawns the defensive wall, with its prefab chosen by the player's starting health, and adds a
 * counter-attack object when the BackAttack skill has a positive value.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
	private GameObject WallObj;
	private GameObject BackAttackObj;
		private Vector3 WallPos;
		private Vector3 BackAttackPos;
	private string WallPath = "Wall/";
	private string BackAttackPaht = "Wall/BackAttack";

	void Start ()
	{

		// Starting health below 200 picks sand_wall_0, below 400 sand_wall_1 and below 600
		// sand_wall_2. Zero, negative, or 600 and above fall back to sand_wall_0, so 350 gives
		// sand_wall_1.
		if (DLeve.PlayInitHp > 0 && DLeve.PlayInitHp < 200)
				WallPath = WallPath + "sand_wall_0";
		else if (DLeve.PlayInitHp >= 200 && DLeve.PlayInitHp < 400)
				WallPath = WallPath + "sand_wall_1";
		else if (DLeve.PlayInitHp >= 400 && DLeve.PlayInitHp < 600)
				WallPath = WallPath + "sand_wall_2";
		else
				WallPath = WallPath + "sand_wall_0";

				WallPos = new Vector3 (-0.2f, -1.85f, 1f);
				WallObj = Resources.Load<GameObject> (WallPath);
				GameObject wall = Instantiate (WallObj, WallPos, transform.rotation) as GameObject;
				wall.transform.parent = transform;
				double atkCritRate = DSkill.GetSkillVal ("BackAttack");
				if (atkCritRate > 0) {
						BackAttackPos = new Vector3 (-0.166f, -1.68f, 43f);
						BackAttackObj = Resources.Load<GameObject> (BackAttackPaht);
						GameObject BackAttack = Instantiate (BackAttackObj, BackAttackPos, transform.rotation) as GameObject;
						BackAttack.transform.parent = transform;
						// With skill value r, damage is 2(1+r), interval is 2(1-r) and rate is r;
						// r = 0.25 gives 2.5, 1.5 and 0.25.
						BackAttack.GetComponent<BackAttack> ().AttackVal = 2f * (1f + (float)atkCritRate);
						BackAttack.GetComponent<BackAttack> ().Interval = 2f * (1f - (float)atkCritRate);
						BackAttack.GetComponent<BackAttack> ().AttackRate = (float)atkCritRate;
				}
	}


	void Update ()
	{
	
	}
}
