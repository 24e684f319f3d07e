/*
 * Tracks the lines drawn in the fight scene: Awake publishes this instance as Instance, GetOneLine
 * clones the hidden template under the same parent, shows it and records it, and the two ClearLine
 * overloads remove lines from the record.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 连线管理
/// </summary>
public class DrawLineMgr : MonoBehaviour
{
    public static DrawLineMgr Instance;
    /// <summary>
    /// 线的模板
    /// </summary>
    public UIMeshLineItem lineTemplate;
    List<UIMeshLineItem> lineList = new List<UIMeshLineItem>();

    void Awake()
    {
        Instance = this;
    }

    public UIMeshLineItem GetOneLine()
    {
        UIMeshLineItem line = Instantiate(lineTemplate);
        line.transform.parent = lineTemplate.transform.parent;
        // Reparenting can change the scale, so it is reset to one.
        line.transform.localScale = Vector3.one;
        line.gameObject.SetActive(true);
        lineList.Add(line);
        return line;
    }

    public void ClearLine(bool force)
    {
        // Drops destroyed lines and those whose Clear returns true; the other lines stay in the
        // list.
        lineList.RemoveAll(line => !line || line.Clear(force));
    }

    /// <summary>
    /// 清除这根线之后的连线
    /// </summary>
    public void ClearLine(int index)
    {
        // Clears from the last line down to index + 1 and keeps the line at index; an index of -1
        // clears them all.
        for (int i = lineList.Count - 1; i > index; i--)
        {
            lineList[i].Clear(true);
            lineList.RemoveAt(i);
        }
    }
}
