using UnityEngine;

public class SkillLeve : MonoBehaviour {

	private static string SkillName;
	private static Transform Tran;
	// Use this for initialization
	void Start () {
		Tran = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//开启CD计时器
	public static void BeginCD(string name)
	{
		// Only Fireball and Nuke bars are started here. Tran comes from the most recent Start, so
		// no instance must have started first.
		if (name != "Fireball" && name != "Nuke")
			return;
		SkillName = name + "/CDbar";
		Tran.Find(SkillName).GetComponent<SkillCDBar>().OnCD();
	}
}
