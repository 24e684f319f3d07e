/*
 * One rank row read from a config table by column name; a missing column throws
 * KeyNotFoundException, and Convert.ToInt32 throws on non-numeric cells. The coin reward is
 * derived from the base coin and the bonus percentage.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 段位数据
/// </summary>
public class DuanWeiData
{
    public EmDuanWeiType type;
    public string name;
    public string iconPath;
    /// <summary>
    /// 升段需要的胜场
    /// </summary>
    public int duanweiLevelUpCount;
    /// <summary>
    /// 段位奖励的道具
    /// </summary>
    public int getItemId;
    /// <summary>
    /// 题目难度阶段
    /// </summary>
    public EmDuanWeiType stage;
    private int jiacheng;
    private int coin;

    public DuanWeiData(Dictionary<string, object> row)
    {
        type = (EmDuanWeiType)Convert.ToInt32(row["type"]);
        name = row["name"].ToString();
        iconPath = row["icon"].ToString();
        duanweiLevelUpCount = Convert.ToInt32(row["count"]);
        getItemId = Convert.ToInt32(row["item"]);
        stage = (EmDuanWeiType)Convert.ToInt32(row["stage"]);
        jiacheng = Convert.ToInt32(row["jiacheng"]);
        coin = Convert.ToInt32(row["coin"]);
    }

    /// <summary>
    /// 金币加成 百分比
    /// </summary>
    public int JiaChen()
    {
        return jiacheng;
    }

    /// <summary>
    /// 一局的金币 胜利有加成 失败减半
    /// </summary>
    public int rewardCoin(bool win)
    {
        // Integer math: coin 100 with a 20 percent bonus gives 120 for a win and 50 for a loss;
        // coin 15 gives 7 for a loss.
        return win ? coin * (100 + jiacheng) / 100 : coin / 2;
    }

    public override string ToString()
    {
        return "段位 type=" + type + " name=" + name + " count=" + duanweiLevelUpCount + " stage=" + stage;
    }
}
