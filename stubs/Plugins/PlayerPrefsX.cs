// Stand-in for the PlayerPrefsX array-prefs helper: int/string arrays and int lists kept in
// PlayerPrefs strings as JSON arrays; a missing key reads as empty.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
    public static int[] GetIntArray(string key)
    {
        return Get<int[]>(key) ?? new int[0];
    }

    public static void SetIntArray(string key, int[] value)
    {
        Set(key, value);
    }

    public static string[] GetStringArray(string key)
    {
        return Get<string[]>(key) ?? new string[0];
    }

    public static void SetStringArray(string key, string[] value)
    {
        Set(key, value);
    }

    public static List<int> GetIntList(string key)
    {
        return new List<int>(GetIntArray(key));
    }

    public static void SetIntList(string key, List<int> value)
    {
        Set(key, value);
    }

    static T Get<T>(string key) where T : class
    {
        string s = PlayerPrefs.GetString(key, "");
        return s == "" ? null : JsonSerializer.Deserialize<T>(s);
    }

    static void Set<T>(string key, T value)
    {
        PlayerPrefs.SetString(key, JsonSerializer.Serialize(value));
    }
}
