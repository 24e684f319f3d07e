/*
 * Shows a tip with the given text and colour and destroys it time seconds after Open, through
 * Invoke. SetData has to come before Open, because Open schedules with the current time. Des also
 * sets ShenXueUI.canTips back to true.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飘字提示 显示一段时间后消失
/// </summary>
public class TiShiTips : MonoBehaviour
{
    public Text text;
    public float time = 2f;

    public void SetData(string content, Color color, float time = 2f, int type = 0)
    {
        text.text = content;
        text.color = color;
        this.time = time;
    }

    public void Open()
    {
        gameObject.SetActive(true);
        Invoke("Des", time);
    }

    public void Des()
    {
        ShenXueUI.canTips = true;
        Destroy(gameObject);
    }
}
