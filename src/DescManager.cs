/*
 * Builds display text from a format of plus-separated tokens. pd and cd insert the given numbers,
 * and a number n inserts the text of the nth entry in the list that Init loads.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;
using System.Text;

public class DescPrimitive
{
    public int id;
    public string desc = string.Empty;
}
public class DescManager  {

    //解释格式
    private static List<DescPrimitive> primitives;
    /// <summary>
    /// Must run before ParseDescString, which reads this list.
    /// </summary>
    public static void Init()
    {
        primitives = JsonUtil.ParseGameDescDatas();
    }
    //"1+pd+2+20+cd"
    public static string ParseDescString(string format, int pd = 0, int cd = 0)
    {
        StringBuilder sb = new StringBuilder();
        // Example: format 1+pd+2 with pd 5 gives entry 1 text, then 5, then entry 2 text.
        string[] descs = format.Split('+');
        for(int i = 0; i < descs.Length; i ++)
        {
            if (descs[i] == "cd")
            {
                sb.Append(cd.ToString());
            }
            else if (descs[i] == "pd")
            {
                sb.Append(pd.ToString());
            }
            else
            {
                //解析数字
                int id = -1;
                if (int.TryParse(descs[i], out id))
                {
                    // Ids are 1-based. An id out of range, or a token that is not a number
                    // (including an empty one from ++), logs an error and returns an empty string,
                    // dropping any text built so far.
                    if (id > 0 && id <= primitives.Count)
                    {
                        sb.Append(primitives[id-1].desc);
                    }
                    else
                    {
                        Debug.LogError("exec ParseDescString failed, format:" + format);
                        return string.Empty;
                    }
                }
                else
                {
                    Debug.LogError("exec ParseDescString failed, format:" + format);
                    return string.Empty;
                }
            }
        }

        return sb.ToString();
    }
}
