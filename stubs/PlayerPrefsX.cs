// Stand-in for PlayerPrefsX (a PlayerPrefs add-on): bool and int arrays and Vector2 kept through
// PlayerPrefs as comma-separated text. A missing key gives the default passed.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    // A missing key gives defaultSize copies of defaultValue: an empty array where no default is passed.
    public static bool[] GetBoolArray(string key, bool defaultValue = false, int defaultSize = 0) =>
        Array.ConvertAll(GetIntArray(key, defaultValue ? 1 : 0, defaultSize), v => v != 0);

    public static void SetBoolArray(string key, bool[] value) => SetIntArray(key, Array.ConvertAll(value, v => v ? 1 : 0));

    public static int[] GetIntArray(string key, int defaultValue = 0, int defaultSize = 0)
    {
        string saved = PlayerPrefs.GetString(key, null);
        if (saved == null)
        {
            int[] values = new int[defaultSize];
            Array.Fill(values, defaultValue);
            return values;
        }
        return saved.Length == 0 ? new int[0] : Array.ConvertAll(saved.Split(','), int.Parse);
    }

    public static void SetIntArray(string key, int[] value) => PlayerPrefs.SetString(key, string.Join(",", value));

    public static Vector2 GetVector2(string key, Vector2 defaultValue)
    {
        string saved = PlayerPrefs.GetString(key, null);
        if (saved == null) return defaultValue;
        string[] parts = saved.Split(',');
        return new Vector2(float.Parse(parts[0], Invariant), float.Parse(parts[1], Invariant));
    }

    public static void SetVector2(string key, Vector2 value) => PlayerPrefs.SetString(key, value.x.ToString(Invariant) + "," + value.y.ToString(Invariant));
}
