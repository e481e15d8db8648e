/*
 * Keeps the weekly sign-in reward table and the player's progress through it. LoadSignData reads
 * the entries through JsonUtil and three PlayerPrefs values (claims made, last claim time, last
 * refresh time); it must run before CheckCanReceive and the getters, which read signDatas.
 * CheckSignRefresh clears progress once a new week has begun, CheckCanReceive decides whether a
 * claim is allowed now, and ReceiveSign records one. Times are stored as DateTime.Now.ToString()
 * strings and parsed back with Convert.ToDateTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SignInData
{
    public int id;
    public AwardType awtype;
    public int award;
}
public class SignInDataManager
{

    private static List<SignInData> signDatas;
    public static int receiveCount;
    public static string lastReciveDateTime;
    public static string lastRefreshDateTime;
    public static void LoadSignData()
    {
        signDatas = JsonUtil.ParseSignDatas();

        receiveCount = PlayerPrefs.GetInt("signRcvCount", 0);
        lastReciveDateTime = PlayerPrefs.GetString("signLastRcvDt", string.Empty);
        lastRefreshDateTime = PlayerPrefs.GetString("signLastRfrshDt", string.Empty);
    }
    public static bool CheckCanReceive()
    {
        // An empty last-claim time, on first use or after a refresh, allows a claim at once,
        // before the count and weekday limits are checked.
        if (lastReciveDateTime == string.Empty)
        {
            return true;
        }
        DateTime lastReceiveDt = Convert.ToDateTime(lastReciveDateTime);
        DateTime curDateTime = DateTime.Now;

        // Once every entry is claimed, nothing more can be claimed until the next refresh.
        if (receiveCount >= signDatas.Count)
        {
            return false;
        }
        int curDayOfWeek = (int)curDateTime.DayOfWeek;
        // Receipts are capped by the days of the week so far, Sunday (0) being the first; e.g. on
        // Wednesday (3) at most 4 claims are allowed.
        if (receiveCount > curDayOfWeek)
        {
            return false;
        }
        // A claim made today blocks another; the match uses the day of the month and the year.
        if (curDateTime.Day == lastReceiveDt.Day && curDateTime.Year == lastReceiveDt.Year)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Tells whether a new week has started since the last refresh. Within one year, a later date
    /// counts when 7 or more days have passed or the weekday went backwards, e.g. from Friday (5)
    /// to Monday (1). An earlier or equal date gives false.
    /// </summary>
    static bool NeedRefresh()
    {
        if (lastRefreshDateTime == string.Empty)
        {
            return true;
        }
        DateTime lastRefreshDt = Convert.ToDateTime(lastRefreshDateTime);
        DateTime curDateTime = DateTime.Now;
        DayOfWeek lastDayOfWeek = lastRefreshDt.DayOfWeek;
        DayOfWeek curDayOfWeek = curDateTime.DayOfWeek;

        if (lastRefreshDt.Year == curDateTime.Year)
        {
            if (curDateTime.DayOfYear > lastRefreshDt.DayOfYear)
            {
                if (curDateTime.DayOfYear - lastRefreshDt.DayOfYear >= 7)
                {
                    return true;
                }
                if (curDayOfWeek < lastDayOfWeek)
                {
                    return true;
                }

            }
        }
        else if (curDateTime.Year == lastRefreshDt.Year + 1)
        {
            // Across one year boundary, countDay is the days left in the last year, counting the
            // refresh day, plus the current day of the year: a refresh on day 364 of a 365-day
            // year and a check on day 3 give 2 + 3 = 5.
            int lastCount = 365;
            if (lastRefreshDt.Year % 4 == 0)
            {
                lastCount = 366;
            }
            int countDay = lastCount - (lastRefreshDt.DayOfYear - 1);
            countDay += curDateTime.DayOfYear;
            if (countDay > 7 || curDayOfWeek < lastDayOfWeek)
            {
                return true;
            }
        }
        else if (curDateTime.Year > lastRefreshDt.Year + 1)
        {
            // Two or more years apart always refreshes.
            return true;
        }
        return false;
    }
    /// <summary>
    /// A refresh zeroes the claim count, stamps the refresh time and clears the last-claim time, so
    /// the next CheckCanReceive returns true at once.
    /// </summary>
    public static void CheckSignRefresh()
    {
        if (NeedRefresh())
        {
            receiveCount = 0;
            lastRefreshDateTime = DateTime.Now.ToString();
            PlayerPrefs.SetString("signLastRfrshDt", lastRefreshDateTime);
            lastReciveDateTime = string.Empty;
            PlayerPrefs.SetString("signLastRcvDt", lastReciveDateTime);
            PlayerPrefs.SetInt("signRcvCount", 0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Records one claim and saves it; it does not call CheckCanReceive itself.
    /// </summary>
    public static void ReceiveSign()
    {
        receiveCount++;
        lastReciveDateTime = DateTime.Now.ToString();
        PlayerPrefs.SetString("signLastRcvDt", lastReciveDateTime);
        PlayerPrefs.SetInt("signRcvCount", receiveCount);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Returns the entry at index only while unclaimed entries remain; otherwise it returns null.
    /// </summary>
    public static SignInData GetSignData(int index)
    {
        if (receiveCount < signDatas.Count)
        {
            return signDatas[index];
        }
        return null;
    }
    public static SignInData GetCurSignData()
    {
        // The next entry to claim sits at receiveCount, e.g. the third entry after 2 claims; null
        // once all are claimed.
        if (receiveCount < signDatas.Count)
        {
            return signDatas[receiveCount];
        }
        return null;
    }
    public static int GetSignDataCount()
    {
        return signDatas.Count;

    }
}
