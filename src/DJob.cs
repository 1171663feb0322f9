using UnityEngine;
using System;
using LitJson;

/// <summary>
/// The four daily tasks of SysData/Job: the number of zombies to kill, the reward, and the zombie
/// counted ("" counts every zombie).
/// </summary>
public class JobConf
{
	public int JobDest_0, JobDest_1, JobDest_2, JobDest_3;
	public string RewardType_0, RewardType_1, RewardType_2, RewardType_3;
	public int RewardNum_0, RewardNum_1, RewardNum_2, RewardNum_3;
	public string JobZombie_0, JobZombie_1, JobZombie_2, JobZombie_3;
}

/// <summary>
/// Today's progress of the tasks, persisted as JSON in PlayerPrefs. JobDate uses "yyyyMMdd".
/// </summary>
public class JobArchive
{
	public string JobDate;
	public int Job_0, Job_1, Job_2, Job_3;
	public bool JobCompleted_0, JobCompleted_1, JobCompleted_2, JobCompleted_3;
}

public class DJob
{
	private static string TextFileName = "SysData/Job";
	private static string JobKey = "Job000";
	private static JobConf Comp;
	private static JobArchive Data;

	public static JobConf JobComp
	{
		get
		{
			if (Comp == null)
			{
				TextAsset Asset = Resources.Load(TextFileName) as TextAsset;
				Comp = JsonMapper.ToObject<JobConf>(Asset.text);
			}
			return Comp;
		}
	}

	public static JobArchive JobData
	{
		get
		{
			if (Data == null)
				LoadJobArchive();
			return Data;
		}
	}

	/// <summary>
	/// True when a task has reached its target and its reward is not taken yet.
	/// </summary>
	public static bool HasReward()
	{
		LoadJobArchive();
		for (int i = 0; i < 4; i++)
		{
			if (!Completed(i) && Progress(i) >= Dest(i))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Credits the task's reward, marks it completed and saves both.
	/// </summary>
	public static void GetReward(int Index)
	{
		if (Completed(Index) || Progress(Index) < Dest(Index))
			return;
		string Type = (string)Field(JobComp, "RewardType_", Index);
		int Number = (int)Field(JobComp, "RewardNum_", Index);
		if (Type == "Diamond")
			Dplayer.PlayerLocalData.Diamond += Number;
		else
			Dplayer.PlayerLocalData.GoldCoin += Number;
		typeof(JobArchive).GetField("JobCompleted_" + Index).SetValue(JobData, true);
		Dplayer.UpdataPlayerData();
		SavaJobArchive();
	}

	/// <summary>
	/// Counts a killed zombie for every task that counts it; SavaJobArchive stores the count.
	/// </summary>
	public static void UpdateJobData(string ZombieName)
	{
		for (int i = 0; i < 4; i++)
		{
			string Zombie = (string)Field(JobComp, "JobZombie_", i);
			if (string.IsNullOrEmpty(Zombie) || Zombie == ZombieName)
				typeof(JobArchive).GetField("Job_" + i).SetValue(JobData, Progress(i) + 1);
		}
	}

	public static void SavaJobArchive()
	{
		PlayerPrefs.SetString(JobKey, JsonMapper.ToJson(JobData));
	}

	//新的一天重新开始
	private static void LoadJobArchive()
	{
		string Today = DateTime.Now.ToString("yyyyMMdd");
		string Value = PlayerPrefs.GetString(JobKey, string.Empty);
		if (Value != string.Empty)
			Data = JsonMapper.ToObject<JobArchive>(Value);
		if (Value == string.Empty || Data.JobDate != Today)
		{
			Data = new JobArchive();
			Data.JobDate = Today;
		}
	}

	private static object Field(object Target, string Name, int Index)
	{
		return Target.GetType().GetField(Name + Index).GetValue(Target);
	}

	private static int Dest(int Index) { return (int)Field(JobComp, "JobDest_", Index); }
	private static int Progress(int Index) { return (int)Field(JobData, "Job_", Index); }
	private static bool Completed(int Index) { return (bool)Field(JobData, "JobCompleted_", Index); }
}
