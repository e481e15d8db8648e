using UnityEngine;

// Creates the shooters under the game controller and the targets in front of them.
public class GameSenceInitor : MonoBehaviour
{
    public GameObject gameController;
    public GameObject[] shooters;
    public int bridleIndex = 0;                 // which of the level's targets (each one bridleDistAdd further)
    public GameObject gameInfo;

    private GameObject[] bridles;               // the BridleManager objects, one per shooter

    private const float shooterHeight = 1.5f;   // the target centres sit at the same height
    private const float shooterSpacing = 1.5f;  // classic: shooter 0 on +x, shooter 1 on -x

    public void CreateShooters(Transform parent, int count)
    {
        shooters = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            shooters[i] = ResourceManager.CreateGameObj("character/shooter");
            shooters[i].transform.SetParent(parent, false);
            float x = count > 1 ? (i == 0 ? shooterSpacing : -shooterSpacing) : 0;
            shooters[i].transform.localPosition = new Vector3(x, shooterHeight, 0);
        }
    }

    public ShooterManager GetShooterManager(int index)
    {
        return shooters[index].GetComponent<ShooterManager>();
    }

    public void CreateBridleForClassic()
    {
        ClassicSoloData data = ClassicDataManager.GetCurClassicData();
        bridles = new GameObject[shooters.Length];
        for (int i = 0; i < shooters.Length; i++)
        {
            BridleManager bridleManager = CreateBridle("target/bridle", data.bridleMoveType, data.bridleMoveRange, data.bridleMoveCycle);
            bridleManager.AddShooter(i);
            bridleManager.ResetClassicBridleDist(i);
            bridles[i] = bridleManager.gameObject;
        }
    }

    // Mission and rush: one target; a mission level may ask for the gift or the bottle group.
    public void CreateBridle()
    {
        BridleManager bridleManager;
        if (GameDataManager.gameMode == GameMode.rush)
        {
            bridleManager = CreateBridle("target/bridle", TargetType.none, 0, 0);
            bridleManager.AddShooter(0);
            bridleManager.ResetRushBridleDist();
        }
        else
        {
            GameLevData levData = GameDataManager.GetGameLevData();
            string path = "target/bridle";
            if (levData.bridleMoveType == TargetType.gift)
            {
                path = "target/giftGroup";
            }
            else if (levData.bridleMoveType == TargetType.bottlePlat)
            {
                path = "target/bottleGroup";
            }
            bridleManager = CreateBridle(path, levData.bridleMoveType, levData.bridleMoveRange, levData.bridleMoveCycle);
            bridleManager.AddShooter(0);
            bridleManager.InitBridleDist(bridleIndex);
        }
        bridles = new GameObject[] { bridleManager.gameObject };
    }

    private BridleManager CreateBridle(string path, TargetType moveType, float moveRange, float moveCycle)
    {
        GameObject frame = ResourceManager.CreateGameObj(path);
        BridleManager bridleManager = frame.transform.GetChild(0).GetComponent<BridleManager>();
        bridleManager.movement.GetComponent<TargetMovement>().Init(moveType, moveRange, moveCycle);
        return bridleManager;
    }

    // Classic: the current shooter's slot (see ClassicControl.GetCurShooter).
    private int GetCurIndex()
    {
        if (GameDataManager.gameMode != GameMode.classicsolo)
        {
            return 0;
        }
        if (ClassicDataManager.GetCurClassicData().self == 1)
        {
            return ClassicDataManager.curPlayerIndex;
        }
        return 1 - ClassicDataManager.curPlayerIndex;
    }

    public GameObject GetCurBridle()
    {
        return bridles[GetCurIndex()];
    }

    public GameObject GetOtherBridle()
    {
        return bridles[1 - GetCurIndex()];
    }

    // Each round has its own distance.
    public void ResetBridlesForClassic()
    {
        for (int i = 0; i < bridles.Length; i++)
        {
            bridles[i].GetComponent<BridleManager>().ResetClassicBridleDist(i);
        }
    }

    // A new arrow on every bow.
    public void ResetShooters()
    {
        for (int i = 0; i < shooters.Length; i++)
        {
            GetShooterManager(i).NewRoundPrepare(i);
        }
    }
}
