using UnityEngine;
using LitJson;

public class ZombieConf
{
	public string Name;
	public double Atk;
	public double Health;
	public double Speed;
	public double ProduceGold;
}

/// <summary>
/// Zombie stats from SysData/Zombie.
/// </summary>
public class DZombie
{
	private static string TextFileName = "SysData/Zombie";
	private static ZombieConf[] Confs;

	/// <summary>
	/// Option is "Atk", "Health", "Speed" or "ProduceGold"; an unknown zombie gives 0.
	/// </summary>
	public static float GetZombieOption(string Name, string Option)
	{
		if (Confs == null)
		{
			TextAsset Asset = Resources.Load(TextFileName) as TextAsset;
			Confs = JsonMapper.ToObject<ZombieConf[]>(Asset.text);
		}
		foreach (ZombieConf Conf in Confs)
		{
			if (Conf.Name != Name)
				continue;
			if (Option == "Atk") return (float)Conf.Atk;
			if (Option == "Health") return (float)Conf.Health;
			if (Option == "Speed") return (float)Conf.Speed;
			if (Option == "ProduceGold") return (float)Conf.ProduceGold;
		}
		return 0;
	}
}
