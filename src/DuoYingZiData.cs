/*
 * One reading of a polyphonic character within one word, built from a config row; zhengqueList
 * holds the initial, the final and the tone label exactly as a balloon shows it. GetQiQiuDataList
 * builds the 13 balloons for a set of readings and uses GameMgr's letter data to add confusing
 * letters. The other methods give the word's characters, another reading of the same character, a
 * time score and a colored bubble string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 题库数据 一个多音字在一个词里的一个读音
/// </summary>
public class DuoYingZiData
{
    public int id;
    /// <summary>
    /// 题目难度阶段
    /// </summary>
    public int diff;
    public int zi_baseInfoId;
    public EmDiaoType diaoType;
    public string pingying;
    /// <summary>
    /// 词
    /// </summary>
    public string ci;
    public string miaoshu;
    /// <summary>
    /// 正确答案 声母 韵母 声调(气球上显示的)
    /// </summary>
    public List<string> zhengqueList = new List<string>();

    public DuoYingZiData(Dictionary<string, object> row)
    {
        id = Convert.ToInt32(row["id"]);
        diff = Convert.ToInt32(row["diff"]);
        zi_baseInfoId = Convert.ToInt32(row["zi"]);
        ci = row["ci"].ToString();
        pingying = row["pinyin"].ToString();
        miaoshu = row["miaoshu"].ToString();
        diaoType = (EmDiaoType)Convert.ToInt32(row["diao"]);
        zhengqueList.Add(row["sheng"].ToString());
        zhengqueList.Add(row["yun"].ToString());
        // The tone label comes from a tone QiQiuData, so it matches the balloon text exactly.
        zhengqueList.Add(new QiQiuData(EmZiMuType.EmType_Diao, string.Empty, diaoType, 0).Zimu);
    }

    public int GetZiNum()
    {
        // Counts the characters of the word; GetCi_Zi indexes those same characters.
        return ci.Length;
    }

    public string GetCi_Zi(int i)
    {
        return ci[i].ToString();
    }

    /// <summary>
    /// 书写模式的13个气球
    /// </summary>
    public List<QiQiuData> GetQiQiuDataList_ShenXue()
    {
        return GetQiQiuDataList(new List<DuoYingZiData>() { this });
    }

    /// <summary>
    /// 13个气球 0-3声母 4-7韵母 各四个不同字母 含所有需要的字母 其余为混淆字母 8-12五个声调
    /// </summary>
    public static List<QiQiuData> GetQiQiuDataList(List<DuoYingZiData> list)
    {
        List<QiQiuData> qiqiuList = new List<QiQiuData>();
        // Runs once for initials and once for finals; the correct letter of each is at
        // zhengqueList[type - 1].
        for (int type = (int)EmZiMuType.EmType_Shen; type <= (int)EmZiMuType.EmType_Yun; type++)
        {
            List<string> zimuList = new List<string>();
            foreach (var item in list)
            {
                // Collects each distinct correct letter across all the readings.
                if (!zimuList.Contains(item.zhengqueList[type - 1]))
                    zimuList.Add(item.zhengqueList[type - 1]);
            }
            // Adds confusing letters of randomly chosen existing letters until there are four; the
            // attempts are capped at 1000, so letters with no new confusing letter cannot loop
            // forever.
            for (int tries = 0; zimuList.Count < 4 && tries < 1000; tries++)
            {
                ZiMuData zimuData = GameMgr.instance.GetZiMuDataByZiMu((EmZiMuType)type, zimuList[UnityEngine.Random.Range(0, zimuList.Count)]);
                string hunxiao = zimuData == null ? null : zimuData.GetHunXiao();
                if (hunxiao != null && !zimuList.Contains(hunxiao))
                    zimuList.Add(hunxiao);
            }
            // Exactly four balloons per type are taken from the front of the list, so correct
            // letters come first and this indexing needs at least four entries.
            for (int i = 0; i < 4; i++)
            {
                qiqiuList.Add(new QiQiuData((EmZiMuType)type, zimuList[i], EmDiaoType.EmDiaoType_Max, 0));
            }
        }
        // One balloon for each tone value below EmDiaoType_Max, after the eight letter balloons.
        for (int i = 0; i < (int)EmDiaoType.EmDiaoType_Max; i++)
        {
            qiqiuList.Add(new QiQiuData(EmZiMuType.EmType_Diao, string.Empty, (EmDiaoType)i, 0));
        }
        return qiqiuList;
    }

    /// <summary>
    /// 同一个字的另一个读音
    /// </summary>
    public DuoYingZiData GetHunXiaoDYZ()
    {
        // Returns a random other reading of the same base character, or null when it has only this
        // one.
        List<DuoYingZiData> list = GameMgr.instance.GetDuoYingZiListByZiBaseId(zi_baseInfoId).FindAll(d => d != this);
        return list.Count == 0 ? null : list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// 剩余时间得分 每秒10分
    /// </summary>
    public int GetScore(float leftTime)
    {
        // Partial seconds round up: 12.3 seconds left scores 130, and 0 scores 0.
        return (int)Mathf.Ceil(leftTime) * 10;
    }

    /// <summary>
    /// 气泡内容 多音字加颜色
    /// </summary>
    public string QiPaoStr(string color)
    {
        string zi = GameMgr.instance.GetZiBaseInfoById(zi_baseInfoId).zi;
        // Wraps every occurrence of the character in the word in a color tag; color is a hex value
        // without '#', such as ff0000.
        return ci.Replace(zi, "<color=#" + color + ">" + zi + "</color>") + " " + pingying;
    }

    public override string ToString()
    {
        return "题库 id=" + id + " diff=" + diff + " zi=" + zi_baseInfoId + " ci=" + ci + " pinyin=" + pingying + " " + string.Join(",", zhengqueList);
    }
}
