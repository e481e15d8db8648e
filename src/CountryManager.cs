using UnityEngine;

// The player's country (flag index), saved.
public class CountryManager
{
    public const int countryCount = 10;

    public static int selectIndex
    {
        get { return PlayerPrefs.GetInt("countryIndex", 0); }
        set { PlayerPrefs.SetInt("countryIndex", value); PlayerPrefs.Save(); }
    }
}
