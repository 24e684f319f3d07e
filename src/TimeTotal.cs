/*
 * Drains a countdown while the fight is Playing and shows what is left as a bar fill. SetData sets
 * the total and refills the bar.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 倒计时进度条 第一次计时开始答题
/// </summary>
public class TimeTotal : MonoBehaviour
{
    public float leftTime;
    float totalTime;
    public Image bar;

    public void SetData(float time)
    {
        leftTime = totalTime = time;
        bar.fillAmount = 1;
    }

    void Update()
    {
        // Whichever TimeTotal updates first while the shared FightSceneMgr.gameStateType is Start
        // switches it to Playing.
        if (FightSceneMgr.gameStateType == EmGameStateType.EmGameStateType_Start)
        {
            FightSceneMgr.gameStateType = EmGameStateType.EmGameStateType_Playing;
        }
        if (FightSceneMgr.gameStateType != EmGameStateType.EmGameStateType_Playing)
        {
            return;
        }
        // Held at 0 or above. With a total of 10 and 2.5 left the fill is 0.25, and a total of 0
        // gives a fill of 0 rather than a division by zero.
        leftTime = Mathf.Max(0, leftTime - Time.deltaTime);
        bar.fillAmount = totalTime > 0 ? leftTime / totalTime : 0;
    }
}
