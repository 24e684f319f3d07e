/*
 * Holds a player's rank and win progress, per-round answers and score, coins and owned items.
 * Coins and owned item ids are written through Single<DataMgr> under "player_coins" and
 * "player_items", with the items stored as ids each followed by '+'. ReSet clears the per-round
 * state. TryLevelUpDuanWei reads the AI opponent's score from PlayerMgr and the rank thresholds
 * from GameMgr to move the rank after a game.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家数据 玩家自己和AI对手共用
/// </summary>
public class PlayerData
{
    public string name;
    public EmDuanWeiType duanWeiType = EmDuanWeiType.EmDuanWeiType_XueQianBan_0;
    /// <summary>
    /// 段位对应的题目难度阶段
    /// </summary>
    public EmDuanWeiType duanWei_da_Type = EmDuanWeiType.EmDuanWeiType_Stage_1;
    public int touxiangid;
    public int kaPaiId;
    public int roleId;
    /// <summary>
    /// 当前段位的胜场
    /// </summary>
    public int curDuanweiLevelUpNum;
    /// <summary>
    /// 已经练习过的读音
    /// </summary>
    public List<int> beikaoDaChuLaiList = new List<int>();
    /// <summary>
    /// 本轮答出的读音
    /// </summary>
    public List<int> curDaChuList = new List<int>();
    /// <summary>
    /// Both state fields start at _Max, meaning no result yet, and ReSet returns them to it.
    /// </summary>
    public EmPlayerGameStateType playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Max;
    public EmPlayerGameStateType playerGameStateType_2 = EmPlayerGameStateType.EmPlayerGameStateType_Max;
    public float LeftTime;
    public int score;
    /// <summary>
    /// 每题结果 1对 -1错 0未答
    /// </summary>
    public int[] tiResultList = new int[5];
    public AiData AiData;
    private int coins;
    private List<int> hadItemList = new List<int>();

    /// <summary>
    /// stageId is cast directly to the rank, so the row's stage is read as a rank number from 1 to
    /// 21.
    /// </summary>
    public void InitAiData(Dictionary<string, object> row)
    {
        AiData = new AiData(row);
        duanWeiType = (EmDuanWeiType)AiData.stageId;
    }

    /// <summary>
    /// n may be negative, since BuyItem passes minus the price. With save false only the in-memory
    /// total changes, and the next saving call writes the combined total.
    /// </summary>
    public void AddCoins(int n, bool save)
    {
        coins += n;
        if (save)
        {
            Single<DataMgr>.Instance.SaveCacheData_Int("player_coins", coins);
        }
    }

    public int GetCoins()
    {
        return coins;
    }

    public void AddScore(int n)
    {
        score += n;
    }

    public int GetScore()
    {
        return score;
    }

    /// <summary>
    /// 新的一轮或一局
    /// </summary>
    public void ReSet()
    {
        playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Max;
        playerGameStateType_2 = EmPlayerGameStateType.EmPlayerGameStateType_Max;
        score = 0;
        LeftTime = 0;
        // A fresh zeroed array of the same length marks every question as unanswered.
        tiResultList = new int[tiResultList.Length];
        curDaChuList.Clear();
    }

    /// <summary>
    /// 本轮答出一个读音 已经答出过的返回false
    /// </summary>
    public bool AddcurDaChudyz(int id)
    {
        if (curDaChuList.Contains(id))
            return false;
        curDaChuList.Add(id);
        return true;
    }

    /// <summary>
    /// Merges ids into the practised list without duplicates, keeping the order in which ids were
    /// first seen.
    /// </summary>
    public void AddHadLianXidyz(List<int> ids)
    {
        foreach (int id in ids)
        {
            if (!beikaoDaChuLaiList.Contains(id))
                beikaoDaChuLaiList.Add(id);
        }
    }

    /// <summary>
    /// Returns null when nothing has been practised yet, before Random.Range is called on an empty
    /// range; otherwise every practised id has the same chance.
    /// </summary>
    public DuoYingZiData GetDuoYingZiByRangeHadDaChu()
    {
        if (beikaoDaChuLaiList.Count == 0)
            return null;
        return GameMgr.instance.GetDuoYingZiById(beikaoDaChuLaiList[UnityEngine.Random.Range(0, beikaoDaChuLaiList.Count)]);
    }

    public bool IsShenLi(int otherScore)
    {
        return score > otherScore;
    }

    /// <summary>
    /// 一局之后的段位变化 1升 -1降 0不变
    /// </summary>
    public int TryLevelUpDuanWei()
    {
        // Example with duanweiLevelUpCount 3: a counter of 2 plus a win gives 3, so the rank rises
        // by one, the counter restarts at 1 and the method returns 1; at BoShiShen_4 the counter
        // is held at 3 instead. A loss at 2 lowers the counter to 1 and keeps the rank. A loss at
        // 0 drops one rank, sets the counter to that rank's count minus 1 and returns -1, except
        // at XueQianBan_0, where nothing changes.
        int result = 0;
        // Read before the rank can change, so the win threshold is the one for the rank held when
        // the game ended.
        DuanWeiData data = GameMgr.instance.GetDuanWeiData(duanWeiType);
        // The opponent's score for the game has to be in place in PlayerMgr.Instance.AI_Data
        // before this call; IsShenLi needs a strictly higher score, so a tie counts as a loss.
        if (IsShenLi(PlayerMgr.Instance.AI_Data.GetScore()))
        {
            curDuanweiLevelUpNum++;
            if (curDuanweiLevelUpNum >= data.duanweiLevelUpCount)
            {
                if (duanWeiType == EmDuanWeiType.EmDuanWeiType_BoShiShen_4)
                {
                    curDuanweiLevelUpNum = data.duanweiLevelUpCount;
                }
                else
                {
                    duanWeiType++;
                    curDuanweiLevelUpNum = 1;
                    result = 1;
                }
            }
        }
        else if (curDuanweiLevelUpNum > 0)
        {
            curDuanweiLevelUpNum--;
        }
        else if (duanWeiType != EmDuanWeiType.EmDuanWeiType_XueQianBan_0)
        {
            duanWeiType--;
            curDuanweiLevelUpNum = GameMgr.instance.GetDuanWeiData(duanWeiType).duanweiLevelUpCount - 1;
            result = -1;
        }
        // Runs on every outcome, so the question stage always follows the current rank, even when
        // 0 is returned.
        duanWei_da_Type = GameMgr.instance.GetDuanWeiData(duanWeiType).stage;
        return result;
    }

    /// <summary>
    /// 穿戴的道具算已拥有
    /// </summary>
    public void SaveHadItemOnCreate()
    {
        hadItemList.Clear();
        // Splitting "3+7+" on '+' gives "3", "7" and a trailing empty piece, which is skipped; a
        // piece that is not a number makes int.Parse throw.
        foreach (string id in Single<DataMgr>.Instance.GetCacheData_String("player_items", string.Empty).Split('+'))
        {
            if (!string.IsNullOrEmpty(id))
                hadItemList.Add(int.Parse(id));
        }
        // The equipped head icon, card and role ids count as owned; Contains keeps one copy when
        // touxiangid and roleId are the same id.
        foreach (int id in new int[] { touxiangid, kaPaiId, roleId })
        {
            if (!hadItemList.Contains(id))
                hadItemList.Add(id);
        }
        // Writes the merged list back, so equipped items are kept as owned in the cache.
        SaveItems();
    }

    void SaveItems()
    {
        string s = string.Empty;
        foreach (int id in hadItemList)
        {
            // Each id is followed by '+', so [3, 7] is saved as "3+7+", which SaveHadItemOnCreate
            // splits back apart.
            s += id + "+";
        }
        Single<DataMgr>.Instance.SaveCacheData_String("player_items", s);
    }

    public bool IsHadItem(int id)
    {
        return hadItemList.Contains(id);
    }

    public bool IsZhuangBan(int id)
    {
        return id == touxiangid || id == kaPaiId || id == roleId;
    }

    /// <summary>
    /// 金币和段位都够才能买
    /// </summary>
    public bool CanBuyItem(int id)
    {
        ItemData data = GameMgr.instance.GetItemDataById(id);
        // Unknown ids give false. Example: 100 coins, price 80, rank 7 and stageId 7 give true. A
        // stageId of 0 passes every rank because ranks start at 1.
        return data != null && coins >= data.price && (int)duanWeiType >= data.stageId;
    }

    /// <summary>
    /// Does no checking of its own: it deducts the price and saves the coins at once, then appends
    /// the id and rewrites the whole item string.
    /// </summary>
    public void BuyItem(ItemData data)
    {
        AddCoins(-data.price, true);
        hadItemList.Add(data.id);
        SaveItems();
    }

    /// <summary>
    /// 穿戴道具 头像就是角色
    /// </summary>
    public void SetDataByShop(ItemData data)
    {
        if (data.type == EmItemType.EmItemType_HeadIcon)
        {
            touxiangid = data.id;
            roleId = data.id;
        }
        else
        {
            // Every type other than head icon goes to the card slot.
            kaPaiId = data.id;
        }
        PlayerMgr.Instance.SavePlayerData();
    }
}
