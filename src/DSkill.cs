using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// One skill of SysData/Skill. Value, Gold and Diamond are indexed by level: Value[n] is the
/// skill's value at level n and Gold[n], Diamond[n] the price of reaching it. Level 0 is locked.
/// </summary>
public class SkillConf
{
	public string Name;
	public string ChName;
	public double[] Value;
	public int[] Gold;
	public int[] Diamond;
}

/// <summary>
/// Skill config and the owned level of each skill, saved in PlayerPrefs. A new player owns
/// Fireball at level 1.
/// </summary>
public class DSkill
{
	private static string TextFileName = "SysData/Skill";
	private static string SkillKey = "SkillLeve000";
	private static SkillConf[] SkillConfs;
	private static Dictionary<string, int> SkillLeves;

	public static void Init()
	{
		TextAsset Asset = Resources.Load(TextFileName) as TextAsset;
		SkillConfs = JsonMapper.ToObject<SkillConf[]>(Asset.text);
		string Value = PlayerPrefs.GetString(SkillKey, string.Empty);
		SkillLeves = Value == string.Empty ? new Dictionary<string, int>() { { "Fireball", 1 } } : JsonMapper.ToObject<Dictionary<string, int>>(Value);
	}

	/// <summary>
	/// The value of the owned level; 0 for a locked or unknown skill.
	/// </summary>
	public static double GetSkillVal(string Name)
	{
		SkillConf Conf = GetConf(Name);
		if (Conf == null)
			return 0;
		return Conf.Value[GetLeve(Name)];
	}

	public static void UnlockSkillByOther(string Name)
	{
		if (SkillLeves == null)
			Init();
		if (GetLeve(Name) < 1)
			SaveLeve(Name, 1);
	}

	/// <summary>
	/// 0 after paying and levelling up, the price when the money is short, -1 at the top level.
	/// </summary>
	public static int UpSkill(string Name, string Currency)
	{
		SkillConf Conf = GetConf(Name);
		if (Conf == null)
			return -1;
		int Next = GetLeve(Name) + 1;
		if (Next >= Conf.Value.Length)
			return -1;
		if (Currency == "Diamond")
		{
			if (Dplayer.PlayerLocalData.Diamond < Conf.Diamond[Next])
				return Conf.Diamond[Next];
			Dplayer.PlayerLocalData.Diamond -= Conf.Diamond[Next];
		}
		else
		{
			if (Dplayer.PlayerLocalData.GoldCoin < Conf.Gold[Next])
				return Conf.Gold[Next];
			Dplayer.PlayerLocalData.GoldCoin -= Conf.Gold[Next];
		}
		Dplayer.UpdataPlayerData();
		SaveLeve(Name, Next);
		return 0;
	}

	/// <summary>
	/// Writes the skill's name, level and the prices of the next level into the label "Doc/Label".
	/// </summary>
	public static void SetDoc(string Name)
	{
		SkillConf Conf = GetConf(Name);
		GameObject Doc = GameObject.Find("Doc/Label");
		if (Conf == null || Doc == null)
			return;
		int Leve = GetLeve(Name);
		string Text = Conf.ChName + "\nLv" + Leve;
		if (Leve + 1 < Conf.Value.Length)
			Text += "\n" + Conf.Gold[Leve + 1] + "\n" + Conf.Diamond[Leve + 1];
		Doc.GetComponent<UILabel>().text = Text;
	}

	private static SkillConf GetConf(string Name)
	{
		if (SkillConfs == null)
			Init();
		foreach (SkillConf Conf in SkillConfs)
		{
			if (Conf.Name == Name)
				return Conf;
		}
		return null;
	}

	private static int GetLeve(string Name)
	{
		int Leve;
		return SkillLeves.TryGetValue(Name, out Leve) ? Leve : 0;
	}

	private static void SaveLeve(string Name, int Leve)
	{
		SkillLeves[Name] = Leve;
		PlayerPrefs.SetString(SkillKey, JsonMapper.ToJson(SkillLeves));
	}
}
