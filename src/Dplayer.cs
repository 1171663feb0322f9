using UnityEngine;
using LitJson;

/// <summary>
/// The furthest level reached: difficulty, map and level.
/// </summary>
public class PlayerLeve
{
	public int Difficulty;
	public int Map;
	public int Leve;
}

/// <summary>
/// Persisted as JSON in PlayerPrefs.
/// </summary>
public class PlayerData
{
	public int GoldCoin;
	public int Diamond;
	public PlayerLeve PPlayerLeve = new PlayerLeve();
}

/// <summary>
/// The level being chosen or played. It lives only in memory and is kept across scenes.
/// </summary>
public class LocalLeve
{
	public int Difficulty;
	public int Map;
	public int Leve;
	public int World;
}

public class Dplayer
{
	private static string PlayerKey = "PlayerData000";
	//新玩家的初始金币
	private static int InitGold = 2000;

	public static PlayerData PlayerLocalData = ReadPlayerData();

	public static LocalLeve PlayerLocalLeve = new LocalLeve();

	/// <summary>
	/// Reads the stored player; a new player gets the starting gold. PlayerLocalLeve is left as it is.
	/// </summary>
	public static void LoadPlayerData()
	{
		PlayerLocalData = ReadPlayerData();
	}

	public static void UpdataPlayerData()
	{
		PlayerPrefs.SetString(PlayerKey, JsonMapper.ToJson(PlayerLocalData));
	}

	private static PlayerData ReadPlayerData()
	{
		string PlayerValue = PlayerPrefs.GetString(PlayerKey, string.Empty);
		if (PlayerValue != string.Empty)
			return JsonMapper.ToObject<PlayerData>(PlayerValue);
		PlayerData Data = new PlayerData();
		Data.GoldCoin = InitGold;
		return Data;
	}
}
