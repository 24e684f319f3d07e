using System;
using System.Collections.Generic;

/// <summary>
/// AI数据 段位 正确率 答题时间
/// </summary>
public class AiData
{
    public int id;
    /// <summary>
    /// AI的段位
    /// </summary>
    public int stageId;
    /// <summary>
    /// 正确率 百分比
    /// </summary>
    public int accuracy;
    public float minTime;
    public float maxTime;

    public AiData(Dictionary<string, object> row)
    {
        id = Convert.ToInt32(row["id"]);
        stageId = Convert.ToInt32(row["stage"]);
        accuracy = Convert.ToInt32(row["accuracy"]);
        minTime = Convert.ToSingle(row["minTime"]);
        maxTime = Convert.ToSingle(row["maxTime"]);
    }

    /// <summary>
    /// 新的一局 本局的状态都在PlayerData里 这里没有要重置的
    /// </summary>
    public void Init()
    {
    }

    public override string ToString()
    {
        return "AI id=" + id + " stage=" + stageId + " accuracy=" + accuracy + " time=" + minTime + "-" + maxTime;
    }
}
