// Stands in for PlayerPrefsX (bool and array helpers over PlayerPrefs): a bool is an int 0/1; an array keeps
// its length under the key and each item under "key_i". A missing array reads back empty.
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }
	public static bool GetBool(string name) { return PlayerPrefs.GetInt(name) == 1; }

	public static void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetInt(key, values.Length);
		for (int i = 0; i < values.Length; i++) PlayerPrefs.SetInt(key + "_" + i, values[i]);
	}

	public static int[] GetIntArray(string key)
	{
		int[] values = new int[PlayerPrefs.GetInt(key)];
		for (int i = 0; i < values.Length; i++) values[i] = PlayerPrefs.GetInt(key + "_" + i);
		return values;
	}

	public static void SetBoolArray(string key, bool[] values)
	{
		int[] ints = new int[values.Length];
		for (int i = 0; i < values.Length; i++) ints[i] = values[i] ? 1 : 0;
		SetIntArray(key, ints);
	}

	public static bool[] GetBoolArray(string key)
	{
		int[] ints = GetIntArray(key);
		bool[] values = new bool[ints.Length];
		for (int i = 0; i < ints.Length; i++) values[i] = ints[i] == 1;
		return values;
	}
}
