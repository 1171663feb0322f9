using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// One gun of SysData/Gun. Crit, Penetrate and Dizziness are percent chances.
/// </summary>
public class GunConf
{
	public string Name;
	public string ChName;
	public int Price;
	//"Gold" 或 "Diamond"
	public string Currency;
	public double Attack;
	public double ShootSpeed;
	public double Interval;
	public int Bursts;
	public int ExpendGold;
	public double Crit;
	public double Penetrate;
	public double Dizziness;
	public double BlowRadius;
}

/// <summary>
/// Gun config, bought guns, loaded guns (at most five, saved) and the active gun. gun_ump is owned
/// and loaded from the start.
/// </summary>
public class DGun
{
	private static string TextFileName = "SysData/Gun";
	private static string BoughtKey = "BoughtGun000";
	private static string LoadedKey = "LoadedGun000";
	private static string ActiveKey = "ActiveGun000";
	private static string DefaultGun = "gun_ump";

	private static GunConf[] GunConfs;
	private static List<string> LoadedGuns;

	public static void InitGun()
	{
		if (GunConfs != null)
			return;
		TextAsset Asset = Resources.Load(TextFileName) as TextAsset;
		GunConfs = JsonMapper.ToObject<GunConf[]>(Asset.text);
	}

	public static GunConf GetGunConf(string Name)
	{
		InitGun();
		foreach (GunConf Conf in GunConfs)
		{
			if (Conf.Name == Name)
				return Conf;
		}
		return null;
	}

	/// <summary>
	/// Position of the gun in the config, -1 when unknown.
	/// </summary>
	public static int GetGunConfIndex(string Name)
	{
		InitGun();
		for (int i = 0; i < GunConfs.Length; i++)
		{
			if (GunConfs[i].Name == Name)
				return i;
		}
		return -1;
	}

	public static GunConf[] GetGunConfs()
	{
		InitGun();
		return GunConfs;
	}

	/// <summary>
	/// A numeric field of the gun's config by name, e.g. "Attack"; 0 for an unknown gun.
	/// </summary>
	public static float GetGunOption(string Name, string Option)
	{
		GunConf Conf = GetGunConf(Name);
		if (Conf == null)
			return 0;
		return System.Convert.ToSingle(typeof(GunConf).GetField(Option).GetValue(Conf));
	}

	/// <summary>
	/// Null when the gun is bought (or already owned); "Currency&amp;Price" when the money is short.
	/// </summary>
	public static string BuyGun(string Name)
	{
		GunConf Conf = GetGunConf(Name);
		if (Conf == null || CheckHasBought(Name))
			return null;
		if (Conf.Currency == "Diamond")
		{
			if (Dplayer.PlayerLocalData.Diamond < Conf.Price)
				return Conf.Currency + "&" + Conf.Price;
			Dplayer.PlayerLocalData.Diamond -= Conf.Price;
		}
		else
		{
			if (Dplayer.PlayerLocalData.GoldCoin < Conf.Price)
				return Conf.Currency + "&" + Conf.Price;
			Dplayer.PlayerLocalData.GoldCoin -= Conf.Price;
		}
		Dplayer.UpdataPlayerData();
		List<string> Bought = LoadList(BoughtKey);
		Bought.Add(Name);
		PlayerPrefs.SetString(BoughtKey, JsonMapper.ToJson(Bought));
		return null;
	}

	public static bool CheckHasBought(string Name)
	{
		return LoadList(BoughtKey).Contains(Name);
	}

	public static void InitLoadedGun()
	{
		LoadedGuns = LoadList(LoadedKey);
	}

	public static string[] GetLoadedGunNames()
	{
		if (LoadedGuns == null)
			InitLoadedGun();
		return LoadedGuns.ToArray();
	}

	public static void AddLoadedGun(string Name)
	{
		if (LoadedGuns == null)
			InitLoadedGun();
		if (LoadedGuns.Contains(Name))
			return;
		LoadedGuns.Add(Name);
		PlayerPrefs.SetString(LoadedKey, JsonMapper.ToJson(LoadedGuns));
	}

	public static void DeletLoadedGun(string Name)
	{
		if (LoadedGuns == null)
			InitLoadedGun();
		LoadedGuns.Remove(Name);
		PlayerPrefs.SetString(LoadedKey, JsonMapper.ToJson(LoadedGuns));
	}

	public static void SetActiveGunName(string Name)
	{
		PlayerPrefs.SetString(ActiveKey, Name.Replace("(Clone)", string.Empty));
	}

	public static string GetActiveGunName()
	{
		return PlayerPrefs.GetString(ActiveKey, DefaultGun);
	}

	//未存档时只有默认枪管
	private static List<string> LoadList(string Key)
	{
		string Value = PlayerPrefs.GetString(Key, string.Empty);
		if (Value == string.Empty)
			return new List<string>() { DefaultGun };
		return JsonMapper.ToObject<List<string>>(Value);
	}
}
