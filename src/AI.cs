/*
 * Answers for the computer opponent: Launch schedules DaTi after a random delay between the AI
 * data's minTime and maxTime, and DaTi marks the AI's player state as Success or Fail by its
 * accuracy percentage. Awake registers this instance as PlayerMgr's curAi.
 */
using UnityEngine;

/// <summary>
/// 书写对战的电脑对手 每题按自己的时间和正确率答题
/// </summary>
public class AI : MonoBehaviour
{
    void Awake()
    {
        PlayerMgr.Instance.curAi = this;
    }

    public void Launch()
    {
        // Cancels any pending answer, so launching again never answers twice.
        CancelInvoke();
        AiData data = PlayerMgr.Instance.AI_Data.AiData;
        Invoke("DaTi", Random.Range(data.minTime, data.maxTime));
    }

    void DaTi()
    {
        // With accuracy 70, a roll of 0 to 99 succeeds for 0 to 69, which is 70 percent.
        bool isTrue = Random.Range(0, 100) < PlayerMgr.Instance.AI_Data.AiData.accuracy;
        PlayerMgr.Instance.AI_Data.playerGameStateType = isTrue ? EmPlayerGameStateType.EmPlayerGameStateType_Success : EmPlayerGameStateType.EmPlayerGameStateType_Fail;
    }

    public void Stop()
    {
        CancelInvoke();
    }
}
