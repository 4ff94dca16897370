// Stand-in for the PlayerPrefsX array-prefs plug-in, not the plug-in itself: an int array is kept
// in PlayerPrefs as one comma-separated string.
using System;
using UnityEngine;

public class PlayerPrefsX
{
    /// <summary>An empty array when the key is absent.</summary>
    public static int[] GetIntArray(string key)
    {
        string saved = PlayerPrefs.GetString(key);
        return saved == "" ? new int[0] : Array.ConvertAll(saved.Split(','), int.Parse);
    }
    public static void SetIntArray(string key, int[] ints)
    {
        PlayerPrefs.SetString(key, string.Join(",", ints));
    }
}
