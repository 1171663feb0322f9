using UnityEngine;
using LitJson;

/// <summary>
/// A wave's total number of zombies is picked in [From, To).
/// </summary>
public class ZombieNum
{
	public int From;
	public int To;
}

/// <summary>
/// One kind of zombie in a wave: Rate is its percent of the wave total; the probabilities are the
/// percent chances of each variant.
/// </summary>
public class LeveZombie
{
	public string Name;
	public int Rate;
	public int IsSpecial;
	public double RewardProb;
	public double DespairProb;
	public double AngryProb;
}

/// <summary>
/// One wave. TryGun is "name&amp;Live|Attack&amp;count" or empty.
/// </summary>
public class LeveWave
{
	public ZombieNum[] TotalNum;
	public string TryGun;
	public LeveZombie[] Zombie;
}

/// <summary>
/// One level of SysData/Leve: the wall's health and the waves.
/// </summary>
public class LeveData
{
	public int Hp;
	public LeveWave[] Leve;
}

/// <summary>
/// State of the level being played.
/// </summary>
public class DLeve
{
	private static string TextFileName = "SysData/Leve";

	public static LeveData DataLeve;
	public static float PlayHp;
	public static float PlayInitHp;
	//连击数
	public static int Batter;
	//正在攻击城墙的僵尸数
	public static int OnAttackNumb;
	public static int LeveZombieTotall;
	public static int WillCreateNumb;
	public static int CreatedNumb;
	public static int LiveZombieNmb;
	public static string TryGunName;
	public static string ActiveTryGunType;
	public static int ActiveTryGunNumber;

	/// <summary>
	/// Loads the data of PlayerLocalLeve.Leve and fills the wall's health.
	/// </summary>
	public static void LoadLeveData()
	{
		TextAsset Asset = Resources.Load(TextFileName) as TextAsset;
		LeveData[] Leves = JsonMapper.ToObject<LeveData[]>(Asset.text);
		DataLeve = Leves[Dplayer.PlayerLocalLeve.Leve];
		PlayInitHp = DataLeve.Hp;
		PlayHp = PlayInitHp;
		Batter = 0;
		OnAttackNumb = 0;
	}
}
