using UnityEngine;

/// <summary>
/// Music, sound and guide settings, stored in PlayerPrefs. Music and sound are on by default.
/// </summary>
public class DSetting
{
	public static string MusicKey = "MusicKey";
	public static string SoundKey = "SoundKey";
	private static string GuideKey = "GuideIndex";

	public static bool MusicOpen
	{
		get { return PlayerPrefs.GetInt(MusicKey, 1) > 0; }
		set { PlayerPrefs.SetInt(MusicKey, value ? 1 : 0); }
	}

	public static bool SoundOpen
	{
		get { return PlayerPrefs.GetInt(SoundKey, 1) > 0; }
		set { PlayerPrefs.SetInt(SoundKey, value ? 1 : 0); }
	}

	/// <summary>
	/// The guide step to open next; -1 once the guide has ended, so no step matches.
	/// </summary>
	public static int GuideIndex
	{
		get { return PlayerPrefs.GetInt(GuideKey, 0); }
		set { PlayerPrefs.SetInt(GuideKey, value); }
	}

	public static void SetGuideEnd()
	{
		GuideIndex = -1;
	}
}
