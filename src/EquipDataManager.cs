/*
 * Keeps the equipment state of an archery game in static fields. That state covers item config
 * parsed from JSON, the items the player owns and wears, per-type shop display lists, daily
 * recommendations, special-item property levels and unlock progress, and most of it is mirrored
 * into PlayerPrefs. LoadEquipConf must run before anything else: it parses config, restores owned
 * and worn items, groups items, builds recommendations, level pushes and special levels, loads
 * unlock buckets, then orders each display list. Item ids double as 1-based positions in the
 * config list, and equip types 1..4 map to slot index type - 1. The buy, unlock and trial calls
 * keep the owned set, worn slots, recommendation and display order in step with one another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Holds only static members, so every caller shares one copy of this state for the whole process.
/// </summary>
public class EquipDataManager
{
    /// <summary>
    /// Equip type enum values run from 1 to equipTypeCount, and every array or list keyed by type
    /// uses index type - 1. playerCount sizes curEquipsIds and sets how many PlayerEquipIds keys
    /// are read.
    /// </summary>
    public const int playerCount = 1;    public const int equipTypeCount = 4;
    

    /// <summary>
    /// Worn item ids, indexed first by player and then by type slot. The inner arrays stay null
    /// until ReadLocalPlayerEquips builds them.
    /// </summary>
    public static int[][] curEquipsIds = new int[playerCount][];
    /// <summary>
    /// Opponent item ids per type slot, written only by SetOpponentEquipId; a slot that was never
    /// set holds 0.
    /// </summary>
    public static int[] opponentEquipsIds = new int[equipTypeCount];
    /// <summary>
    /// Picks the row of curEquipsIds that GetCurEquipId and SetCurEquipId use; with playerCount 1,
    /// only 0 is in range.
    /// </summary>
    public static int curPlayerIndex = 0;
    /// <summary>
    /// Parsed item config. GetEquipData reads equipDataList[id - 1], so an item's id must equal its
    /// list position plus one.
    /// </summary>
    static EquipConfData equipConfData;    
    /// <summary>
    /// Property type table read at index propType - 1. Each entry's levelDataList has one row per
    /// level, and its Count is the level cap used when clamping.
    /// </summary>
    static List<PropTypeData> propTypeDataList;

    //按装备类型选择装备--actual
    public static List<List<int>> equipGrpByType;
    //按装备类型选择装备---show
    public static List<List<int>> equipGrpByTypeShow;

    /// <summary>
    /// Owned item ids with no duplicates, because every add first checks IndexOf; saved under the
    /// OwnedEquipIds key.
    /// </summary>
    static List<int> ownedEquips;        

    //推荐装备
    static List<int> recommendedEquips;
    /// <summary>
    /// One status per type slot, parallel to recommendedEquips, in which -1 means the type has no
    /// recommendation. Both lists are saved as int lists.
    /// </summary>
    static List<EquipRecomStatus> equipRecomStatus;
    /// <summary>
    /// Text of the time recommendations were last rebuilt, passed to CDManager.IsDayRefresh to
    /// decide whether a new daily set is due.
    /// </summary>
    static string recommendedDate = string.Empty;

    //装备升级推送
    static List<LevPushData> levPushDatas;

    //特别装备
    static List<int> SpecEquipList;

    //庆贺奖励装备
    static List<List<int>> prizeEquipGrp;

    /// <summary>
    /// Level of each special item's first property, in SpecEquipList order, saved as
    /// localEquipProp1.
    /// </summary>
    static List<int> specEquipProp1;
    /// <summary>
    /// Level of each special item's second property, in SpecEquipList order, saved as
    /// localEquipProp2.
    /// </summary>
    static List<int> specEquipProp2;

    /// <summary>
    /// Set by TryOnce and cleared by CheckIsTryOnce, which also puts the best owned item back into
    /// the slot.
    /// </summary>
    public static bool isTryOnce = false;
    /// <summary>
    /// Id of the item being tried; -1 when no trial is active.
    /// </summary>
    public static int tryOnceId = -1;
    /// <summary>
    /// Ids whose unlock condition has been met, kept in the order they were added, without
    /// duplicates, and saved on each change.
    /// </summary>
    static List<int> newUnlockEquips;
    /// <summary>
    /// One bucket of item ids per EquipUnlockCond value, indexed by that value.
    /// </summary>
    static List<List<int>> equipGrpByUnlock;
    /// <summary>
    /// Ids obtained through ObtainEquip that have not yet been removed through RemoveNewEquips.
    /// </summary>
    static List<int> newEquips;

    /// <summary>
    /// Bucket count for equipGrpByUnlock; it must be greater than the largest EquipUnlockCond
    /// value, 11, or LoadUnlockPercent indexes past the end.
    /// </summary>
    public static int unlockCondCount = 12;

    public static EquipTryType shopTryType = EquipTryType.once;
    

    /// <summary>
    /// The call order below matters. GroupEquipByType fills SpecEquipList for
    /// ReadLocalSpecEquipProc. Recommendations need owned ids and type groups. The final display
    /// sort reads recommendedEquips.
    /// </summary>
    public static void LoadEquipConf()
    {        
        propTypeDataList = JsonUtil.parsePropTypeDatas();
        equipConfData = JsonUtil.parseEquipDatas();
       
        // Must come before LoadRecommendedEquip, because recommendation picking and trial expiry
        // read ownedEquips and curEquipsIds.
        ReadLocalPlayerEquips();
        GroupEquipByType();
        LoadRecommendedEquip();        
        ResetLevPushEquip();
        ReadLocalSpecEquipProc();
        LoadUnlockPercent();

        // Types are 1-based, so the loop runs from 1 to equipTypeCount inclusive.
        for (int i = 1; i <= EquipDataManager.equipTypeCount; i++)
        {
            RefreshGrpShowData((EquipType)i);
        }
        Debug.Log("LoadEquipConf equip conf ok");
    }

    /// <summary>
    /// Restores the two property levels of each special item from prefs, matched by position in
    /// SpecEquipList, and defaults any missing entry to 1. The levels are written straight into the
    /// config EquipData, so GetEquipPropData sees them. Each special item therefore needs at least
    /// two levelDataList entries. Example: saved list [3] with two specials gives the first level 3
    /// and the second level 1.
    /// </summary>
    static void ReadLocalSpecEquipProc()
    {
        List<int> localEquipProp1 = PlayerPrefsX.GetIntList("localEquipProp1");
        List<int> localEquipProp2 = PlayerPrefsX.GetIntList("localEquipProp2");
        // The mirror lists are rebuilt from scratch so their indices line up with SpecEquipList
        // when AddSpecEquipProp saves them.
        specEquipProp1 = new List<int>();
        specEquipProp2 = new List<int>();
        for (int i=0;i< SpecEquipList.Count;i++)
        {
            EquipData equipData = GetEquipData(SpecEquipList[i]);
            if (i < localEquipProp1.Count)
            {
                equipData.levelDataList[0].level = localEquipProp1[i];
            }
            else
            {
                equipData.levelDataList[0].level = 1;
            }
            specEquipProp1.Add(equipData.levelDataList[0].level);

            if (i < localEquipProp2.Count)
            {
                equipData.levelDataList[1].level = localEquipProp2[i];
            }
            else
            {
                equipData.levelDataList[1].level = 1;
            }
            specEquipProp2.Add(equipData.levelDataList[1].level);
        }
    }

    /// <summary>
    /// Returns true once the property's level has reached the number of level rows for its property
    /// type; with 5 rows, level 5 or more gives true. propType is 1-based, hence the - 1.
    /// </summary>
    public static bool IsSpecLevupMax(int equipId, int propIndex, int lev) 
    {
        EquipData equipData = GetEquipData(equipId);
        if (equipData.levelDataList[propIndex].level
            >= propTypeDataList[equipData.levelDataList[propIndex].propType - 1].levelDataList.Count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises a special item's property level by lev, caps it at the property type's row count,
    /// then saves the whole matching mirror list. Example: cap 5, level 4, lev 3 gives 7, which is
    /// cut back to 5. propIndex 0 updates list 1 and any other value updates list 2.
    /// </summary>
    public static void AddSpecEquipProp(int equipId, int propIndex, int lev)
    {
        EquipData equipData = GetEquipData(equipId);
        // Position in the mirror lists; GetSpecIndex gives 0 when the id is not in SpecEquipList.
        int specIndex = GetSpecIndex(equipId);
        equipData.levelDataList[propIndex].level += lev;
        if (equipData.levelDataList[propIndex].level >
            propTypeDataList[equipData.levelDataList[propIndex].propType - 1].levelDataList.Count)
        {
            equipData.levelDataList[propIndex].level =
                propTypeDataList[equipData.levelDataList[propIndex].propType - 1].levelDataList.Count;
        }

        if (propIndex == 0)
        {
            specEquipProp1[specIndex] = equipData.levelDataList[propIndex].level;
            PlayerPrefsX.SetIntList("localEquipProp1", specEquipProp1);
        }
        else
        {
            specEquipProp2[specIndex] = equipData.levelDataList[propIndex].level;
            PlayerPrefsX.SetIntList("localEquipProp2", specEquipProp2);
        }
    }

    /// <summary>
    /// Returns the position of the first levelDataList entry with the given property type. When
    /// nothing matches it returns 0, the same as a match at position 0.
    /// </summary>
    public static int GetPropIndex(EquipData equipData, int type)
    {
        int index = 0;
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            if (equipData.levelDataList[i].propType == type)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Linear search of SpecEquipList; an id that is not found yields 0, the same result as the
    /// first special item.
    /// </summary>
    public static int GetSpecIndex(int equipId)
    {
        int index = 0;
        for (int i=0;i< SpecEquipList.Count;i++)
        {
            if (SpecEquipList[i] == equipId)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// 读取玩家当前装备信息
    /// </summary>
    static void ReadLocalPlayerEquips()
    {
        //所有的新手装备加到装备栏位里
        ownedEquips = new List<int>();
        // Seeds every player's slots with the starter item ids from config, and adds each starter
        // id to the owned set once.
        for (int i = 0; i < playerCount; i++)
        {
            curEquipsIds[i] = new int[equipTypeCount];
            for (int j = 0; j < equipTypeCount; j++)
            {
                curEquipsIds[i][j] = equipConfData.newPlayerEquipId[j];
                if (ownedEquips.IndexOf(equipConfData.newPlayerEquipId[j]) < 0)
                {
                    ownedEquips.Add(equipConfData.newPlayerEquipId[j]);
                }
            }
        }

        //玩家获得装备存储
        string prefsOwnKey = "OwnedEquipIds";
        // A saved owned list is merged over the starters with duplicates skipped. When nothing is
        // saved yet, the starter set is written out.
        List<int> ownedEquipIds = PlayerPrefsX.GetIntList(prefsOwnKey);

        if (ownedEquipIds.Count != 0)
        {
            for (int j = 0; j < ownedEquipIds.Count; j++)
            {
                if (ownedEquips.IndexOf(ownedEquipIds[j]) < 0)
                {
                    ownedEquips.Add(ownedEquipIds[j]);
                }
            }
        }
        else
        {
            PlayerPrefsX.SetIntList(prefsOwnKey, ownedEquips);
        }

        //玩家当前穿戴的装备
        for (int i = 1; i <= playerCount; i++)
        {
            // Keys use 1-based player numbers, such as PlayerEquipIds1, matching curPlayerIndex +
            // 1 in SetCurEquipId. A saved array overwrites the slots in order; an empty one causes
            // the starter defaults to be saved.
            string prefspc = "PlayerEquipIds" + i;
            int[] ids = PlayerPrefsX.GetIntArray(prefspc);
            if (ids.Length != 0)
            {
                for (int j = 0; j < ids.Length; j++)
                    curEquipsIds[i - 1][j] = ids[j];
            }
            else
            {
                PlayerPrefsX.SetIntArray(prefspc, curEquipsIds[i - 1]);
            }
        }
    }

    /// <summary>
    /// 按装备类型给装备分组
    /// </summary>
    static void GroupEquipByType()
    {
        //按类型分组
        equipGrpByType = new List<List<int>>();
        // The display lists start with the same contents as equipGrpByType, and only they are
        // reordered later.
        equipGrpByTypeShow = new List<List<int>>();
        SpecEquipList = new List<int>();
        prizeEquipGrp = new List<List<int>>();
        // One list per type is created for both the actual and the display grouping.
        for (int i = 0; i < EquipDataManager.equipTypeCount; i++)
        {
            List<int> grp = new List<int>();
            equipGrpByType.Add(grp);
            List<int> grpShow = new List<int>();
            equipGrpByTypeShow.Add(grpShow);
        }
        // Five star groups: star 1..5 goes to index star - 1, and items with any other star value
        // join no group.
        for (int i = 0, count = 5; i < count; i++)
        {
            List<int> grp = new List<int>();
            prizeEquipGrp.Add(grp);
        }

        List<EquipData> equipDataList = equipConfData.equipDataList;

        for (int i = 0; i < equipDataList.Count; i++)
        {
            // Items are appended in config order, and type is 1-based.
            equipGrpByType[(int)equipDataList[i].type - 1].Add(equipDataList[i].id);
            equipGrpByTypeShow[(int)equipDataList[i].type - 1].Add(equipDataList[i].id);
            if (equipDataList[i].star > 0 && equipDataList[i].star <= 5)
            {
                prizeEquipGrp[equipDataList[i].star - 1].Add(equipDataList[i].id);
            }
            // An isSpec value of exactly 1 marks a special item.
            if (equipDataList[i].isSpec == 1)
            {
                SpecEquipList.Add(equipDataList[i].id);
            }
        }
    }

    public static int GetSpecEquipCount()
    {
        return SpecEquipList.Count;
    }

    /// <summary>
    /// An out-of-range index returns 0 instead of reading the list.
    /// </summary>
    public static int GetSpecEquip(int index)
    {
        if (index < 0 || index > SpecEquipList.Count - 1)
        {
            return 0;
        }
        return SpecEquipList[index];      
    }

    public static int GetPrizeStarGrpCount() 
    {
        return prizeEquipGrp.Count;
    }

    /// <summary>
    /// A group index outside the list falls back to the count of group 0.
    /// </summary>
    public static int GetPrizeStarEquipCount(int grpIndex)    
    {
        if (grpIndex >= prizeEquipGrp.Count || grpIndex < 0)
        {
            return prizeEquipGrp[0].Count;
        }
        return prizeEquipGrp[grpIndex].Count;
    }

    /// <summary>
    /// A bad group index resets both indices to 0, and a bad item index inside a valid group resets
    /// the item index to 0. Examples: (7, 3) reads group 0 item 0, and (2, 99) reads group 2 item
    /// 0.
    /// </summary>
    public static int GetPrizeEquip(int grpIndex, int index)
    {
        int iGrp = grpIndex;
        int iEquip = index;
        if (grpIndex >= prizeEquipGrp.Count || grpIndex < 0)
        {
            iGrp = 0;
            iEquip = 0;
        }
        if (iEquip < 0 || iEquip > prizeEquipGrp[iGrp].Count-1)
        {
            iEquip = 0;
        }
        return prizeEquipGrp[iGrp][iEquip];
    }

    /// <summary>
    /// Restores the saved recommendations and pads both per-type lists to equipTypeCount entries:
    /// missing statuses become invalid and missing ids become -1. It may then rebuild the daily
    /// set, and after that it resolves expired trials.
    /// </summary>
    static void LoadRecommendedEquip()
    {
        recommendedDate = PlayerPrefs.GetString("recommendedDate", string.Empty);
        recommendedEquips = PlayerPrefsX.GetIntList("recommendedEquips");
        List<int> intEquipStatus = PlayerPrefsX.GetIntList("recommendedStatus");

        equipRecomStatus = new List<EquipRecomStatus>();
        for (int i = 0; i < EquipDataManager.equipTypeCount; i++)
        {
            if (i > intEquipStatus.Count - 1)
            {
                equipRecomStatus.Add(EquipRecomStatus.invalid);                
            }
            else
            {
                equipRecomStatus.Add((EquipRecomStatus)intEquipStatus[i]);
            }
            if (i > recommendedEquips.Count-1)
            {
                recommendedEquips.Add(-1);                
            }
        }        

        // The refresh runs before AdjustRecomendStatus because RefreshRecommended resets every
        // status to noUse, which would overwrite an expired status set first.
        CheckRefreshRecommended();
        AdjustRecomendStatus();
    }

    /// <summary>
    /// For each type whose trial timer needs refreshing and has expired, both judged by CDManager,
    /// marks the status expired and puts the best owned item back in the slot, saving it. The .id
    /// read relies on an owned item of that type existing.
    /// </summary>
    static void AdjustRecomendStatus() 
    {
        for(int i=1;i<= EquipDataManager.equipTypeCount; i++)
        {
            EquipType type = (EquipType)i;
            if (CDManager.IsNeedRefreshEquipTryTime(type)
                && CDManager.IsEquipTryExpire(type))
            {
                //恢复状态
                ChangeRecommandStatus(type, EquipRecomStatus.expired);

                //恢复装备
                int bestId = GetBestOwnedEquip(type).id;
                SetCurEquipId(type, bestId, true);
            }
        }
    }

    /// <summary>
    /// A rebuild happens only when CDManager reports that a day change has passed since
    /// recommendedDate.
    /// </summary>
    static void CheckRefreshRecommended()
    {
        bool isNeedRefresh = CDManager.IsDayRefresh(recommendedDate);
        if (isNeedRefresh)
        {
            RefreshRecommended();
        }
    }

    /// <summary>
    /// An item can be recommended only when it is priced in diamonds above 200; exactly 200, or any
    /// other currency, fails.
    /// </summary>
    static bool IsEquipCouldRecommended(EquipData curEquip)
    {
        if (curEquip.currency == CurrencyType.diamond && curEquip.price > 200)
        {
            return true;
        }
        else
        {
            return false;
        }        
    }

    /// <summary>
    /// Appends one id to recommendedEquips rather than setting a slot. The id is a random pick
    /// among non-special, recommendable items of the type whose id is above the best owned id, or
    /// -1 when there are none or no item of the type is owned. RefreshRecommended clears the list
    /// and visits types in order, so the append lands at index type - 1.
    /// </summary>
    static void RandomRecommendedByType(EquipType type)
    {
        List<int> equipIdGrp = GetEquipsByGrpType(type);

        EquipData currEquip = GetBestOwnedEquip(type);
        if (currEquip == null)
        {
            Debug.LogWarning("not found best equip in type:" + type);
            recommendedEquips.Add(-1);
            return;
        }
           
        List<int> filterEquip = new List<int>();
        //获取高于装备列表（剔除特别装备和钻石低于200的)
        for (int i=0;i< equipIdGrp.Count;i++)
        {
            EquipData dataTemp = GetEquipData(equipIdGrp[i]);
            if (dataTemp.isSpec == 1)
            {
                continue;
            }
            if (IsEquipCouldRecommended(dataTemp) && currEquip.id < dataTemp.id)
            {
                filterEquip.Add(dataTemp.id);
            }
        }

        if (filterEquip.Count > 0)
        {
            // The int overload of Range excludes its max, so the pick is uniform over 0..Count-1.
            int iRandom = UnityEngine.Random.Range(0, filterEquip.Count);
            recommendedEquips.Add(filterEquip[iRandom]);
        }
        else
        {
            recommendedEquips.Add(-1);
        }
    }

    /// <summary>
    /// Like RandomRecommendedByType, but it appends the first threshold item in group order whose
    /// id is above the best owned id, with no randomness and no currency filter, and appends -1
    /// otherwise.
    /// </summary>
    static void SpecifyRecommendedByType(EquipType type)
    {
        List<int> equipIdGrp = GetEquipsByGrpType(type);

        EquipData currEquip = GetBestOwnedEquip(type);
        if (currEquip == null)
        {
            Debug.LogWarning("not found best equip in type:" + type);
            recommendedEquips.Add(-1);
            return;
        }

        //找是否有特定装备
        bool hasThreshold = false;

        for (int i = 0; i < equipIdGrp.Count; i++)
        {
            EquipData dataTemp = GetEquipData(equipIdGrp[i]);
            if (dataTemp.isThreshold == 1 && currEquip.id < dataTemp.id)
            {
                recommendedEquips.Add(dataTemp.id);
                hasThreshold = true;
                break;
            }
        }

        if (!hasThreshold)
        {
            recommendedEquips.Add(-1);
        }
    }

    /// <summary>
    /// Gear and sight always get -1, while arrow and bow get a random pick. Each type visited must
    /// append exactly one entry so the list stays aligned with type slots.
    /// </summary>
    static void RefreshRecommendedType(EquipType type)
    {
        if (type == EquipType.gear || type == EquipType.sight)
        {
            recommendedEquips.Add(-1);
            return;
        }
        else if (type == EquipType.arrow)
        {
            RandomRecommendedByType(type);
            return;
        }
        else if(type == EquipType.bow)
        {
            RandomRecommendedByType(type);
        }
    }
    /// <summary>
    /// Rebuilds every recommendation, resets all statuses to noUse, and saves ids, statuses and the
    /// current time. PlayerPrefs.Save then writes the prefs out immediately.
    /// </summary>
    static void RefreshRecommended()
    {
        recommendedEquips.Clear();
        equipRecomStatus.Clear();
        List<int> equipIntStatus = new List<int>();
        for (int i = 1; i <= EquipDataManager.equipTypeCount; i++)
        {
            RefreshRecommendedType((EquipType)i);
            equipRecomStatus.Add(EquipRecomStatus.noUse);
            equipIntStatus.Add((int)EquipRecomStatus.noUse);
        }

        PlayerPrefsX.SetIntList("recommendedEquips", recommendedEquips);
        PlayerPrefsX.SetIntList("recommendedStatus", equipIntStatus);

        // Local time in default ToString text, stored for the daily check in
        // CheckRefreshRecommended.
        recommendedDate = System.DateTime.Now.ToString();
        PlayerPrefs.SetString("recommendedDate", recommendedDate);
        PlayerPrefs.Save();        
    }

    /// <summary>
    /// Builds one push entry for each item whose levpush is above 0, pairing that player level with
    /// the item id.
    /// </summary>
    static void ResetLevPushEquip()
    {
        levPushDatas = new List<LevPushData>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            if (equipConfData.equipDataList[i].levpush > 0)
            {
                LevPushData levPushData = new LevPushData();                
                levPushData.lev = equipConfData.equipDataList[i].levpush;
                levPushData.equipId = equipConfData.equipDataList[i].id;
                levPushDatas.Add(levPushData);
            }
        }
    }

    /// <summary>
    /// Returns the first entry, in config order, whose level equals lev, or null when no item is
    /// pushed at that level.
    /// </summary>
    public static LevPushData GetEquipLevPushData(int lev)
    {
        foreach (LevPushData levPushData in levPushDatas)
        {
            if (levPushData.lev == lev)                
            {
                return levPushData;
            }            
        }
        return null;
     } 

    /// <summary>
    /// 获得玩家拥有的质量最好的装备
    /// </summary>
    public static EquipData GetBestOwnedEquip(EquipType type)
    {
        int index = -1;
        EquipData maxEquip = null;
        // The first owned item of the type is taken even if it is special; later ones replace it
        // only when they are non-special and have a higher id. Example: owned bows [2, 5, 4], none
        // special, gives 2, then 5, and 4 is skipped, so 5 is returned. The result is null when no
        // item of the type is owned.
        for (int i = 0; i < ownedEquips.Count; i++)
        {
            EquipData equipData = GetEquipData(ownedEquips[i]);
            if (equipData.type == type)
            {
                if (index == -1)
                {
                    index = equipData.id;
                    maxEquip = equipData;
                }
                else if (equipData.id > maxEquip.id && equipData.isSpec == 0)
                {
                    index = equipData.id;
                    maxEquip = equipData;
                }
            }
        }
        return maxEquip;
    }

    /// <summary>
    /// 按装备类型取装备ID数组
    /// </summary>
    public static List<int> GetEquipsByGrpType(EquipType type)
    {
        // Returns the live grouping list, not a copy, so changes the caller makes to it alter the
        // grouping.
        return equipGrpByType[(int)type - 1];
    }
      
    /// <summary>
    /// 获得装备的静态数据通过装备id
    /// </summary>
    public static EquipData GetEquipData(int id)
    {
        // Ids are 1-based list positions, so id 0 or an id above the item count is out of range.
        return equipConfData.equipDataList[id - 1];        
    }

    /// <summary>
    /// 获得装备总数
    /// </summary>
    public static int GetEquipTotalCount()
    {
        return equipConfData.equipDataList.Count;
    }

    /// <summary>
    /// 获得属性类型名
    /// </summary>
    public static string GetPropName(int type)
    {
        // Property types are 1-based, so the name is read at index type - 1.
        return propTypeDataList[type - 1].name;
    }

    /// <summary>
    /// 获得属性类型数据
    /// </summary>
    public static PropTypeData GetPropTypeData(int type)
    {
        return propTypeDataList[type - 1];
    }

    /// <summary>
    /// 是否拥有该装备
    /// </summary>
    public static bool IsOwnedEquip(int id)
    {
        if (ownedEquips.IndexOf(id) >= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A new id is added, the whole owned list is saved, and the id is marked new; an id that is
    /// already owned causes no change.
    /// </summary>
    public static void ObtainEquip(int equipId)
    {
        if (ownedEquips.IndexOf(equipId) < 0)
        {
            ownedEquips.Add(equipId);
            PlayerPrefsX.SetIntList("OwnedEquipIds", ownedEquips);
            AddNewEquips(equipId);
        }
    }    

    /// <summary>
    /// 获得玩家当前穿戴的制定类型的装备Id
    /// </summary>
    public static int GetCurEquipId(EquipType equipType)
    {
        return curEquipsIds[curPlayerIndex][(int)equipType - 1];        
    }

    /// <summary>
    /// The slot is always updated in memory, but it is written to prefs only when isSave is true,
    /// under the same key that ReadLocalPlayerEquips reads.
    /// </summary>
    public static void SetCurEquipId(EquipType equipType, int equipId, bool isSave=true)
    {
        curEquipsIds[curPlayerIndex][(int)equipType - 1] = equipId;
        if (isSave)
        {
            int tmpCurPlayerIndex = curPlayerIndex + 1;
            string prefspc = "PlayerEquipIds" + tmpCurPlayerIndex;
            PlayerPrefsX.SetIntArray(prefspc, curEquipsIds[curPlayerIndex]);
        }       
    }

    public static int GetOpponentEquipId(EquipType equipType)
    {
        return opponentEquipsIds[(int)equipType - 1];
    }

    /// <summary>
    /// The slot must have been set through SetOpponentEquipId first, because an unset slot holds 0
    /// and would index position -1.
    /// </summary>
    public static EquipData GetOpponentEquipData(EquipType equipType) 
    {
        return equipConfData.equipDataList[opponentEquipsIds[(int)equipType-1] - 1]; 
    }

    public static void SetOpponentEquipId(EquipType equipType, int equipId) 
    {
        opponentEquipsIds[(int)equipType - 1] = equipId;
    }
               
    /// <summary>
    /// 获得制定玩家当前穿戴的制定类型的装备数据
    /// </summary>
    public static EquipData GetCurEquipData(EquipType equipType)
    {
        int equipId = curEquipsIds[curPlayerIndex][(int)equipType - 1];
        return equipConfData.equipDataList[equipId - 1];
    }

    /// <summary>
    /// 获得装备属性量
    /// </summary>
    public static float GetEquipPropData(EquipData equipData, PropType propType, int index = 0)
    {
        // Finds the item's level for propType, then reads that level's row of the property type's
        // table, so level 1 maps to row 0. It returns effectData for index 0 and effectData2 for
        // any other index. Example: level 3 reads levelDataList[2].effectData. An item without the
        // property, or with level 0, gives 0.
        int equipLev = 0;
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            if ((int)propType == equipData.levelDataList[i].propType)
            {
                equipLev = equipData.levelDataList[i].level;
                break;
            }
        }
        if (equipLev == 0)
        {            
            return 0;
        }
        if (index == 0)
        {            
            return propTypeDataList[(int)propType - 1].levelDataList[equipLev - 1].effectData;
        }
        else
        {            
            return propTypeDataList[(int)propType - 1].levelDataList[equipLev - 1].effectData2;
        }
    }

    /// <summary>
    /// 设置装备属性量
    /// </summary>
    public static void SetEquipPropData(EquipData equipData, PropType propType, float data, int index = 0)
    {
        // Writes into the shared property table row, not into the item, so every item at that
        // level of that property reads the new value. A level above the table size is clamped to
        // the last row, and an item without the property changes nothing.
        int equipLev = 0;
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            if ((int)propType == equipData.levelDataList[i].propType)
            {
                equipLev = equipData.levelDataList[i].level;
                break;
            }
        }
        if (equipLev == 0)
        {
            return;
        }
        if (equipLev > propTypeDataList[(int)propType - 1].levelDataList.Count)
        {
            equipLev = propTypeDataList[(int)propType - 1].levelDataList.Count;
        }
        if (index == 0)
        {
            propTypeDataList[(int)propType - 1].levelDataList[equipLev - 1].effectData = data;
        }
        else
        {
            propTypeDataList[(int)propType - 1].levelDataList[equipLev - 1].effectData2 = data;
        }
    }    

    /// <summary>
    /// Reorders the display list in place: the recommended id goes first, then owned items in their
    /// existing order, then unowned ones in their existing order. iBetter marks the next unsorted
    /// position. Moving an unowned item to the end does not advance iBetter, and the loop runs the
    /// original Count times, so each item is visited once.
    /// </summary>
    public static void RefreshGrpShowData(EquipType type)    
    {
        List<int> grp = equipGrpByTypeShow[(int)type - 1];
        int temp = 0;
        int i = 0;
        int iBetter = 0;
        int count = grp.Count;
        int recommendedId = recommendedEquips[(int)type-1];
        // Example: [1,2,3,4] with owned {1,3} and recommended 4. Item 1 is owned, so the cursor
        // moves to 1. Item 2 is unowned and goes to the end, giving [1,3,4,2]. Item 3 is owned, so
        // the cursor moves to 2. Item 4 moves to the front, giving [4,1,3,2].
        for (; i < count; i++)
        {
            if (recommendedId == grp[iBetter])
            {
                temp = recommendedId;
                grp.Remove(recommendedId);
                grp.Insert(0, temp);
                iBetter++;
            }
            else if (!IsOwnedEquip(grp[iBetter]))
            {
                temp = grp[iBetter];
                grp.Remove(temp);
                grp.Add(temp);                
            }
            else
            {
                iBetter++;
            }
        }
    }

    /// <summary>
    /// Places the bought item first, then reinserts the recommendation it displaced, so the former
    /// front slot is no longer reserved.
    /// </summary>
    public static void RefreshGrpAfteBetterRecommand(EquipData equipData, EquipData recommandData)
    {
        RefreshGrpAfterBuy(equipData);
        RefreshGrpWhenDislodgeRecommand(recommandData);
    }

    /// <summary>
    /// Removes the former recommended id and reinserts it just before the first unowned item with a
    /// higher id, or at the end if there is none. Example: [9,1,3,8,10] with owned {1,3} and former
    /// recommendation 9 becomes [1,3,8,10], then 9 goes before 10, giving [1,3,8,9,10].
    /// </summary>
    public static void RefreshGrpWhenDislodgeRecommand(EquipData recommandData) 
    {
        List<int> grp = equipGrpByTypeShow[(int)recommandData.type - 1];
        grp.Remove(recommandData.id);
       
        int actualId = 0;
        int i = 0;
        for (int count = grp.Count; i < count; i++)
        {
            actualId = grp[i];
            if (!IsOwnedEquip(actualId) && actualId > recommandData.id)
            {
                break;
            }
        }

        grp.Insert(i, recommandData.id);        
    }

    public static void RefreshGrpAfterBuy(EquipData equipData)
    {
        List<int> grp = equipGrpByTypeShow[(int)equipData.type - 1];
      
        int temp = 0;
        int j = 0;
        int needRemove = equipData.id;
        int noBegin = 0;
        int recommended = recommendedEquips[(int)equipData.type-1];
        
        // Slot 0 is kept for the recommendation only when the type is neither gear nor sight and a
        // recommendation is set, so the scan below starts after it.
        if (equipData.type != EquipType.gear && equipData.type != EquipType.sight
            && recommended != -1)
        {
            noBegin = 1;
        }

        grp.Remove(needRemove);

        // Buying the recommended item itself clears the recommendation, and the scan starts at 0
        // because there is no longer a front slot to skip.
        if (needRemove == recommended)
        {
            DislodgeRecommended(equipData);
            noBegin = 0;
        }

        j = noBegin;
        // Expects the bought id to be in ownedEquips already. The scan stops at the first unowned
        // item or at the first owned id higher than the bought one. Example: [7,1,3,5,2] with
        // recommendation 7 and owned {1,3,5}, buying 4, stops at 5 and gives [7,1,3,4,5,2].
        for (int count = grp.Count; j < count; j++)
        {
            temp = grp[j];
            if (!IsOwnedEquip(temp))
            {
                break;
            }
            if (temp > needRemove)
            {
                break;
            }
        }        
        grp.Insert(j, needRemove);        
    }

    /// <summary>
    /// Only the id is set to -1 and saved; the recommendation status is left unchanged.
    /// </summary>
    public static void DislodgeRecommended(EquipData equipData) 
    {
        recommendedEquips[(int)equipData.type - 1] = -1;
        PlayerPrefsX.SetIntList("recommendedEquips", recommendedEquips);
    }

    public static List<int> GetEquipGrpShow(EquipType type)
    {
        return equipGrpByTypeShow[(int)type - 1];
    }
    
    /// <summary>
    /// Type values above equipTypeCount are rejected with an error log. Each change rewrites the
    /// whole status list to prefs as ints.
    /// </summary>
    public static void ChangeRecommandStatus(EquipType type, EquipRecomStatus status) 
    {
        if ((int)type > EquipDataManager.equipTypeCount)
        {
            Debug.LogError("ChangeRecommandStatus failed, type=" + type);
            return;
        }
        equipRecomStatus[(int)type - 1] = status;
        List<int> equipIntStatus = new List<int>();
        for (int i = 0; i < EquipDataManager.equipTypeCount; i++)
        {            
            equipIntStatus.Add((int)equipRecomStatus[i]);
        }        
        PlayerPrefsX.SetIntList("recommendedStatus", equipIntStatus);
    }

    public static EquipRecomStatus GetRecommandStatus(EquipType type)
    {
        if ((int)type > EquipDataManager.equipTypeCount)
        {
            Debug.LogError("GetRecommandStatus failed, type=" + type);
            return EquipRecomStatus.invalid;
        }
        return equipRecomStatus[(int)type - 1];
    }

    /// <summary>
    /// Returns null when the slot holds -1, otherwise the config data for the recommended id.
    /// </summary>
    public static EquipData GetRecommendEquip(EquipType type)
    {
        int equipId = recommendedEquips[(int)type - 1];
        if (equipId == -1)
        {
            return null;
        }
        return GetEquipData(equipId);
    }    

    /// <summary>
    /// Returns -1 when the id is not in the type's display list.
    /// </summary>
    public static int GetEquipShowIndex(EquipType type, int equipId) 
    {
        List<int> grp = GetEquipGrpShow(type);
        return grp.IndexOf(equipId);
    }

    /// <summary>
    /// The recommendation is read before ObtainEquip changes ownership. The item is owned and
    /// equipped. If its id is above the recommended id, the recommendation is cleared and both
    /// items are re-placed. An equal or lower id goes through RefreshGrpAfterBuy, which also clears
    /// the recommendation when the bought item is exactly it. Example: with recommendation 12,
    /// buying 15 displaces it, and buying 12 clears it inside RefreshGrpAfterBuy.
    /// </summary>
    public static void ObtainNewEquip(EquipData equipData) 
    {
        EquipData curData = GetRecommendEquip(equipData.type);
        ObtainEquip(equipData.id);        
        SetCurEquipId(equipData.type, equipData.id);
        if (curData != null)
        {
            if (equipData.id > curData.id)
            {                
                DislodgeRecommended(curData);
                RefreshGrpAfteBetterRecommand(equipData, curData);
            }
            else
            {
                RefreshGrpAfterBuy(equipData);
            }
        }
        else
        {
            RefreshGrpAfterBuy(equipData);
        }
    }

    /// <summary>
    /// Same as ObtainNewEquip but without equipping, and a special item never displaces the
    /// recommendation.
    /// </summary>
    public static void ObtainNewEquipNoequip(EquipData equipData)
    {
        EquipData curData = GetRecommendEquip(equipData.type);
        ObtainEquip(equipData.id);

        if (curData != null)
        {
            if (equipData.id > curData.id && equipData.isSpec != 1)
            {
                DislodgeRecommended(curData);
                RefreshGrpAfteBetterRecommand(equipData, curData);
            }
            else
            {
                RefreshGrpAfterBuy(equipData);
            }
        }
        else
        {
            RefreshGrpAfterBuy(equipData);
        }
    }

    /// <summary>
    /// Stability shows a truncated level, so 3.7 gives "lev.3". Wind resistance shows the
    /// reduction, so 0.75 gives "-25%". Zoom ceils the amount before scaling, so 1.2 gives 55 + 2 *
    /// 8 and "+71m". Any other type shows a percent, so 0.5 gives "+50%".
    /// </summary>
    public static string GetPropDataDesc(PropType propType, float propAddtion) 
    {
        if (propType == PropType.stability)
        {
            int lev = (int)propAddtion;
            return "lev." + lev.ToString();
        }
        else if (propType == PropType.windResistance)
        {
            int num = Mathf.CeilToInt((1f - propAddtion) * 100f);            
            return "-" + num.ToString() + "%";
        }
        else if (propType == PropType.zoomin)
        {
            int dis = 55 + Mathf.CeilToInt(propAddtion) * 8;
            return "+" + dis + "m";
        }

        int intData = (int)(propAddtion * 100);
        return "+" + intData.ToString() + "%";
    }

    /// <summary>
    /// When a trial is active, puts the best owned item of the trial item's type back into its
    /// slot, saving it, and then clears the trial state.
    /// </summary>
    public static void CheckIsTryOnce() 
    {
        if (isTryOnce)
        {
            EquipData tmpEquipData = GetEquipData(tryOnceId);
            EquipData bestEquipData = GetBestOwnedEquip(tmpEquipData.type);
            SetCurEquipId(tmpEquipData.type, bestEquipData.id);
            isTryOnce = false;
            tryOnceId = -1;
        }
    }

    /// <summary>
    /// Only records the trial; equipping the item is left to the caller.
    /// </summary>
    public static void TryOnce(int equipId) 
    {
        isTryOnce = true;
        tryOnceId = equipId;
    }

    /// <summary>
    /// Returns a multiplier of 1 plus the property amount: bounds comes from the worn arrow and
    /// skill from the worn sight, so a bounds amount of 0.2 gives 1.2. Every other type gives 1.
    /// </summary>
    public static float GetPropAdd(PropType type)
    {
        if (type == PropType.bounds)
        {
            return 1f + GetEquipPropData(GetCurEquipData(EquipType.arrow), PropType.bounds);
        }
        if (type == PropType.skill)
        {
            return 1f + GetEquipPropData(GetCurEquipData(EquipType.sight), PropType.skill);
        }
        return 1f;
    }

    /// <summary>
    /// Only stability counts as hidden.
    /// </summary>
    public static bool IsHidproperty(PropType type)
    {
        if (type == PropType.stability)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Power needed per distance band: up to 20, 25, 30, 35, 40, then beyond. Example: distance 27
    /// falls in the up-to-30 band and gives 2.25. IsPowerEnough and GetEquipPowerLimit use the same
    /// band edges.
    /// </summary>
    public static float GetPowerLimit(float distance)
    {
        if (distance <= 20f)
        {
            return 1f;
        }
        if (distance <= 25f)
        {
            return 1.75f;
        }
        if (distance <= 30f)
        {
            return 2.25f;
        }
        if (distance <= 35f)
        {
            return 2.75f;
        }
        if (distance <= 40f)
        {
            return 3.2f;
        }
        return 4f;
    }

    /// <summary>
    /// Each band's strength requirement is GetPowerLimit minus 1 (0.75, 1.25, 1.75, 2.2, 3), in
    /// line with a 1 + strength multiplier. A bow with removePowerLimit always passes, as does any
    /// distance up to 20. Example: distance 33 with strength 1.5 needs 1.75, so the result is
    /// false.
    /// </summary>
    public static bool IsPowerEnough(float distance)
    {
        EquipData bow = GetCurEquipData(EquipType.bow);
        if (bow.chrct == EquipCharacteristic.removePowerLimit)
        {
            return true;
        }
        float realStrength = GetEquipPropData(bow, PropType.strength);
        if (distance <= 20f)
        {
            return true;
        }
        else if (distance <= 25f)
        {
            if (realStrength >= 0.75f)
            {
                return true;
            }
        }
        else if (distance <= 30f)
        {
            if (realStrength >= 1.25f)
            {
                return true;
            }
        }
        else if (distance <= 35f)
        {
            if (realStrength >= 1.75f)
            {
                return true;
            }
        }
        else if (distance <= 40f)
        {
            if (realStrength >= 2.2f)
            {
                return true;
            }
        }
        else if (realStrength >= 3f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Integer limit per band, on the same band edges as GetPowerLimit; distance 33 gives 18.
    /// </summary>
    public static int GetEquipPowerLimit(float distance)
    {
        if (distance <= 20f)
        {
            return 1;
        }
        if (distance <= 25f)
        {
            return 6;
        }
        if (distance <= 30f)
        {
            return 16;
        }
        if (distance <= 35f)
        {
            return 18;
        }
        if (distance <= 40f)
        {
            return 21;
        }
        return 26;
    }

    /// <summary>
    /// Returns the first threshold item in group order whose id is above the best owned id, or
    /// null. When no item of the type is owned, it also appends -1 to recommendedEquips.
    /// </summary>
    private static EquipData GeneralPushEquip1(EquipType type)
    {
        List<int> equipIdGrp = GetEquipsByGrpType(type);

        EquipData currEquip = GetBestOwnedEquip(type);
        if (currEquip == null)
        {
            Debug.LogWarning("not found best equip in type:" + type);
            recommendedEquips.Add(-1);
            return null;
        }

        for (int i = 0; i < equipIdGrp.Count; i++)
        {
            EquipData dataTemp = GetEquipData(equipIdGrp[i]);
            if (dataTemp.isThreshold == 1 && currEquip.id < dataTemp.id)
            {                
                return dataTemp;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a random threshold item whose id is above the best owned id of the type, or null
    /// when there is none. When no item of the type is owned, it also appends -1 to
    /// recommendedEquips.
    /// </summary>
    private static EquipData GeneralPushEquip(EquipType type)
    {
        List<int> equipIdGrp = GetEquipsByGrpType(type);

        EquipData currEquip = GetBestOwnedEquip(type);
        if (currEquip == null)
        {
            Debug.LogWarning("not found best equip in type:" + type);
            recommendedEquips.Add(-1);
            return null;
        }

        List<EquipData> filterEquip = new List<EquipData>();
        //获取高于装备列表
        for (int i = 0; i < equipIdGrp.Count; i++)
        {
            EquipData dataTemp = GetEquipData(equipIdGrp[i]);
            if (dataTemp.isThreshold == 1 && currEquip.id < dataTemp.id)
            {
                filterEquip.Add(dataTemp);
            }
        }

        if (filterEquip.Count == 0)
        {
            return null;
        }

        int iRandom = UnityEngine.Random.Range(0, filterEquip.Count);
        return filterEquip[iRandom];
    }

    /// <summary>
    /// Below level 10, types are tried in the fixed order bow, arrow, gear, sight. From level 10,
    /// one of bow, arrow or sight is tried at random, and the ordered search is used as a fallback
    /// when that gives null.
    /// </summary>
    public static EquipData GeneralPushEquip()
    {
        if (GameDataManager.lev < 10)
        {
            return GeneralPushEquipBeforeLev10();
        }

        EquipData rd = GeneralPushEquipAfterLev10();
        if (rd != null)
        {
            return rd;
        }
        return GeneralPushEquipBeforeLev10();
    }

    public static EquipData GeneralPushEquipBeforeLev10()
    {
        EquipData rd;
        rd = GeneralPushEquip(EquipType.bow);
        if (rd != null)
        {
            return rd;
        }

        rd = GeneralPushEquip(EquipType.arrow);
        if (rd != null)
        {
            return rd;
        }

        rd = GeneralPushEquip(EquipType.gear);
        if (rd != null)
        {
            return rd;
        }

        rd = GeneralPushEquip(EquipType.sight);
        if (rd != null)
        {
            return rd;
        }
        return null;
    }

    public static EquipData GeneralPushEquipAfterLev10()
    {
        // Range(0, 3) yields 0, 1 or 2, so each of the three types is picked with equal chance.
        int iRand = UnityEngine.Random.Range(0, 3);
        if (iRand == 0)
        {
            EquipData rd = GeneralPushEquip(EquipType.bow);
            if (rd != null)
            {
                return rd;
            }
        }
        else if (iRand == 1)
        {
            EquipData rd = GeneralPushEquip(EquipType.arrow);
            if (rd != null)
            {
                return rd;
            }
        }
        else
        {
            EquipData rd = GeneralPushEquip(EquipType.sight);
            if (rd != null)
            {
                return rd;
            }
        }
        return null;
    }

    /// <summary>
    /// Same membership test as IsOwnedEquip.
    /// </summary>
    public static bool IsOwnedThisEquip(int equipid)
    {
        if (ownedEquips.IndexOf(equipid) < 0)
        {
            return false;
        }
        return true;
    }

    public static bool IsRecommendedEquip(EquipType type, int equipId)
    {
        EquipData recData = GetRecommendEquip(type);
        if (recData != null && recData.id == equipId)
        {
            return true;
        }
        return false;
    }

    #region 装备解锁模块
    /// <summary>
    /// Builds the unlock buckets indexed by each item's unlockCond value, then loads the saved
    /// newly-unlocked and new-item lists.
    /// </summary>
    static void LoadUnlockPercent()
    {
        equipGrpByUnlock = new List<List<int>>();
        for (int i = 0; i < unlockCondCount; i++)
        {
            equipGrpByUnlock.Add(new List<int>());
        }
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {            
            equipGrpByUnlock[(int)equipConfData.equipDataList[i].unlockCond].Add(
                equipConfData.equipDataList[i].id);

        }
        newUnlockEquips = PlayerPrefsX.GetIntList("newUnlockEquips");
        newEquips = PlayerPrefsX.GetIntList("newEquips");
    }

    /// <summary>
    /// Returns true for any condition other than none, miniGame included.
    /// </summary>
    public static bool IsFreeUnlock(int equipId)
    {
        EquipData equipData = GetEquipData(equipId);
        if (equipData.unlockCond != EquipUnlockCond.none)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Like IsFreeUnlock, but miniGame also returns false.
    /// </summary>
    public static bool IsFreeTargetUnlock(int equipId)
    {
        EquipData equipData = GetEquipData(equipId);
        if (equipData.unlockCond != EquipUnlockCond.none && equipData.unlockCond != EquipUnlockCond.miniGame)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds the id only if absent, then saves the list.
    /// </summary>
    public static void AddNewUnlockEquips(int equipId) 
    {
        if (newUnlockEquips.IndexOf(equipId) < 0)
        {
            newUnlockEquips.Add(equipId);
            PlayerPrefsX.SetIntList("newUnlockEquips", newUnlockEquips);            
        }
    }

    /// <summary>
    /// Saves the list even when the id was not present.
    /// </summary>
    public static void RemoveNewUnlockEquips(int equipId)
    {
        newUnlockEquips.Remove(equipId);
        PlayerPrefsX.SetIntList("newUnlockEquips", newUnlockEquips);
    }

    public static void AddNewEquips(int equipId)
    {
        if (newEquips.IndexOf(equipId) < 0)
        {
            newEquips.Add(equipId);
            PlayerPrefsX.SetIntList("newEquips", newEquips);
        }
    }

    public static void RemoveNewEquips(int equipId)
    {
        newEquips.Remove(equipId);
        PlayerPrefsX.SetIntList("newEquips", newEquips);
    }

    public static int GetNewEquipCount()
    {
        return newEquips.Count;
    }
    
    /// <summary>
    /// idx must be within 0..GetNewEquipCount()-1, because the list is read without a range check.
    /// </summary>
    public static EquipData GetNewEquipData(int idx)
    {
        return GetEquipData(newEquips[idx]);
    }

    public static bool IsInNewEquip(int equipId)
    {
        if (newEquips.Count > 0 
            && newEquips.IndexOf(equipId) >= 0)
        {            
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true if any item in the new list has the given type.
    /// </summary>
    public static bool IsTypeInNewEquip(EquipType type) 
    {
        for (int i=0;i< newEquips.Count; i++)
        {
            if (GetEquipData(newEquips[i]).type == type)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsInNewUnlockEquips(int equipId)
    {
        if (newUnlockEquips.IndexOf(equipId) >= 0)
        {            
            return true;
        }
        return false;
    }

    public static int GetNewUnlockEquipId(int idx)
    {
        return newUnlockEquips[idx];
    }

    public static EquipData GetNewUnlockEquip(int idx)
    {
        return GetEquipData(GetNewUnlockEquipId(idx));        
    }

    public static int GetNewUnlockEquipsCount() 
    {
        return newUnlockEquips.Count;
    }

    /// <summary>
    /// Judges only the unowned items in the condition's bucket. Level, sign, video and multi-game
    /// gold unlocks do not grant the item, so those items stay unowned and are judged again on
    /// every call. AddNewUnlockEquips keeps the unlock list free of duplicates.
    /// </summary>
    public static void CheckHasUnlockedEquip(EquipUnlockCond cond) 
    {
        List<int> grp = equipGrpByUnlock[(int)cond];
        for (int i=0;i< grp.Count; i++)
        {
            if (!IsOwnedEquip(grp[i]))
            {
                JudgeEquipUnlock(grp[i]);
            }
        }
    }
    /// <summary>
    /// For level, sign-in, video and multi-game gold, grantOnUnlock is cleared, so a met condition
    /// only lists the item as newly unlocked and does not grant it. Every other met condition also
    /// grants and may equip the item.
    /// </summary>
    private static void JudgeEquipUnlock(int equipId) 
    {
        EquipData equipData = GetEquipData(equipId);
        bool isConditionMet = false;
        bool grantOnUnlock = true;

        // none and miniGame fall to the default branch, so they are never met here.
        switch (equipData.unlockCond)
        {
            case EquipUnlockCond.levup:
                if (GameDataManager.lev >= equipData.requied)
                {
                    isConditionMet = true;
                    grantOnUnlock = false;
                }
                break;
            case EquipUnlockCond.passChallenge:                
                if (MissionDataManager.GetFinishChallengeCount() >= equipData.requied)
                {
                    isConditionMet = true;
                }             
                break;
            case EquipUnlockCond.passTraining:
                if (GameDataManager.GetPassTrainingCount() >= equipData.requied)
                {
                    isConditionMet = true;
                }
                break;
            case EquipUnlockCond.passTrainingPerfect:
                if (GameDataManager.GetPerfectCount() >= equipData.requied)
                {
                    isConditionMet = true;
                }
                break;
            case EquipUnlockCond.sign:
                if (GameDataManager.signCount >= equipData.requied)
                {
                    isConditionMet = true;
                    grantOnUnlock = false;
                }
                break;
            case EquipUnlockCond.viewVedio:
                if (GameDataManager.videoCount >= equipData.requied)
                {
                    isConditionMet = true;
                    grantOnUnlock = false;
                }
                break;
            case EquipUnlockCond.winClassic:
                if (GameDataManager.classicWinCount >= equipData.requied)
                {
                    isConditionMet = true;
                }
                break;
            case EquipUnlockCond.winTime:
                if (GameDataManager.rushWinCount >= equipData.requied)
                {
                    isConditionMet = true;
                }               
                break;
            // Multi-game wins are counted as classic wins plus rush wins.
            case EquipUnlockCond.winMulti:              
                if (GameDataManager.classicWinCount + GameDataManager.rushWinCount >= equipData.requied)
                {
                    isConditionMet = true;
                }                
                break;
            case EquipUnlockCond.winMultiGold:                
                // Multi-game gold is the sum of gold won in time mode and in classic mode.
                if (GameDataManager.timeWinGold + GameDataManager.classicWinGold >= equipData.requied)
                {
                    isConditionMet = true;
                    grantOnUnlock = false;
                }                
                break;
            default:
                break;
        }        
        if (isConditionMet)
        {
            if (grantOnUnlock)
            {
                ReceiveNewEquip(equipId);
            }
            AddNewUnlockEquips(equipId);            
        }
    }

    /// <summary>
    /// The item is always owned afterward, but it is equipped only when its id is above the worn id
    /// of its type. Example: with 4 worn, receiving 6 equips it, while receiving 3 only adds it to
    /// the owned set.
    /// </summary>
    public static void ReceiveNewEquip(int equipId) 
    {
        EquipData equipData = GetEquipData(equipId);
        ObtainEquip(equipId);
        if (GetCurEquipId(equipData.type) < equipId)
        {            
            SetCurEquipId(equipData.type, equipId);
        }        
    }

    /// <summary>
    /// Returns the first level-up unlock in newUnlockEquips order, or -1 when there is none.
    /// </summary>
    public static int GetLevUnlockEquipId()
    {
        for (int i = 0; i < newUnlockEquips.Count; i++)
        {
            if (GetEquipData(newUnlockEquips[i]).unlockCond == EquipUnlockCond.levup)
            {
                return newUnlockEquips[i];
            }
        }
        return -1;
    }

    /// <summary>
    /// Uses singular words when requied is 1 and ends with " completed." when isComplete is true.
    /// Example: winClassic with requied 1 and isComplete true gives "Won classic 1 time completed."
    /// The perfect-training case returns the bare number, and the sign case ignores isComplete.
    /// </summary>
    public static string GetDescForUnlock(EquipData equipData, bool isComplete=false)
    {
        string posStr = ".";
        if (isComplete)
        {
            posStr = " completed.";
        }
        string timeStr = " times";
        string cStr = " challenges";
        if (equipData.requied == 1)
        {
            timeStr = " time";
            cStr = " challenge";
        }
        switch(equipData.unlockCond)
        {
            case EquipUnlockCond.miniGame:
                return "In mini game";                
            case EquipUnlockCond.levup:
                return "Upgrade your level to " + equipData.requied + posStr;                
            case EquipUnlockCond.passTraining:
                return "Pass training stage " + equipData.requied + posStr;                
            case EquipUnlockCond.passTrainingPerfect:
                return equipData.requied.ToString();     
            case EquipUnlockCond.passChallenge :
                return "Finish " + equipData.requied + cStr + posStr;                
            case EquipUnlockCond.winClassic:
                return "Won classic " + equipData.requied + timeStr + posStr;
            case EquipUnlockCond.winTime:
                return "Won time mode " + equipData.requied + timeStr + posStr;                
            case EquipUnlockCond.winMulti:
                return "Won multigame " + equipData.requied + timeStr + posStr;                
            case EquipUnlockCond.winMultiGold:
                return "Won gold " + equipData.requied + " in multigame" + posStr;                
            case EquipUnlockCond.viewVedio:
                return "View videos " + equipData.requied + timeStr + posStr;                
            case EquipUnlockCond.sign:
                return "Sign " + equipData.requied + " days.";                
        }
        return string.Empty;
    }

    /// <summary>
    /// Short label for each condition; perfect-training returns the bare requied number, and none
    /// gives an empty string.
    /// </summary>
    public static string GetSmplDescForUnlock(EquipData equipData)
    {
      
        switch (equipData.unlockCond)
        {
            case EquipUnlockCond.miniGame:
                return "In mini game";
            case EquipUnlockCond.levup:
                return "Upgrade level";
            case EquipUnlockCond.passTraining:
                return "Pass training";
            case EquipUnlockCond.passTrainingPerfect:
                return equipData.requied.ToString();
            case EquipUnlockCond.passChallenge:
                return "Finish challenges";
            case EquipUnlockCond.winClassic:
                return "Won classic";
            case EquipUnlockCond.winTime:
                return "Won timemode";
            case EquipUnlockCond.winMultiGold:
                return "Multigame gold";
            case EquipUnlockCond.winMulti:
                return "Won multigame";
            case EquipUnlockCond.viewVedio:
                return "View videos";
            case EquipUnlockCond.sign:
                return "Sign";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the raw progress count, the same quantity JudgeEquipUnlock compares with requied.
    /// none and miniGame give 0.
    /// </summary>
    public static int GetUnlockPercent(EquipUnlockCond cond)
    {        
        switch (cond)
        {            
            case EquipUnlockCond.levup:              
                return GameDataManager.lev;
            case EquipUnlockCond.passChallenge:
                return MissionDataManager.GetFinishChallengeCount();
            case EquipUnlockCond.passTraining:
                return GameDataManager.GetPassTrainingCount();
            case EquipUnlockCond.passTrainingPerfect:
                return GameDataManager.GetPerfectCount();
            case EquipUnlockCond.sign:
                return GameDataManager.signCount;
            case EquipUnlockCond.viewVedio:
                return GameDataManager.videoCount;
            case EquipUnlockCond.winClassic:
                return GameDataManager.classicWinCount;
            case EquipUnlockCond.winTime:
                return GameDataManager.rushWinCount;
            case EquipUnlockCond.winMulti:                
                return GameDataManager.classicWinCount + GameDataManager.rushWinCount;                
            case EquipUnlockCond.winMultiGold:
                return GameDataManager.classicWinGold + GameDataManager.timeWinGold;
        }
        return 0;
    }

    /// <summary>
    /// Four kinds of play condition map to description entries through DescManager, and perfect
    /// training shares the passTraining entry. Every other condition gives an empty string.
    /// </summary>
    public static string GetUnlockPlayDesc(EquipUnlockCond cond)
    {
        switch (cond)
        {            
            case EquipUnlockCond.passChallenge:
                return DescManager.ParseDescString("41");
            case EquipUnlockCond.passTraining:
            case EquipUnlockCond.passTrainingPerfect:
                return DescManager.ParseDescString("42");
            case EquipUnlockCond.winClassic:
                return DescManager.ParseDescString("43");
            case EquipUnlockCond.winTime:
                return DescManager.ParseDescString("44");
        }
        return string.Empty;
    }
    #endregion

    /// <summary>
    /// Any item that is not owned counts as buyable.
    /// </summary>
    public static bool IsEquipCanBuy(int equipId)
    {
        if (IsOwnedEquip(equipId))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true only for an item that is not owned and has an unlock condition other than none.
    /// </summary>
    public static bool IsEquipFree(int equipId)
    {
        if (IsOwnedEquip(equipId))
        {
            return false;
        }
        EquipData equipData = GetEquipData(equipId);
        if (equipData.unlockCond == EquipUnlockCond.none)
        {
            return false;
        }
        return true;
    }
        
    /// <summary>
    /// none and miniGame give an empty name, while level-up and sign share the upgrade border.
    /// </summary>
    public static string GetFreeUnlockBorderName(EquipUnlockCond cond)
    {
        string sName = string.Empty;
        switch(cond)
        {
            case EquipUnlockCond.passTraining:
            case EquipUnlockCond.passChallenge:
            case EquipUnlockCond.winClassic:
            case EquipUnlockCond.winTime:
                sName = EquipResPath.palEquipFreeForOneMode;
                break;
            case EquipUnlockCond.winMulti:
            case EquipUnlockCond.winMultiGold:
                sName = EquipResPath.palEquipFreeForMulti;
                break;
            case EquipUnlockCond.passTrainingPerfect:
                sName = EquipResPath.palEquipFreeForTraingCup;
                break;
            case EquipUnlockCond.viewVedio:
                sName = EquipResPath.palEquipFreeForVedio;
                break;
            case EquipUnlockCond.levup:
            case EquipUnlockCond.sign:
                sName = EquipResPath.palEquipFreeForUpgrade;                
                break;                
        }
        return sName;
    }

    /// <summary>
    /// A chrctCond of 11 is worded as bull's eye; any other value is worded as a ring score "or
    /// above". Example: addArrow with chrctCond 8 and effect 2 gives "Add 2 arrow when hit 8 or
    /// above in Single game."
    /// </summary>
    public static string GetChrctDesc(EquipData equipData)
    {
        switch (equipData.chrct)
        {
            case EquipCharacteristic.addArrow:
                if (equipData.chrctCond == 11)
                {
                    return "Add " + equipData.chrctEffect + " arrow when hit bull's eye in Single game.";
                }
                return "Add " + equipData.chrctEffect + " arrow when hit " + equipData.chrctCond + " or above in Single game.";                
            case EquipCharacteristic.addPoint:
                if (equipData.chrctCond == 11)
                {
                    return "Add " + equipData.chrctEffect + " points when hit bull's eye in training.";
                }
                return "Add " + equipData.chrctEffect + " points when hit " + equipData.chrctCond + " or above in training.";
            case EquipCharacteristic.addTime:
                if (equipData.chrctCond == 11)
                {
                    return "Add " + equipData.chrctEffect + " seconds when hit bull's eye in challenge.";
                }
                return "Add " + equipData.chrctEffect + " seconds when hit " + equipData.chrctCond + " or above in challenge.";                            
            case EquipCharacteristic.removePowerLimit:
                return "Remove power limit.";                
            case EquipCharacteristic.stopTarget:
                if (equipData.chrctCond == 11)
                {
                    return "Stop the target movement when hit bull's eye in Single game.";
                }
                return "Stop the target movement when hit " + equipData.chrctCond + " or above in single game.";                
            case EquipCharacteristic.improvedStability:
                return "Improved stability of your bow.";
            case EquipCharacteristic.moreBulleye:
                return "Use bull's eye prop once more in single game.";
        }
        return string.Empty;
    }

}

/// <summary>
/// Pairs a player level with the item pushed at that level; entries are built by ResetLevPushEquip
/// from config levpush values.
/// </summary>
public class LevPushData
{
    public int lev;
    public int equipId;    
}

/// <summary>
/// Values index equipGrpByUnlock directly, so they must stay below unlockCondCount.
/// </summary>
public enum EquipUnlockCond
{
    none = 0,
    miniGame = 1,
    levup = 2,
    passTraining = 3,
    passTrainingPerfect = 4,
    passChallenge = 5,
    winClassic = 6,
    winTime = 7,
    winMulti = 8,
    winMultiGold = 9,
    viewVedio = 10,
    sign = 11,    
}

/// <summary>
/// Resource paths returned by GetFreeUnlockBorderName for each group of unlock conditions.
/// </summary>
static class EquipResPath 
{
    public const string palEquipFreeForOneMode = "EquipShop/palEquipFreeForOneMode";
    public const string palEquipFreeForMulti = "EquipShop/palEquipFreeForMulti";
    public const string palEquipFreeForTraingCup = "EquipShop/palEquipFreeForTraingCup";
    public const string palEquipFreeForVedio = "EquipShop/palEquipFreeForVedio";
    public const string palEquipFreeForUpgrade = "EquipShop/palEquipFreeForUpgrade";
}

/// <summary>
/// Trial modes for the shop; shopTryType starts as once.
/// </summary>
public enum EquipTryType
{
    once,
    permanent,
}
