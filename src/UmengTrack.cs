/*
 * Sends analytics events through a static Java method on Android; other platforms only log. The
 * prop helpers map a prop type to a name and fixed numbers, then call Track.
 */
using UnityEngine;

public class UmengTrack {
	/// <summary>
	/// Events are sent as these numbers, so renumbering changes the ids that are recorded.
	/// </summary>
	public enum TRACK_ID{
		Level=1,
		levup=2,
		gameScore=3,
		Missions=4,
		MissionsRound=5,
		BuyItem=6,
		UseProp=7,
		WatchVedio=8,
		Iap=9,
		Bonus=10,
		dailyTask=11,
		achievement=12,
		BonusItem=13,
        sign=14,
        tutorial=15,
        tryEquip=16,
        miniGame=17,
	}
	
	public static void Track(TRACK_ID id, int para1, string spara1, string spara2, float fpara1, float fpara2){
		Debug.Log("CallAndroid track:onUmengEvent");
		if(Application.platform == RuntimePlatform.Android){
			using (AndroidJavaClass jc = new AndroidJavaClass("com.galvotia.archery.archerybow.GameJavaHelper")) {
				// All six values travel as strings in one JSON array whose text is the only
				// argument; the using block releases the Java class reference after the call.
				SimpleJSON.JSONArray array = new SimpleJSON.JSONArray();
				array[0] = "" + (int)id;
				array[1] = "" + para1;
				array[2] = spara1;
				array[3] = spara2;
				array[4] = "" + fpara1;
				array[5] = "" + fpara2;
				jc.CallStatic("onUmengEvent", new object[]{array.ToString()});
			}
		}
	}

    //购买道具umeng统计
    public static void SendBuyPropToUmeng(GamePropType type, int count)
    {
        // Any type other than bullseye or nowind is reported as zoomin. The float value is a
        // per-type factor times count, e.g. buying 4 bullseye gives 20.
        if (type == GamePropType.bullseye)
        {
            UmengTrack.Track(TRACK_ID.BuyItem, 1, "aimeye", string.Empty, 5 * count, 0);
        }
        else if (type == GamePropType.nowind)
        {
            UmengTrack.Track(TRACK_ID.BuyItem, 1, "removewind", string.Empty, 3 * count, 0);
        }
        else
        {
            UmengTrack.Track(TRACK_ID.BuyItem, 1, "zoomin", string.Empty, 3 * count, 0);
        }
    }
    //使用道具umeng统计
    public static void SendUsePropToUmeng(GamePropType type)
    {
        if (type == GamePropType.bullseye)
        {
            UmengTrack.Track(TRACK_ID.UseProp, 1, "aimeye", string.Empty, 5, 0);
        }
        else if (type == GamePropType.nowind)
        {
            UmengTrack.Track(TRACK_ID.UseProp, 1, "removewind", string.Empty, 3, 0);
        }
        else
        {
            UmengTrack.Track(TRACK_ID.UseProp, 1, "zoomin", string.Empty, 3, 0);
        }
    }
    //爆炸命中获得道具数量
    public static void SendBonusPropToUmeng(GamePropType type, int count)
    {
        // Uses the miniGame id with 0 and 1 in the fixed slots and the raw count as the float
        // value.
        if (type == GamePropType.bullseye)
        {
            UmengTrack.Track(TRACK_ID.miniGame, 0, "aimeye", string.Empty, count, 1);
        }
        else if (type == GamePropType.nowind)
        {
            UmengTrack.Track(TRACK_ID.miniGame, 0, "removewind", string.Empty, count, 1);
        }
        else
        {
            UmengTrack.Track(TRACK_ID.miniGame, 0, "zoomin", string.Empty, count, 1);
        }
    }
}
