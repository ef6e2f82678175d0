/*
 * Stores and reads string flags in PlayerPrefs, printing each read and write.
 */
using UnityEngine;

public class Log : MonoBehaviour
{
    public static void AddLog(string key, string value)
    {
        print("添加记录: key:" + key + "  value:" + value);
        PlayerPrefs.SetString(key, value);
    }

    public static string GetLog(string key, string defaultValue = null)
    {
        // Warns only when the key is missing and no default was passed.
        if (!PlayerPrefs.HasKey(key) & defaultValue == null)
            Debug.LogWarning("Log信息不存在，且没有设定安全默认值。 key:" + key);

        print("查询记录: key:" + key + "  value:" + PlayerPrefs.GetString(key, defaultValue));
        return PlayerPrefs.GetString(key, defaultValue);
    }
    
    public static void Clear()
    {
        // The language is read before DeleteAll and written back after it, so the chosen language
        // survives a cleared save.
        var language = PlayerPrefs.GetString("language");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("language", language);
        print("已清空除语言设定之外的全部记录。");
    }
}
