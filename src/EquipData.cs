using System.Collections.Generic;
using UnityEngine;

// Equipment config as read from config/equip.json.
public class EquipConfData
{
    public List<int> newPlayerEquipId;      // one id per type, index type-1
    public List<EquipData> equipDataList;   // ordered by id (id 1 at index 0)
}

public class EquipData
{
    public int id;
    public EquipType type;
    public int star;
    public int isSpec;
    public int isThreshold;
    public int levpush;
    public List<EquipPropLevel> levelDataList;
    public CurrencyType currency;
    public int price;
    public List<string> fileName;           // [0] prefab, gear: material names ("" hides)
    public Vector3 arrowOffset;
    public Vector3 armOffset;
    public string umengID;
    public EquipCharacteristic chrct;
    public int chrctCond;
    public int chrctEffect;
    public EquipUnlockCond unlockCond;
    public int requied;
}

// One property of an item and its level in the property type's table.
public class EquipPropLevel
{
    public int propType;
    public int level;
}

public class PropTypeData
{
    public string name;
    public List<PropLevelData> levelDataList;
}

public class PropLevelData
{
    public float effectData;
    public float effectData2;
}
