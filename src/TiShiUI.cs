/*
 * A panel that shows its own content, with {0} filled from
 * DataMgr.LEVEL_SHENXUE_UNLOCK_BEIKAO_LEVELS, or else a text the caller passes in.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示面板 书写模式未开放 金币或段位不足
/// </summary>
public class TiShiUI : MonoBehaviour, UIBase
{
    public Text text;
    /// <summary>
    /// 面板自己的提示 {0}为开放书写模式的关卡
    /// </summary>
    public string content;

    public void Open()
    {
        Open(string.Empty);
    }

    public void Open(string s)
    {
        gameObject.SetActive(true);
        // Refresh runs first and a non-empty s then overwrites its text, so an empty s leaves the
        // panel's own message.
        Refresh();
        if (!string.IsNullOrEmpty(s))
            text.text = s;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        text.text = string.Format(content, DataMgr.LEVEL_SHENXUE_UNLOCK_BEIKAO_LEVELS);
    }
}
