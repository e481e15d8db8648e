using UnityEngine;

/// <summary>
/// The start, on a root object of the Menu scene: loads what the managers read, makes the SDK
/// manager once and opens the main menu.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Awake()
    {
        GameDataManager.Init();
        // Cool-downs first: loading the equipment checks the bow trial's time.
        CDManager.InitCD();
        EquipDataManager.LoadEquipConf();
        ChestDataManager.init();
        DescManager.Init();
        SignInDataManager.LoadSignData();
        SignInDataManager.CheckSignRefresh();
        ClassicDataManager.Init();
        RushDataManager.Init();
        MissionDataManager.Init();
        DailyDataManager.Init();
        AchievementDataManager.Init();
        if (GameSDKManager.s_instance == null)
        {
            new GameObject("GameSDKManager").AddComponent<GameSDKManager>();
        }
        UIBaseManager.OpenMainMenu();
    }
}
