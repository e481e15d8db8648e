/*
 * Keeps chest definitions and a stored bitmap of claimed chests. init must run first, because it
 * fills both the list and the bitmap. Chest ids start at 1 and map to list slot id-1 and bitmap
 * bit id-1. ReceiveChest grants a chest's awards, marks its bit under "ChestReceviedBitmap", and
 * sends one tracking event for each gold or diamond award.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChestDataManager
{
	private static List<ChestData> chestDatas;
	private static int[] chestReceived;

	public static void init() 
	{
		chestDatas = JsonUtil.ParseChestDatas ();
		BitMapManager.LoadLocalBitmap (chestDatas.Count, out chestReceived, "ChestReceviedBitmap");
	}

	/// <summary>
	/// Ids start at 1: id 1 returns chestDatas[0].
	/// </summary>
	public static ChestData GetChest(int id)
	{
		return chestDatas[id - 1];
	}

	public static bool GetChestReceiveBitMap(int index)
	{
		return BitMapManager.GetBitmap (chestReceived, index);
	}

	public static void ReceiveChest(int id) {
		// Ids above the chest count return without granting anything; e.g. with 5 chests, id 6 is
		// ignored.
		if (id > chestDatas.Count)
			return;

		var awards = chestDatas[id - 1].awtype;
		var plusValues = chestDatas [id - 1].award;
		GameDataManager.ReceiveAwards (awards, plusValues);
		BitMapManager.SetBitmap (chestReceived, id - 1, true, "ChestReceviedBitmap");

		for (int i = 0; i < plusValues.Count; i++) {
			// awtype and award are parallel lists; awards[i] goes with plusValues[i].
			if (awards [i] == AwardType.gold) {
				UmengTrack.Track (UmengTrack.TRACK_ID.Bonus,3,string.Empty,string.Empty,plusValues [i],0);
			} else if (awards [i] == AwardType.diamond) {
				UmengTrack.Track (UmengTrack.TRACK_ID.BonusItem,4,"diamond",string.Empty,plusValues [i],1);
			}
		}
	}
}
