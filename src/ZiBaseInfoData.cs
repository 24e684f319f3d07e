/*
 * Builds one character record from a table row's "id" and "zi" columns; ToString gives a line for
 * logging.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 字表数据
/// </summary>
public class ZiBaseInfoData
{
    public int id;
    public string zi;

    public ZiBaseInfoData(Dictionary<string, object> row)
    {
        id = Convert.ToInt32(row["id"]);
        zi = row["zi"].ToString();
    }

    public override string ToString()
    {
        return "字 id=" + id + " zi=" + zi;
    }
}
