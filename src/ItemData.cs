/*
 * Builds one item record from a table row keyed by column name, converting each cell with Convert
 * or ToString. A missing column throws KeyNotFoundException, and a non-numeric value in a numeric
 * column throws during conversion.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 道具数据
/// </summary>
public class ItemData
{
    public int id;
    public EmItemType type;
    public string name;
    public string path;
    public int price;
    /// <summary>
    /// 0 金币购买 否则需要的段位
    /// </summary>
    public int stageId;

    public ItemData(Dictionary<string, object> row)
    {
        id = Convert.ToInt32(row["id"]);
        type = (EmItemType)Convert.ToInt32(row["type"]);
        name = row["name"].ToString();
        path = row["path"].ToString();
        price = Convert.ToInt32(row["price"]);
        // The "stage" column becomes stageId, which PlayerData.CanBuyItem compares with the
        // player's rank number.
        stageId = Convert.ToInt32(row["stage"]);
    }

    public override string ToString()
    {
        return "道具 id=" + id + " type=" + type + " name=" + name + " price=" + price + " stage=" + stageId;
    }
}
