/*
 * Keeps completion flags as bits packed into 32-bit int words and persists the array under a name
 * through PlayerPrefsX. Id n lives in word n/32 at bit n%32. LoadLocalBitmap sizes the array and
 * merges the saved words, and SetBitmap saves after every change.
 */
using UnityEngine;

public class BitMapManager  {

    public static void LoadLocalBitmap(int totalCount, out int[] bitmap, string bitmapName)
    {
        BitMapManager.ResetBitMap(totalCount, out bitmap, bitmapName);

        int[] localBitmap = PlayerPrefsX.GetIntArray(bitmapName);
        // Saved words past the new size are dropped.
        for (int i = 0; i < localBitmap.Length && i < bitmap.Length; i++)
        {
            // ResetBitMap returns all zeros, so the OR copies the saved word.
            bitmap[i] = bitmap[i] | localBitmap[i];
        }
        PlayerPrefsX.SetIntArray(bitmapName, bitmap);
    }
    public static void SaveLocalBitmap(int[] bitmap, string bitmapName)
    {
        PlayerPrefsX.SetIntArray(bitmapName, bitmap);
    }

    /// <summary>
    /// Counts every set bit in every word, so any set bits past totalCount in the last word are
    /// counted too.
    /// </summary>
    public static int GetCompleteCount(int[] bitmap)
    {
        int count = 0; 
        int curBitmapId = 0;
        for (int i = 0; i < bitmap.Length; i++)
        {
            for (int j = 0; j < 32; j++)
            {
                curBitmapId = 32 * i + j;
                if (BitMapManager.GetBitmap(bitmap, curBitmapId))
                {
                    count++;
                }              
            }
        }
        return count;
    }

    public static bool GetBitmap(int[] bitmap, int id)
    {
        int bitCount = 32;
        int arrayIndex = id / bitCount;
        int inArrayIndex = id % bitCount;
        // For id 37 this is word 1, bit 5, mask 32. Bit 31 gives a negative mask, which still
        // tests as true when set.
        int mask = 1 << inArrayIndex;
        return System.Convert.ToBoolean(bitmap[arrayIndex] & mask);
    }
    public static void SetBitmap(int[] bitmap, int id, bool isFinish, string bitmapName)
    {
        int bitCount = 32;
        int arrayIndex = id / bitCount;
        int inArrayIndex = id % bitCount;
        int mask = 1 << inArrayIndex; 

        if (isFinish)
        {
            bitmap[arrayIndex] = bitmap[arrayIndex] | mask;
        }
        else
        {
            bitmap[arrayIndex] = bitmap[arrayIndex] & (~mask);
        }

        PlayerPrefsX.SetIntArray(bitmapName, bitmap);
    }

    public static void ResetBitMap(int totalCount, out int[] bitmap, string bitmapName)
    {
        int bitCount = 32;
        // Allocates one word more than the full words: 40 ids give 2 words, and 64 ids give 3.
        int arrayCount = totalCount / bitCount + 1;
        bitmap = new int[arrayCount];

        for (int i = 0; i < arrayCount; i++)
        {
            bitmap[i] = 0;
        }
    }
}
