/*
 * Holds progress in statics (the unlocked and selected BeiKao levels, the ShenXue level and
 * question number, delays and display colors) along with thin PlayerPrefs wrappers and random
 * encouragement lines. Init must run after the config tables load: LEVEL_COUNT caps unlocking and
 * stays 0 until then, so no level unlocks before Init.
 */
using UnityEngine;

/// <summary>
/// 游戏进度和本地缓存
/// </summary>
public class DataMgr : Single<DataMgr>
{
    /// <summary>
    /// 背考进度 已开放的最高关卡
    /// </summary>
    public static int curBeiKaoLevel = 1;
    public static int curSelectBeiKaoLevel = 1;
    public static int curShenXueLevel = 1;
    /// <summary>
    /// 书写当前题号 从1开始
    /// </summary>
    public static int curShenXueTiNum = 1;
    /// <summary>
    /// 书写下一题的延迟 秒
    /// </summary>
    public static float curShenXueNextTiDelay = 2f;
    public static float curShenXueTiFail2NewStartDelay = 1f;
    public static int LEVEL_COUNT;
    /// <summary>
    /// 书写模式开放需要的背考关卡
    /// </summary>
    public static int LEVEL_SHENXUE_UNLOCK_BEIKAO_LEVELS = 4;
    public static string PLAYER_DEF_NAME = "小书童";
    public static Color FIGHT_SHOW_COLOR_NORMAL_BK = new Color(221f / 255, 207f / 255, 169f / 255, 1);
    public static Color FIGHT_SHOW_COLOR_NORMAL_SX = Color.white;

    static string[] tishi_suc = { "太棒了!", "真厉害，继续加油!", "全部答对，你是多音字小达人!" };
    static string[] tishi_fail = { "别灰心，再试一次!", "差一点点，加油哟!", "多练习就会记住啦!" };

    /// <summary>
    /// 配置表加载之后调用
    /// </summary>
    public static void Init()
    {
        // The dictionary indexer throws when there is no BeiKao entry.
        LEVEL_COUNT = GameMgr.instance.guanqiaDic[EmFightType.EmSceneType_BeiKao].Count;
    }

    /// <summary>
    /// 通过当前进度关卡 开放下一关
    /// </summary>
    public static void TryUnLockNextLevel()
    {
        // Only clearing the highest open level unlocks the next: with level 3 open, 3 selected and
        // 10 levels, level 4 opens; replaying level 2 opens nothing.
        if (curSelectBeiKaoLevel == curBeiKaoLevel && curBeiKaoLevel < LEVEL_COUNT)
        {
            curBeiKaoLevel++;
        }
    }

    /// <summary>
    /// 看视频开放下一关
    /// </summary>
    public static void ForceUnLockNextLevel()
    {
        // Unlocks regardless of the selected level; the data is saved even when already at the
        // last level.
        if (curBeiKaoLevel < LEVEL_COUNT)
        {
            curBeiKaoLevel++;
        }
        GameMgr.instance.SaveData();
    }

    public static bool IsEndShenXue()
    {
        // With five results, the ShenXue run ends once the question number reaches 6.
        return curShenXueTiNum > PlayerMgr.player_Self.tiResultList.Length;
    }

    public void SaveCacheData_Int(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void SaveCacheData_Float(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public void SaveCacheData_String(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public int GetCacheData_Int(string key, int def)
    {
        return PlayerPrefs.GetInt(key, def);
    }

    public float GetCacheData_Float(string key, float def)
    {
        return PlayerPrefs.GetFloat(key, def);
    }

    public string GetCacheData_String(string key, string def)
    {
        return PlayerPrefs.GetString(key, def);
    }

    public string GetOne_Tishi_Suc()
    {
        // The integer Random.Range excludes its maximum, so any of the three lines can be chosen.
        return tishi_suc[Random.Range(0, tishi_suc.Length)];
    }

    public string GetOne_Tishi_fail()
    {
        return tishi_fail[Random.Range(0, tishi_fail.Length)];
    }
}
