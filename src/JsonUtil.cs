/*
 * Loads JSON text assets from Resources/config with LitJson and turns them into the game's config
 * types by reflection. ToObject recurses on the target type: numbers, bools, strings, enums by
 * name, Vector3 from a three-element array, generic lists item by item, and any other class field
 * by field on a fresh instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// Reads the config files under Resources/config. Objects map onto the public fields of the
/// target class by name; enums are given by name, vectors as [x,y,z].
/// </summary>
public class JsonUtil
{
    public static List<PropTypeData> parsePropTypeDatas() { return ParseList<PropTypeData>("proptype"); }
    /// <summary>
    /// The equip file holds one object, not a list.
    /// </summary>
    public static EquipConfData parseEquipDatas() { return (EquipConfData)ToObject(Load("equip"), typeof(EquipConfData)); }
    public static List<ChestData> ParseChestDatas() { return ParseList<ChestData>("chest"); }
    public static List<DescPrimitive> ParseGameDescDatas() { return ParseList<DescPrimitive>("desc"); }
    public static List<SignInData> ParseSignDatas() { return ParseList<SignInData>("sign"); }
    public static List<ClassicSoloData> ParseClassicDatas() { return ParseList<ClassicSoloData>("classic"); }
    public static List<RushData> ParseRushDatas() { return ParseList<RushData>("rush"); }
    public static List<GameLevData> ParseMissionDatas() { return ParseList<GameLevData>("mission"); }
    public static List<SpecicalTargetData> ParseSpecialDatas() { return ParseList<SpecicalTargetData>("special"); }
    public static List<AchievementData> ParseAchievementDatas() { return ParseList<AchievementData>("achievement"); }
    public static List<DailyData> ParseDailyDatas() { return ParseList<DailyData>("daily"); }

    static JsonData Load(string name)
    {
        return JsonMapper.ToObject(Resources.Load<TextAsset>("config/" + name).text);
    }

    static List<T> ParseList<T>(string name)
    {
        return (List<T>)ToObject(Load(name), typeof(List<T>));
    }

    static float ToFloat(JsonData d)
    {
        // LitJson reads whole numbers as int and others as double, so 3 becomes 3f and 2.5 becomes
        // 2.5f.
        if (d.IsInt) return (int)d;
        return (float)(double)d;
    }

    static object ToObject(JsonData d, Type t)
    {
        // Ints pass through float and are truncated toward zero, so 2.9 in a file loads as 2.
        if (t == typeof(int)) return (int)ToFloat(d);
        if (t == typeof(float)) return ToFloat(d);
        if (t == typeof(bool)) return (bool)d;
        if (t == typeof(string)) return (string)d;
        if (t.IsEnum) return Enum.Parse(t, (string)d);
        if (t == typeof(Vector3)) return new Vector3(ToFloat(d[0]), ToFloat(d[1]), ToFloat(d[2]));
        // The item type is taken from the first generic argument, as with List<T>.
        if (typeof(IList).IsAssignableFrom(t))
        {
            IList list = (IList)Activator.CreateInstance(t);
            Type elemType = t.GetGenericArguments()[0];
            for (int i = 0; i < d.Count; i++)
            {
                list.Add(ToObject(d[i], elemType));
            }
            return list;
        }
        object obj = Activator.CreateInstance(t);
        // Each key must name a public field of the class, or GetField returns null and SetValue
        // throws; fields the JSON leaves out keep their initial values.
        foreach (string key in d.Keys)
        {
            FieldInfo field = t.GetField(key);
            field.SetValue(obj, ToObject(d[key], field.FieldType));
        }
        return obj;
    }
}
