/*
 * Saves any object as a LitJson JSON string in PlayerPrefs under a key the caller chooses, and
 * reads it back. Start and Update are empty, so only the static methods do any work.
 */
using UnityEngine;
using LitJson;

public class GameData : MonoBehaviour
{
    void Start () {
	
	}

    void Update () {
	
	}


    public static void Save<T>(string key, T obj)
    {
        string jsonStr = JsonMapper.ToJson(obj);
        PlayerPrefs.SetString(key, jsonStr);
    }

    public static T GetObj<T>(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
             return JsonMapper.ToObject<T>(PlayerPrefs.GetString(key));
        }

        // A missing key returns default(T), which is null for class types such as PlayerModel.
        return default(T);
    }

    public static T GetObj<T>(string key,T def)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return JsonMapper.ToObject<T>(PlayerPrefs.GetString(key));
        }

        return def;
    }

    /// <summary>
    /// 删除手机缓存
    /// </summary>
    /// <param name="key"></param>
    public static void Remove(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
}
