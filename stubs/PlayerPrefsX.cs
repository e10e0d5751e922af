// Replaces PlayerPrefsX, the PlayerPrefs array helper: an int array is kept in PlayerPrefs as one
// comma-separated string.
using System;
using System.Linq;
using UnityEngine;

public class PlayerPrefsX
{
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		string stored = PlayerPrefs.GetString(key);
		return stored == "" ? Enumerable.Repeat(defaultValue, defaultSize).ToArray() : stored.Split(',').Select(int.Parse).ToArray();
	}

	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
	}
}
