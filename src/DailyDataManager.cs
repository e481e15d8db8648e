using System.Collections.Generic;
using UnityEngine;

// A daily task: reach passdata (with the condition conddata, e.g. the ring to hit) for the awards.
public class DailyData
{
    public TaskType taskType;
    public string desc;                 // DescManager format
    public int passdata;
    public int conddata;
    public List<AwardType> awtype;
    public List<int> award;
}

/// <summary>
/// Today's tasks, one per task type, drawn from the task list each new day. Picks, progress and
/// claimed flags are saved ("dailyTasks", "dailyProgress", "dailyReceived", "dailyDate").
/// </summary>
public class DailyDataManager
{
    const int dailyCount = 3;
    static List<DailyData> taskList;
    static List<int> todayTasks;
    static List<int> progress;
    static List<int> received;

    public static void Init()
    {
        taskList = JsonUtil.ParseDailyDatas();
        todayTasks = PlayerPrefsX.GetIntList("dailyTasks");
        progress = PlayerPrefsX.GetIntList("dailyProgress");
        received = PlayerPrefsX.GetIntList("dailyReceived");
        CheckComplete();
    }

    /// <summary>Starts a new day's tasks once the day has changed.</summary>
    public static void CheckComplete()
    {
        if (CDManager.IsDayRefresh(PlayerPrefs.GetString("dailyDate", string.Empty)))
        {
            RefreshTasks();
        }
    }

    static void RefreshTasks()
    {
        todayTasks.Clear();
        progress.Clear();
        received.Clear();
        List<int> candidates = new List<int>();
        for (int i = 0; i < taskList.Count; i++)
        {
            candidates.Add(i);
        }
        while (todayTasks.Count < dailyCount)
        {
            int pick = candidates[Random.Range(0, candidates.Count)];
            candidates.RemoveAll(i => taskList[i].taskType == taskList[pick].taskType);
            todayTasks.Add(pick);
            progress.Add(0);
            received.Add(0);
        }
        PlayerPrefs.SetString("dailyDate", System.DateTime.Now.ToString());
        Save();
    }

    static void Save()
    {
        PlayerPrefsX.SetIntList("dailyTasks", todayTasks);
        PlayerPrefsX.SetIntList("dailyProgress", progress);
        PlayerPrefsX.SetIntList("dailyReceived", received);
    }

    static int IndexOf(TaskType type)
    {
        return todayTasks.FindIndex(i => taskList[i].taskType == type);
    }

    public static int GetDailyCount()
    {
        return todayTasks.Count;
    }

    public static DailyData GetDailyData(int index)
    {
        return taskList[todayTasks[index]];
    }

    /// <summary>Today's task of this type, or null when today has none.</summary>
    public static DailyData GetDailyDataWithType(TaskType type)
    {
        int index = IndexOf(type);
        return index < 0 ? null : GetDailyData(index);
    }

    public static int GetCompPercetCount(TaskType type)
    {
        return progress[IndexOf(type)];
    }

    /// <summary>Counts toward today's task of this type, up to its goal.</summary>
    public static void AddCompPercetCount(TaskType type, int count)
    {
        int index = IndexOf(type);
        if (index >= 0)
        {
            progress[index] = Mathf.Min(progress[index] + count, GetDailyData(index).passdata);
            Save();
        }
    }

    public static AchieveStatus GetDailyStatus(TaskType type)
    {
        int index = IndexOf(type);
        if (received[index] == 1)
        {
            return AchieveStatus.received;
        }
        return progress[index] >= GetDailyData(index).passdata ? AchieveStatus.completed : AchieveStatus.notComplete;
    }

    public static int GetCanReceiveCount()
    {
        int count = 0;
        for (int i = 0; i < todayTasks.Count; i++)
        {
            if (GetDailyStatus(GetDailyData(i).taskType) == AchieveStatus.completed)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>Grants a completed task's awards once and marks it received.</summary>
    public static void ReceiveProc(TaskType type)
    {
        if (GetDailyStatus(type) == AchieveStatus.completed)
        {
            DailyData data = GetDailyDataWithType(type);
            GameDataManager.ReceiveAwards(data.awtype, data.award);
            received[IndexOf(type)] = 1;
            Save();
        }
    }
}
