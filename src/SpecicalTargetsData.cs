/*
 * Holds the gift and bottle layouts of mission levels, looked up by target type and id, and
 * instantiates gift and bottle prefabs by their enum values. Init must run before any lookup.
 */
using System.Collections.Generic;
using UnityEngine;

// A gift or bottle layout of a mission level (GameLevData.specId).
public class SpecicalTargetData
{
    public int id;
    public TargetType type;
    public int isChange;
    public int childArray;
    public int rowCount;
    public TargetArrayType arrayType;
    public IndicateType indicate;
    public int isSupple;
    public float suppleSpeed;
    public List<int> color;
    public List<int> scale;
}

public class SpecicalTargetsData
{
    static List<SpecicalTargetData> specDatas;

    public static void Init(List<SpecicalTargetData> datas)
    {
        specDatas = datas;
    }

    public static SpecicalTargetData GetSpecialData(TargetType type, int id)
    {
        // Find gives null when no layout has that type and id.
        return specDatas.Find(d => d.type == type && d.id == id);
    }

    public static GameObject CreateNewGift(GiftTargetType type)
    {
        // A type whose value is 3 loads prefabs/game/target/gift3.
        return ResourceManager.CreateGameObj("target/gift" + (int)type);
    }

    public static GameObject CreateNewBottle(BottleTargetType type)
    {
        return ResourceManager.CreateGameObj("target/bottle" + (int)type);
    }
}
