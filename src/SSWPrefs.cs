/*
 * Wraps Unity PlayerPrefs so each key is stored under the app id set by Init, joined as id + "_" +
 * key. Every method first passes through checkInit. Until Init has run, writes and deletes are
 * skipped and an error is logged each time. Reads in that state return zero or an empty string.
 */
using System;
using UnityEngine;

public class SSWPrefs
{

    public static string sswAppid = "10000";
    /// <summary>
    /// Only Init sets this, and nothing resets it, so a later Init call just swaps the prefix used
    /// for later keys.
    /// </summary>
    private static bool hasInited = false;

    //初始化随身玩数据存储的ID
    public static void Init(string sswAppid)
    {
        SSWPrefs.sswAppid = sswAppid;
        hasInited = true;
    }

    private static bool checkInit()
    {
        if (!hasInited)
        {
            Debug.LogError("请先初始化随身玩id,在使用SSWPrefs之前先调用SSWPrefs.Init(\"sswappid\")");
            return false;
        }
        return true;
    }

    //存储int类型数据
    public static void SetInt(string key, int value)
    {
        if (!checkInit()) return;
        // With id "app" and key "best", the value is stored under "app_best".
        PlayerPrefs.SetInt(sswAppid + "_" + key, value);

    }


    //存储浮点类型数据
    public static void SetFloat(string key, float value)
    {
        if (!checkInit()) return;
        PlayerPrefs.SetFloat(sswAppid + "_" + key, value);

    }


    //存储字符串
    public static void SetString(string key, string value)
    {
        if (!checkInit()) return;
        PlayerPrefs.SetString(sswAppid + "_" + key, value);

    }


    //获取int类型
    public static int GetInt(string key, int defaultValue)
    {
        // Before Init this returns 0, not defaultValue; after Init, a missing key yields
        // defaultValue.
        if (!checkInit()) return 0;
        return PlayerPrefs.GetInt(sswAppid + "_" + key, defaultValue);

    }


    //获取int类型
    public static int GetInt(string key)
    {
        if (!checkInit()) return 0;
        // With no default given, PlayerPrefs returns 0 for a missing key.
        return PlayerPrefs.GetInt(sswAppid + "_" + key);
    }


    //获取float类型
    public static float GetFloat(string key, float defaultValue)
    {
        if (!checkInit()) return 0;
        return PlayerPrefs.GetFloat(sswAppid + "_" + key, defaultValue);

    }


    //获取float类型
    public static float GetFloat(string key)
    {
        if (!checkInit()) return 0;
        return PlayerPrefs.GetFloat(sswAppid + "_" + key);
    }


    // 获取string类型
    public static string GetString(string key, string defaultValue)
    {
        if (!checkInit()) return String.Empty;
        return PlayerPrefs.GetString(sswAppid + "_" + key, defaultValue);
    }

    public static string getString(string key)
    {
        if (!checkInit()) return String.Empty;
        return PlayerPrefs.GetString(sswAppid + "_" + key);
    }

    //删除单个数据
    public static void DeleteKey(string key)
    {
        if (!checkInit()) return;
        PlayerPrefs.DeleteKey(sswAppid + "_" + key);

    }


    //删除全部数据
    public static void DeleteAll()
    {
        if (!checkInit()) return;
        // Clears every PlayerPrefs entry, including ones that lack the sswAppid prefix.
        PlayerPrefs.DeleteAll();

    }

    public static void Save()
    {
        if (!checkInit()) return;
        PlayerPrefs.Save();
    }
}
