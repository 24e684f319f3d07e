using System;
using System.Collections.Generic;

/// <summary>
/// 关卡数据
/// </summary>
public class GuanQiaData
{
    public EmFightType type;
    public int id;
    public int level;
    /// <summary>
    /// 首次通关奖励
    /// </summary>
    public int coins;
    /// <summary>
    /// 本关的多音字
    /// </summary>
    public int ziId;
    public bool isFinished;
    /// <summary>
    /// 本题的书写题目组 Clear之前不变
    /// </summary>
    private List<DuoYingZiData> shenxueList;

    public GuanQiaData()
    {
    }

    public GuanQiaData(Dictionary<string, object> row)
    {
        id = Convert.ToInt32(row["id"]);
        type = (EmFightType)Convert.ToInt32(row["type"]);
        level = Convert.ToInt32(row["level"]);
        coins = Convert.ToInt32(row["coins"]);
        ziId = Convert.ToInt32(row["zi"]);
    }

    public bool IsLocked(int progress)
    {
        return level > progress;
    }

    /// <summary>
    /// 本关要答出的所有读音
    /// </summary>
    public List<DuoYingZiData> GetBeiKaoList()
    {
        return GameMgr.instance.GetDuoYingZiListByZiBaseId(ziId);
    }

    public List<int> GetBeiKaoDuoYinZiID()
    {
        return GetBeiKaoList().ConvertAll(d => d.id);
    }

    public List<QiQiuData> GetQiQiuDataList_BeiKao()
    {
        return DuoYingZiData.GetQiQiuDataList(GetBeiKaoList());
    }

    /// <summary>
    /// 本轮是否答出了所有读音
    /// </summary>
    public bool IsEndBeiKao()
    {
        return GetBeiKaoList().TrueForAll(d => PlayerMgr.player_Self.curDaChuList.Contains(d.id));
    }

    /// <summary>
    /// The stage's questions in random order, those already answered this match first: question n
    /// (index n-1) is then always one not yet answered, since at most n-1 were.
    /// </summary>
    public List<DuoYingZiData> GetShenXueDuoYinZiListByDiff(int diff)
    {
        if (shenxueList == null)
        {
            List<DuoYingZiData> all = new List<DuoYingZiData>(GameMgr.instance.duoYingZiDic_key_duanwei[(EmDuanWeiType)diff]);
            shenxueList = new List<DuoYingZiData>();
            while (all.Count > 0)
            {
                DuoYingZiData data = all[UnityEngine.Random.Range(0, all.Count)];
                all.Remove(data);
                shenxueList.Insert(PlayerMgr.player_Self.curDaChuList.Contains(data.id) ? 0 : shenxueList.Count, data);
            }
        }
        return shenxueList;
    }

    public void Clear()
    {
        shenxueList = null;
    }

    public override string ToString()
    {
        return "关卡 id=" + id + " type=" + type + " level=" + level + " zi=" + ziId + " coins=" + coins;
    }
}
