/*
 * Holds one letter with its confusable letters and their tones. GetHunXiao picks one of the
 * confusable letters with equal chance, so hunxiaoList needs at least one entry.
 */
using System.Collections.Generic;

/// <summary>
/// 字母表数据 一个字母和它的混淆字母
/// </summary>
public class ZiMuData
{
    public EmZiMuType type;
    public string str;
    public EmDiaoType diaoType = EmDiaoType.EmDiaoType_Max;
    public List<string> hunxiaoList = new List<string>();
    public List<EmDiaoType> hunxiaoDiaoList = new List<EmDiaoType>();

    public string GetHunXiao()
    {
        return hunxiaoList[UnityEngine.Random.Range(0, hunxiaoList.Count)];
    }
}
