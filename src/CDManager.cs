/*
 * Tracks cooldowns and timers as static state: the ad reward cooldown, simulated online counts,
 * strength refill, equipment trials, free prizes, pushes, the challenge cooldown and score
 * submits. InitCD must run first. It reloads saved timers from PlayerPrefs, catches up strength
 * refilled while the game was closed, and creates the online count lists. Wall-clock times are
 * saved as DateTime.ToString() text and read back with Convert.ToDateTime, both in the current
 * culture. The ad cooldown also uses Time.time for the running session.
 */
using UnityEngine;
using System.Collections;

public class CDManager
{
    //AdvGold
    public static float lastCDStartForAdvGold;  //上次点击广告得金币开始时间
    public static bool isAdvGoldCd = false;

    //刷新在线量
    public static float lastRefreshOnlineTime;    //上次点击刷新在线人数时间
    /// <summary>
    /// Per-level random counts, with index 0 for level 1; created in InitCD and rebuilt by
    /// CheckRefreshOnlineCount.
    /// </summary>
    public static ArrayList classicOnlineCount;   //经典赛各档次在线玩家人数
    public static int classicOnlineTotalCount;  //经典赛总在线玩家人数
    public static ArrayList rushOnlineCount;   //爆破赛再先玩家人数
    public static int rushOnlineTotalCount;    //爆策赛总在线玩家人数

    //Strenth
    public static string strengthRestoreStartTime;     //体力恢复的时间
    public static float strengthRestoreLastTime;    //体力恢复持续的时间

    //Equip
    public static string[] equipTryStartTime;   //弓，瞄准配件，背包试用时间
    public static string lastPushGiftTime = string.Empty;     //推送礼包推送时间
    public static string lastEquipTryPushTime; //推荐装备推送时间   

    //Prize
    public static string lastPrizeFreeTime = string.Empty;   //上次抽取免费道具时间
    public static int playPrizeCount;   //当天抽取道具次数
    public static string lastPrizeRefreshDay = string.Empty; //上一次刷新的时间

    //Challenge充值成功后解除cd
    public static string lastChallengeRefreshTime = string.Empty;   //最近一次
    /// <summary>
    /// Holds 0 or 1 and is saved as an int in PlayerPrefs.
    /// </summary>
    public static int isChallengeInCD; //玩家是否在cd里面

    public static string lastMultiScoreSubmitTime = string.Empty;    //多人熬夜竞技上次分数提交时间

    // Hours:Minutes:Seconds
    public static string TransToDataTime(float lastTime)
    {
        // Example: 3725.9 seconds gives 1 hour, 62 % 60 = 2 minutes and 5 seconds, so 01:02:05;
        // the int casts drop fractions.
        int hours = (int)(lastTime / (60 * 60));
        int mins = (int)(lastTime / 60 % 60);
        int seconds = (int)(lastTime % 60);

        string dataTime = string.Format("{0:D2}:{1:D2}:{2:D2}",
            hours,
            mins,
            seconds);
        return dataTime;
    }
    public static string TransToMSDataTime(float lastTime)
    {
        // Minutes are not wrapped, so 3725 seconds shows as 62:05.
        int mins = (int)(lastTime / 60);
        int seconds = (int)(lastTime % 60);
        string dataTime = string.Format("{0:D2}:{1:D2}",
            mins,
            seconds);
        return dataTime;
    }

    //AdvGold
    public static void SetAdvGoldCD()
    {
        // Uses Time.time for this session and saves wall-clock text so that a later launch can
        // rebuild the cooldown.
        isAdvGoldCd = true;
        lastCDStartForAdvGold = Time.time;

        System.DateTime curDateTime = System.DateTime.Now;
        string curDataTime = curDateTime.ToString();
        PlayerPrefs.SetString("AdvGoldCD", curDataTime);
        PlayerPrefs.Save();
    }
    public static void CancelAdvGoldCD()
    {
        isAdvGoldCd = false;
    }
    /// <summary>
    /// Returns the seconds left, which can go negative until CheckCDForAdvGold clears the flag, or
    /// 0 when there is no cooldown.
    /// </summary>
    public static float CalSurplusTimeForAdvTime()
    {
        if (isAdvGoldCd)
        {
            return GameConfig.advCdTimeForGold - (Time.time - lastCDStartForAdvGold);
        }
        else
        {
            return 0;
        }
    }
    public static bool IsAdvGoldInCD()
    {
        return isAdvGoldCd;
    }

    /// <summary>
    /// Clears the flag once the cooldown has run out, so the returned value already reflects that
    /// expiry.
    /// </summary>
    public static bool CheckCDForAdvGold()
    {
        if (isAdvGoldCd)
        {
            float surplusTime = GameConfig.advCdTimeForGold - (Time.time - lastCDStartForAdvGold);
            if (surplusTime <= 0)
            {
                isAdvGoldCd = false;
            }
        }
        return isAdvGoldCd;
    }

    /// <summary>
    /// GetLocalStrenthRestore reads GameDataManager.strenth, which needs to hold the current value
    /// by this point.
    /// </summary>
    public static void InitCD()
    {
        GetLocalAdvGoldCd();
        GetLocalStrenthRestore();
        GetLocalEquipStartTime();
        GetLocalPrizeTime();
        GetLocalChallengeRefreshTime();

        // Zero marks the first check, so the next CheckRefreshOnline returns true.
        lastRefreshOnlineTime = 0;
        classicOnlineCount = new ArrayList();
        rushOnlineCount = new ArrayList();
    }

    private static void GetLocalAdvGoldCd()
    {
        System.DateTime curDateTime = System.DateTime.Now;
        string advTime = PlayerPrefs.GetString("AdvGoldCD", string.Empty);

        //如果是非正常退出就已经空了
        if (advTime == string.Empty)
        {
            isAdvGoldCd = false;
            return;
        }

        System.DateTime lastUseTime = System.Convert.ToDateTime(advTime);
        System.TimeSpan daysToCurTime = curDateTime - lastUseTime;
        float days = (float)daysToCurTime.TotalSeconds;

        if (days >= GameConfig.advCdTimeForGold) //广告金币cd
        {
            isAdvGoldCd = false;
        }
        else
        {
            // Backdates the start by the elapsed seconds so CalSurplusTimeForAdvTime carries on
            // across launches. For example, a save made 100 s ago with Time.time at 5 gives a
            // start of -95, so 100 s count as already used.
            isAdvGoldCd = true;
            //非正常退出不影响上次使用cd时间
            lastCDStartForAdvGold = Time.time-days;
        }
    }

    /// <summary>
    /// Returns true at most once per refreshOnlineTime seconds, and moves the stamp to now each
    /// time it does.
    /// </summary>
    public static bool CheckRefreshOnline()
    {
        //第一次启动
        if (lastRefreshOnlineTime == 0)
        {
            lastRefreshOnlineTime = Time.time;
            return true;
        }
        float time = Time.time - lastRefreshOnlineTime;
        if (time > GameConfig.refreshOnlineTime)
        {
            lastRefreshOnlineTime = Time.time;
            return true;
        }
        return false;
    }

    public static bool CheckRefreshOnlineCount()
    {
        if (CheckRefreshOnline())
        {
            //Set
            CDManager.SetTotalOnlineCount(GameMode.classicsolo, 0);
            CDManager.SetTotalOnlineCount(GameMode.rush, 0);
            //Clear
            CDManager.ClearOnlineCount(GameMode.classicsolo);
            CDManager.ClearOnlineCount(GameMode.rush);

            // Level data ids start at 1, while list positions start at 0.
            for (int i = 0; i < ClassicDataManager.GetClassicSoloCount(); i++)
            {
                ClassicSoloData levelData = ClassicDataManager.GetClassicData(i + 1);
                // Random.Range with ints excludes maxOnline, so a count runs from minOnline to
                // maxOnline - 1.
                int online = Random.Range(levelData.minOnline, levelData.maxOnline);
                CDManager.AddOnlineCount(GameMode.classicsolo, online);
                CDManager.SetTotalOnlineCount(GameMode.classicsolo,CDManager.GetTotalOnlineCount(GameMode.classicsolo) + online);
            }
            for (int i = 0; i < RushDataManager.GetRushDataCount(); i++)
            {
                RushData levelData = RushDataManager.GetRushData(i + 1);
                int online = Random.Range(levelData.minOnline, levelData.maxOnline);
                CDManager.AddOnlineCount(GameMode.rush, online);
                CDManager.SetTotalOnlineCount(GameMode.rush, CDManager.GetTotalOnlineCount(GameMode.rush) + online);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// The index is the list position, so level n is at n - 1; any other mode gives 0.
    /// </summary>
    public static int GetOnlineCount(GameMode mode,int index)
    {
        if (mode == GameMode.classicsolo)
        {
            return System.Convert.ToInt32(classicOnlineCount[index]);
        }
        else if (mode == GameMode.rush)
        {
            return System.Convert.ToInt32(rushOnlineCount[index]);
        }
        return 0;
    }
    public static void ClearOnlineCount(GameMode mode)
    {
        if (mode == GameMode.classicsolo)
        {
            classicOnlineCount.Clear();
        }
        else if (mode == GameMode.rush)
        {
            rushOnlineCount.Clear();
        }
    }
    public static void AddOnlineCount(GameMode mode,int value)
    {
        if (mode == GameMode.classicsolo)
        {
            classicOnlineCount.Add(value);
        }
        else if (mode == GameMode.rush)
        {
            rushOnlineCount.Add(value);
        }
    }
    public static int GetTotalOnlineCount(GameMode mode)
    {
        if (mode == GameMode.classicsolo)
        {
            return classicOnlineTotalCount;
        }
        else if (mode == GameMode.rush)
        {
            return rushOnlineTotalCount;
        }
        return 0;
    }
    public static void SetTotalOnlineCount(GameMode mode,int count)
    {
        if (mode == GameMode.classicsolo)
        {
            classicOnlineTotalCount = count;
        }
        else if (mode == GameMode.rush)
        {
            rushOnlineTotalCount = count;
        }
    }

    /// <summary>
    /// Returns true for an empty string, or when the saved date falls in an earlier year or on an
    /// earlier day of the same year. A saved date later than now, such as after a clock change,
    /// gives false. Example: Dec 31 to Jan 1 is caught by the year check.
    /// </summary>
    public static bool IsDayRefresh(string dateTime)
    {
        if (dateTime == string.Empty)
        {
            return true;
        }
        System.DateTime preDateTime = System.Convert.ToDateTime(dateTime);
        System.DateTime curDateTime = System.DateTime.Now;

        //年份不一致肯定刷新了
        if (preDateTime.Year < curDateTime.Year)
        {
            return true;
        }
        //年份一致计算那一天是当年的第几天
        if (preDateTime.Year == curDateTime.Year &&
            preDateTime.DayOfYear < curDateTime.DayOfYear)
        {
            return true;
        }
        return false;
    }

    //体力恢复
    private static void GetLocalStrenthRestore()
    {
        // Catches up the strength refilled while the game was closed, then saves the new span
        // start and the leftover seconds.
        System.DateTime curDateTime = System.DateTime.Now;
        strengthRestoreStartTime = PlayerPrefs.GetString("StrenthRstStrtTm", string.Empty);
        strengthRestoreLastTime = PlayerPrefs.GetFloat("StrenthRstLastTm", 0);

        //如果是非正常退出就已经空了
        if (strengthRestoreStartTime == string.Empty)
        {
            strengthRestoreLastTime = 0;
            return;
        }

        System.DateTime lastUseTime = System.Convert.ToDateTime(strengthRestoreStartTime);
        System.TimeSpan daysToCurTime = curDateTime - lastUseTime;
        float curAppUsedTime = (float)daysToCurTime.TotalSeconds;

        //需要计算恢复能量值
        if (GameDataManager.strenth < GameConfig.maxStrenthRestoreThreshold)
        {
            // Seconds still needed for the first point, given what was already counted.
            float surplusTime = GameConfig.strengthRestoreTime - strengthRestoreLastTime;
            //恢复了至少一个体力值
            if (curAppUsedTime >= surplusTime)
            {
                //1.算出可恢复整数值
                int restoredCount = Mathf.FloorToInt(curAppUsedTime - surplusTime) / Mathf.FloorToInt(GameConfig.strengthRestoreTime) + 1;
                //2.判断是否达到回复上限
                int needAddStrength = GameConfig.maxStrenthRestoreThreshold - GameDataManager.strenth;
                // Example with a 300 s refill, 100 s already counted and 750 s away: 200 s finish
                // the first point. The remaining 550 s give 550 / 300 = 1 more by integer
                // division, so 2 points, and 250 s carry over. If more points are earned than are
                // missing, only the missing ones are added and the carry is dropped.
                if (restoredCount > needAddStrength)
                {                   
                    restoredCount = needAddStrength;
                    strengthRestoreLastTime = 0;
                }
                else
                {
                    // Leftover seconds toward the next point.
                    strengthRestoreLastTime = curAppUsedTime - surplusTime - (restoredCount - 1) * GameConfig.strengthRestoreTime;
                }
                //更新体力和开始时间
                GameDataManager.ChangeStrenth(restoredCount);
                // Later spans are measured from now, with the carried seconds held in
                // strengthRestoreLastTime.
                strengthRestoreStartTime = curDateTime.ToString();
            }
            else
            {
                //的确不能回复 更新恢复持续时间
                strengthRestoreLastTime += curAppUsedTime;
                // The time away added to the carry, and the span restarts from now.
                strengthRestoreStartTime = curDateTime.ToString();
            }
            PlayerPrefs.SetString("StrenthRstStrtTm", strengthRestoreStartTime);
            PlayerPrefs.SetFloat("StrenthRstLastTm", strengthRestoreLastTime);
            PlayerPrefs.Save();
        }
        //已经满体力了不用恢复了
        else
        {
            // At or above the threshold nothing refills and nothing is saved here.
            strengthRestoreLastTime = 0;
        }
    }

    /// <summary>
    /// Seconds to the next point are the refill time minus the carry minus the time since the span
    /// start; zero or less means a point is due. Needs strengthRestoreStartTime to hold a saved
    /// time.
    /// </summary>
    public static float CalStrengthSurplusTime()
    {
        //需要计算恢复能量值        
        System.DateTime curDateTime = System.DateTime.Now;

        System.DateTime lastUseTime = System.Convert.ToDateTime(strengthRestoreStartTime);
        System.TimeSpan daysToCurTime = curDateTime - lastUseTime;

        return GameConfig.strengthRestoreTime - strengthRestoreLastTime - (float)daysToCurTime.TotalSeconds;
    }

    public static bool IsNeedRestoreStrength()
    {
        if (GameDataManager.strenth >= GameConfig.maxStrenthRestoreThreshold)
        {
            return false;
        }
        return true;
    }

    public static bool IsRestoreStrength()
    {
        if (CalStrengthSurplusTime() <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds at most one point per call, so callers poll it; the timer then restarts from now with
    /// no carry.
    /// </summary>
    public static bool CheckRestoreStrength()
    {
        if (IsNeedRestoreStrength() && IsRestoreStrength())
        {
            RestoreOneStrength();
            return true;
        }
        return false;
    }

    public static void RestoreOneStrength()
    {
        System.DateTime curDateTime = System.DateTime.Now;
        strengthRestoreLastTime = 0;
        GameDataManager.ChangeStrenth(1);
        strengthRestoreStartTime = curDateTime.ToString();
        PlayerPrefs.SetString("StrenthRstStrtTm", strengthRestoreStartTime);
        PlayerPrefs.SetFloat("StrenthRstLastTm", strengthRestoreLastTime);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns false when ChangeStrenth refuses the change. Below the threshold the in-memory carry
    /// is cleared. The start time is reset and saved only when this spend took strength from the
    /// threshold to one below, which starts a fresh refill span.
    /// </summary>
    public static bool CastOneStrenth()
    {
        if (GameDataManager.ChangeStrenth(-1))
        {
            if (GameDataManager.strenth < GameConfig.maxStrenthRestoreThreshold)
            {
                System.DateTime curDateTime = System.DateTime.Now;
                //重新计时,少于阀值时候是满血，会扣除一个，则需要重新计时
                strengthRestoreLastTime = 0;
                if (GameDataManager.strenth == GameConfig.maxStrenthRestoreThreshold - 1)
                {
                    strengthRestoreStartTime = curDateTime.ToString();
                    PlayerPrefs.SetString("StrenthRstStrtTm", strengthRestoreStartTime);
                    PlayerPrefs.SetFloat("StrenthRstLastTm", strengthRestoreLastTime);
                    PlayerPrefs.Save();
                }
            }
            return true;
        }
        return false;
    }
    //推荐装备 购买提示
    private static void GetLocalEquipStartTime()
    {
        // A saved array whose length differs from the number of equipment types is replaced by a
        // new array with no times set, and the method returns early.
        equipTryStartTime = PlayerPrefsX.GetStringArray("bowTryStartTime");
        if (equipTryStartTime.Length != EquipDataManager.equipTypeCount)
        {
            equipTryStartTime = new string[EquipDataManager.equipTypeCount];
            return;
        }

        //关闭游戏再开始，那么就清空推送时间
        lastEquipTryPushTime = string.Empty;
    }

    public static void GetLocalPrizeTime()
    {
        // Starts a new day when no day is saved or IsDayRefresh reports a day change; otherwise
        // restores the saved free prize time and count.
        lastPrizeRefreshDay = PlayerPrefs.GetString("lastPrizeRefreshDay",string.Empty);
        bool isNewDay = false; 
        if (lastPrizeRefreshDay == string.Empty)
        {
            isNewDay = true;
        }
        else if (IsDayRefresh(lastPrizeRefreshDay))
        {
            isNewDay = true;
        }

        if (isNewDay)
        {
            RefreshPrizeDay();
        }
        else
        {
            lastPrizeFreeTime = PlayerPrefs.GetString("lastPrizeFreeTime",string.Empty);
            playPrizeCount = PlayerPrefs.GetInt("playPrizeCount",0);
        }
    }

    /// <summary>
    /// Remaining free prize cooldown as hh:mm:ss, clamped to zero once it has passed; needs
    /// lastPrizeFreeTime to be set.
    /// </summary>
    public static string GetPrizeCdTime()
    {
        System.DateTime curDateTime = System.DateTime.Now;

        System.DateTime lastUseTime = System.Convert.ToDateTime(lastPrizeFreeTime);
        System.TimeSpan daysToCurTime = curDateTime - lastUseTime;

        float surplusTime = GameConfig.freePrizeCD - (float)daysToCurTime.TotalSeconds;
        if (surplusTime < 0)
        {
            surplusTime = 0;
        }

        return CDManager.TransToDataTime(surplusTime);
    }

    /// <summary>
    /// An empty free time means no free draw has been recorded since the day reset. Otherwise the
    /// daily limit is checked before the cooldown, so a used-up day stays false whatever the time.
    /// </summary>
    public static bool CanPrizeFree()
    {
        if (lastPrizeFreeTime == string.Empty)
        {
            return true;
        }

        if (playPrizeCount >= GameConfig.maxFreePrizeTimeEveryDay)
        {
            return false;
        }

        //2.cd时间判断
        System.DateTime curDateTime = System.DateTime.Now;
        float cd = (float)(curDateTime - System.Convert.ToDateTime(lastPrizeFreeTime)).TotalSeconds;
        if (cd > GameConfig.freePrizeCD)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Call after a free draw: stamps the time and counts one more draw toward the daily limit.
    /// </summary>
    public static void SetPrizeCD()
    {
        lastPrizeFreeTime = System.DateTime.Now.ToString();
        PlayerPrefs.SetString("lastPrizeFreeTime", lastPrizeFreeTime);
        PlayerPrefs.Save();

        playPrizeCount = playPrizeCount + 1;
        PlayerPrefs.SetInt("playPrizeCount", playPrizeCount);
    }

    /// <summary>
    /// Clears the draw time and count and stamps now as the refresh day, so CanPrizeFree returns
    /// true again.
    /// </summary>
    public static void RefreshPrizeDay()
    {
        lastPrizeFreeTime = string.Empty;
        PlayerPrefs.SetString("lastPrizeFreeTime", lastPrizeFreeTime);
        playPrizeCount = 0;
        PlayerPrefs.SetInt("playPrizeCount", playPrizeCount);

        lastPrizeRefreshDay = System.DateTime.Now.ToString();
        PlayerPrefs.SetString("lastPrizeRefreshDay", lastPrizeRefreshDay);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Draws left today: with a limit of 3 and 1 used, returns 2.
    /// </summary>
    public static int GetFreeCount()
    {
        return GameConfig.maxFreePrizeTimeEveryDay- playPrizeCount;
    }

    public static float CalEquipTrySurplusTime(EquipType type)
    {
        // EquipType values start at 1, so type n uses slot n - 1. An empty slot means no trial has
        // started and gives 0 left.
        string startTime = equipTryStartTime[(int)type - 1];
        if (equipTryStartTime[(int)type - 1] == string.Empty)
        {
            return 0;
        }

        System.DateTime curDateTime = System.DateTime.Now;
        System.DateTime lastUseTime = System.Convert.ToDateTime(startTime);
        System.TimeSpan daysToCurTime = curDateTime - lastUseTime;

        return GameConfig.equipTryTime - (float)daysToCurTime.TotalSeconds;
    }

    /// <summary>
    /// The next four checks share the test for a recommended item with a positive id. They differ
    /// only in which trial status they accept: in use; in use or unused; unused; or expired.
    /// </summary>
    public static bool IsNeedRefreshEquipTryTime(EquipType type)
    {
        EquipData data = EquipDataManager.GetRecommendEquip(type);
        if (data != null && data.id > 0 && EquipDataManager.GetRecommandStatus(type) == EquipRecomStatus.inUse)
        {
            return true; //只更新正在试用的
        }
        return false;
    }

    public static bool IsNeedShowRecommendEquip(EquipType type)
    {
        EquipData data = EquipDataManager.GetRecommendEquip(type);
        if (data != null && data.id > 0)
        {
            if (EquipDataManager.GetRecommandStatus(type) == EquipRecomStatus.inUse ||
                EquipDataManager.GetRecommandStatus(type) == EquipRecomStatus.noUse)
            {
                return true; //正在试用或者未试用需要显示
            }
        }
        
        return false;
    }

    public static bool IsNeedPushTryEquip(EquipType type)
    {
        EquipData data = EquipDataManager.GetRecommendEquip(type);
        if (data != null && data.id > 0 && EquipDataManager.GetRecommandStatus(type) == EquipRecomStatus.noUse)
        {
            return true; //只更新未试用的， 仅显示试用
        }
        return false;
    }

    public static bool IsNeedPushBuyEquip(EquipType type)
    {
        EquipData data = EquipDataManager.GetRecommendEquip(type);
        if (data != null && data.id > 0 && EquipDataManager.GetRecommandStatus(type) == EquipRecomStatus.expired)
        {
            return true; //只更新试用过期的
        }
        return false;
    }

    public static bool IsEquipTryExpire(EquipType type)
    {
        if (CalEquipTrySurplusTime(type) <= 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Marks the trial as in use and saves its start time, which CalEquipTrySurplusTime and
    /// IsEquipTryExpire then measure against equipTryTime.
    /// </summary>
    public static void BeginTryEquip(EquipType type)
    {

        EquipDataManager.ChangeRecommandStatus(type, EquipRecomStatus.inUse);

        //CDmanager通过类型和试用时间判断是否过期
        equipTryStartTime[(int)type - 1] = System.DateTime.Now.ToString();
        PlayerPrefsX.SetStringArray("bowTryStartTime", equipTryStartTime);
    }

    //推送装备
    public static bool CanPushEquip()
    {
        return CanPushBorder(lastEquipTryPushTime);
    }

    //推送装备成功后刷新推送时间
    public static void RefreshPushEquipType()
    {
        lastEquipTryPushTime = System.DateTime.Now.ToString();
    }

    /// <summary>
    /// Shared push throttle: an empty stamp allows a push at once, otherwise at least
    /// pushBorderInterval seconds must have passed. The push stamps live only in memory, so the
    /// gift stamp starts empty on each launch.
    /// </summary>
    private static bool CanPushBorder(string lastPushTime)
    {
        if (lastPushTime == string.Empty)
        {
            return true;
        }

        System.DateTime preDateTime = System.Convert.ToDateTime(lastPushTime);
        System.DateTime curDateTime = System.DateTime.Now;

        System.TimeSpan daysToCurTime = curDateTime - preDateTime;
        float intervalT = (float)daysToCurTime.TotalSeconds;

        if (intervalT >= GameConfig.pushBorderInterval)
        {
            return true;
        }
        return false;
    }

    //推送礼包
    public static bool CanPushGift()
    {
        return CanPushBorder(lastPushGiftTime);
    }

    //推送礼包成功后刷新推送时间
    public static void RefreshPushGift()
    {
        lastPushGiftTime = System.DateTime.Now.ToString();
    }

    //挑战赛的cd
    private static void GetLocalChallengeRefreshTime()
    {
        lastChallengeRefreshTime = PlayerPrefs.GetString("lastChallengeRefreshTime", string.Empty);
        isChallengeInCD = PlayerPrefs.GetInt("isChallengeInCD", 0);//默认关闭cd
    }
    //刷新挑战cd
    public static void SetChallengeCd()
    {
        // Stamps the cooldown start and sets the flag, saving both, so the cooldown survives a
        // restart.
        lastChallengeRefreshTime = System.DateTime.Now.ToString();
        PlayerPrefs.SetString("lastChallengeRefreshTime", lastChallengeRefreshTime);

        isChallengeInCD = 1;
        PlayerPrefs.SetInt("isChallengeInCD", isChallengeInCD);

        PlayerPrefs.Save();
    }

    //充值成功解除cd
    public static void SetChallengeNoCd()
    {
        isChallengeInCD = 0;
        PlayerPrefs.SetInt("isChallengeInCD", isChallengeInCD); 
        PlayerPrefs.Save();
    }

    public static bool IsChallengeInCd()
    {
        if (isChallengeInCD == 0)
        {
            return false;
        }
        return true;
    }

    //挑战赛cd
    public static bool CheckChallengeInCD()
    {
        // While flagged, returns true until challengeCd seconds have passed since the stamp. The
        // first call after that clears and saves the flag and returns false.
        if (IsChallengeInCd())
        {
            if (!IsChallengeCDUnlock())
            {
                return true;
            }
            else
            {
                //解除cd之后关闭
                SetChallengeNoCd();
            }
        }
        return false;
    }

    //到了cd时间则解除cd
    public static bool IsChallengeCDUnlock()
    {
        // An empty stamp never unlocks, so a flagged cooldown with no stamp stays on until
        // SetChallengeNoCd.
        if (lastChallengeRefreshTime != string.Empty)
        {
            System.DateTime cdDateTime = System.Convert.ToDateTime(lastChallengeRefreshTime);
            System.DateTime curDateTime = System.DateTime.Now;
            if ((float)(curDateTime - cdDateTime).TotalSeconds >= GameConfig.challengeCd)
            {
                return true;
            }
        }
        return false;
    }

    public static string GetChallengeCdTime()
    {
        System.DateTime cdDateTime = System.Convert.ToDateTime(lastChallengeRefreshTime);
        System.DateTime curDateTime = System.DateTime.Now;

        System.TimeSpan daysToCurTime = curDateTime - cdDateTime;

        // Remaining seconds shown as mm:ss, e.g. 90 s left shows 01:30.
        float surplusTime = GameConfig.challengeCd - (float)daysToCurTime.TotalSeconds;
        return TransToMSDataTime(surplusTime);
    }

    public static void SetLastSubmitScoreTime()
    {
        lastMultiScoreSubmitTime = System.DateTime.Now.ToString();
    }

    /// <summary>
    /// Allows a submit when none was made this session or when at least minMultiInterval seconds
    /// have passed. SetLastSubmitScoreTime must be called after each submit, and the stamp is not
    /// saved.
    /// </summary>
    public static bool CanSubmitScore()
    {
        if (lastMultiScoreSubmitTime == string.Empty)
        {
            return true;
        }

        System.DateTime curDateTime = System.DateTime.Now;
        System.DateTime lastScoreSubmitTime = System.Convert.ToDateTime(lastMultiScoreSubmitTime);

        System.TimeSpan daysToCurTime = curDateTime - lastScoreSubmitTime;
        float interval = (float)daysToCurTime.TotalSeconds;

        if (interval >= GameConfig.minMultiInterval)
        {
            return true;
        }
        return false;
    }
  
}
