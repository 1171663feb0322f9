using UnityEngine;

/// <summary>
/// Grades of passed levels (1 is best), kept per difficulty and map, and the frontier of progress:
/// six levels a map, seven maps a difficulty.
/// </summary>
public class DPassLeve
{
	private static string GradeKey = "PassLeve_";
	private static int LeveCount = 6;
	private static int MapCount = 7;

	/// <summary>
	/// The stored grade of a level of PlayerLocalLeve's difficulty and map, 0 when not passed.
	/// </summary>
	public static int GetScore(int Leve)
	{
		return PlayerPrefs.GetInt(Key(Leve), 0);
	}

	/// <summary>
	/// Keeps the best grade of the level played. When it was the frontier, the frontier and
	/// PlayerLocalLeve move to the next level and true is returned.
	/// </summary>
	public static bool SaveData(int Grade)
	{
		LocalLeve Local = Dplayer.PlayerLocalLeve;
		int Old = GetScore(Local.Leve);
		if (Old == 0 || Grade < Old)
			PlayerPrefs.SetInt(Key(Local.Leve), Grade);

		PlayerLeve Top = Dplayer.PlayerLocalData.PPlayerLeve;
		if (Local.Difficulty != Top.Difficulty || Local.Map != Top.Map || Local.Leve != Top.Leve)
			return false;
		Top.Leve++;
		if (Top.Leve >= LeveCount)
		{
			Top.Leve = 0;
			Top.Map++;
		}
		if (Top.Map >= MapCount)
		{
			Top.Map = 0;
			Top.Difficulty++;
		}
		Local.Difficulty = Top.Difficulty;
		Local.Map = Top.Map;
		Local.Leve = Top.Leve;
		return true;
	}

	private static string Key(int Leve)
	{
		return GradeKey + Dplayer.PlayerLocalLeve.Difficulty + "_" + Dplayer.PlayerLocalLeve.Map + "_" + Leve;
	}
}
