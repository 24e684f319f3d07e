/*
 * Drives the balloon-picking round. On each frame Update first lets CheckEnd settle any pending
 * success or failure held in the PlayerMgr state. It then judges a finished three-balloon pick,
 * and last it reads new mouse input. MouseOpt adds or removes balloons in selectedQiQiuList while
 * the button is held, and PanDuan reorders a full pick as initial, final, tone and sets emPanDuan.
 * When emPanDuan is EmPanDuan_TwoLine and canJiSuanDaAn is set, IsTrueDuoYingZi compares the pick
 * with the level data, and the outcome is written to playerGameStateType for CheckEnd to handle on
 * a later frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// 输入和 输入在游戏中的各种规则
/// </summary>
public class RuleMgr : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; if several instances exist, the last one to wake overwrites it.
    /// </summary>
    public static RuleMgr Instance;
    /// <summary>
    /// 输入的 列表 里面的气球就是排序的气球
    /// </summary>
    List<QiQiu> selectedQiQiuList = new List<QiQiu>();
    /// <summary>
    /// Picks which input handler Update calls: MouseOpt for EmOptMode_Mouse, TouchOpt for
    /// EmOptMode_Touch, and neither for any other value.
    /// </summary>
    public EmOptMode emOptMode;
    /// <summary>
    /// 第一次操作，将保留一根线，并设置线的位置
    /// </summary>
    public bool isFirstOptQiQiu=true;
    /// <summary>
    /// 当前所在操作的线
    /// </summary>
    public UIMeshLineItem curLine;
    /// <summary>
    /// linePos1 is the world position of the balloon picked last, and linePos2 is the mouse
    /// position stored in the previous frame; MouseOpt passes both to curLine.
    /// </summary>
    Vector3 linePos1, linePos2;
    /// <summary>
    /// Count of picked balloons, kept in step with selectedQiQiuList by each add and remove in
    /// MouseOpt and TryCancelHighQiQiu. MouseOpt uses it to choose which branch runs, and ReSetData
    /// sets it back to 0.
    /// </summary>
    int curSelectedQiQiuCount;
    /// <summary>
    /// Judging state. PanDuan sets TwoLine for a well-formed pick or EMPanDuan_Error otherwise, and
    /// Update consumes TwoLine once canJiSuanDaAn is set. EmPanDuan_Max stops MouseOpt from taking
    /// presses, and Error makes the next frame drop the pick. ReSetData leaves it unchanged.
    /// </summary>
    EmPanDuan emPanDuan;
    /// <summary>
    ///  每次操作直接调用判断方法而不是等玩家输入完成后判断方法调用
    /// </summary>
    bool IsOptStart;

    /// <summary>
    /// 是否为答案，通过钱球操作 
    /// 直接给出答案
    /// </summary>
    public void GiveTheAnswerDirectly(DuoYingZiData data)
    {
        // Any partial pick the player made is dropped before the answer balloons are added.
        ReSetData();
        // No result is pending until the pick is judged, so CheckEnd does not act on it first.
        PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Max;
        // Setting TwoLine with canJiSuanDaAn true makes the next Playing frame of Update judge
        // this pick as if the player had finished and released the mouse.
        emPanDuan = EmPanDuan.EmPanDuan_TwoLine;
        canJiSuanDaAn = true;
        for (int i = 0; i < FightSceneMgr.Instance.QiQiuList.Count; i++)
        {
            QiQiu qQiu = FightSceneMgr.Instance.QiQiuList[i];
            // A balloon is added by the first test it passes. The first four balloons are checked
            // against the first correct letter, the first eight against the second, and the first
            // thirteen against the tone type. For example, the balloon at index 5 can only match
            // the second letter or the tone. The list keeps the scan order of QiQiuList, and
            // IsTrueDuoYingZi later reads it by position.
            if (i<4&&qQiu.data.Zimu.CompareTo(data.zhengqueList[0])==0)
            {
                selectedQiQiuList.Add(qQiu);
                continue;
            }
            if (i < 8&&qQiu.data.Zimu.CompareTo(data.zhengqueList[1]) == 0)
            {
                selectedQiQiuList.Add(qQiu);
                continue;
            }
            if (i < 13&&qQiu.data.diaoType == data.diaoType)
            {
                selectedQiQiuList.Add(qQiu);
                continue;
            }
        }
        // Each chosen balloon is shown on the beikaoUI panel, whatever the scene type.
        for (int i = 0; i < selectedQiQiuList.Count; i++)
        {
            Single<UIMgr>.Instance.beikaoUI.ShowXianShi(selectedQiQiuList[i].data);
        }
    }
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // This runs before the Playing check, so once the game is over the lines are cleared on
        // every frame, including lines left from the frame in which the result was decided.
        if (FightSceneMgr.gameStateType == EmGameStateType.EmGameStateType_Over)
        {
            //界面结束的时候 要把线给清除掉，如果本帧的判断结果是 三条线的时候 线不会清理掉
            DrawLineMgr.Instance.ClearLine(true);
        }
        if (FightSceneMgr.gameStateType != EmGameStateType.EmGameStateType_Playing)
        {
            return;
        }
        // A true result from CheckEnd means the round or game moved on this frame, so judging and
        // input wait for the next frame.
        if (CheckEnd())
        {
            return;
        }
        if (emPanDuan == EmPanDuan.EmPanDuan_TwoLine&&canJiSuanDaAn)
        {
            // canJiSuanDaAn is cleared and emPanDuan moved off TwoLine at once, so a pick is
            // judged only once even though the result UI stays up for several frames.
            canJiSuanDaAn = false;
            emPanDuan = EmPanDuan.EmPanDuan_NoOneLine;
            Single<UIMgr>.Instance.OpenMask();
            DuoYingZiData tempData = null;
            //成功时，答对显示成功倒数。显示正确答案结束页，持续4秒
            if (IsTrueDuoYingZi(out tempData))
            {
                // When AddcurDaChudyz returns false, the else branch only clears the shown letters
                // after a delay and closes the mask. playerGameStateType is not set to Success
                // there, so CheckEnd has nothing to report.
                if (PlayerMgr.player_Self.AddcurDaChudyz(tempData.id))
                {
                    Single<UIMgr>.Instance.beikaoUI.ShowMiaoShu(tempData.id);
                    Single<UIMgr>.Instance.beikaoUI.TrueOrErrorShow_TiShi(tempData);
                    // CheckEnd picks up this Success on a following frame to show the result and
                    // decide whether the level or the round ends.
                    PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Success;
                    for (int i = 0; i < selectedQiQiuList.Count; i++)
                    {
                        Single<UIMgr>.Instance.shenxueUI.ShowTiShi_content_Player(selectedQiQiuList[i].data);
                    }
                }
                else
                {
                    Single<UIMgr>.Instance.beikaoUI.ClearXianShi_Delay(() => {

                        Single<UIMgr>.Instance.CloseMask();
                    });
                }
                // In ShenXue a correct answer leaves emPanDuan at Max. MouseOpt then returns
                // before reading any press until CheckEnd sets NoOneLine for the next question.
                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
                {
                    emPanDuan = EmPanDuan.EmPanDuan_Max;
                }
            }
            else
            {
                //不成功时，答错播放振动和红色。也需要显示答案，持续4秒 ，显示现在的结果什么样子。所有气球都变成了报考的颜色
                PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Fail;
                // In BeiKao the Fail just set is handled by CheckEnd on the next frame; only the
                // tip is shown here.
                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
                {
                    Single<UIMgr>.Instance.beikaoUI.TrueOrErrorShow_TiShi(null);
                    
                }
                // The picked balloons are shown on the shenxueUI panel in both scene types, before
                // ReSetData below empties the list.
                for (int i = 0; i < selectedQiQiuList.Count; i++)
                {
                    Single<UIMgr>.Instance.shenxueUI.ShowTiShi_content_Player(selectedQiQiuList[i].data);
                }
                // In ShenXue a wrong answer also turns off GameMgr.instance.CanInputOpt, so
                // MouseOpt ignores input until that flag is set again.
                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
                {
                    Single<UIMgr>.Instance.shenxueUI.ClearXianShi_Player();
                    Single<UIMgr>.Instance.shenxueUI.TrueOrErrorShow(false, true);
                    Single<UIMgr>.Instance.OpenMask();
                    GameMgr.instance.CanInputOpt = false;
                }
            }
            // The pick is cleared only after the result UI calls, because those calls read
            // selectedQiQiuList.
            ReSetData();
        }

        // An Error from PanDuan or from the Space key is handled here: the pick is dropped and
        // judging goes back to NoOneLine. Because this check is chained with the input handlers,
        // no input is read in that frame.
        if (emPanDuan == EmPanDuan.EMPanDuan_Error)
        {
            ReSetData();
            emPanDuan = EmPanDuan.EmPanDuan_NoOneLine;
        }
        else if (emOptMode == EmOptMode.EmOptMode_Mouse)
        {
            MouseOpt();
        }
        else if (emOptMode == EmOptMode.EmOptMode_Touch)
        {
            TouchOpt();
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space marks the current pick as an error; the reset happens in the next frame's
            // checks.
            emPanDuan = EmPanDuan.EMPanDuan_Error;
        }
    }

    /// <summary>
    /// Returns true with the matching data when the ordered pick (index 0 initial, 1 final, 2 tone)
    /// fits the current question. d_data stays null on every other path. It reads indices up to 2,
    /// so the pick must hold three balloons.
    /// </summary>
    bool IsTrueDuoYingZi(out DuoYingZiData d_data)
    {
        d_data = null;
        if (FightSceneMgr.Instance.curGuanQiaData==null)
        {
            return false;
        }
       if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
       {
            // ShenXue checks one fixed question. It takes the list chosen by duanWei_da_Type and
            // indexes it by curShenXueTiNum minus one, so question 1 reads element 0.
            List<DuoYingZiData> shenXueData = FightSceneMgr.Instance.curGuanQiaData.GetShenXueDuoYinZiListByDiff((int)PlayerMgr.player_Self.duanWei_da_Type);
            DuoYingZiData x = shenXueData[DataMgr.curShenXueTiNum - 1];
            // Every pick but the last is compared with zhengqueList in order, so with three picks
            // that means indices 0 and 1, and one mismatch fails at once. The tone at index 2 must
            // then equal the question's diaoType, or the method falls through to the final return
            // false.
            for (int i = 0; i < selectedQiQiuList.Count - 1; i++)
            {
                if (selectedQiQiuList[i].data.Zimu.CompareTo(x.zhengqueList[i]) != 0)
                {
                    return false;
                }
            }
            if (selectedQiQiuList[2].data.diaoType == x.diaoType)
            {
                d_data = x;
                return true;
            }
        }
        else if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
        {
            // BeiKao accepts any word in the level's list; the first entry whose two letters and
            // tone all match the pick is returned.
            List<DuoYingZiData> beikaoList = FightSceneMgr.Instance.curGuanQiaData.GetBeiKaoList();
            for (int i = 0; i < beikaoList.Count; i++)
            {
                if (selectedQiQiuList[0].data.Zimu.CompareTo(beikaoList[i].zhengqueList[0])==0 && selectedQiQiuList[1].data.Zimu.CompareTo(beikaoList[i].zhengqueList[1])==0&&selectedQiQiuList[2].data.diaoType==beikaoList[i].diaoType)
                {
                    d_data = beikaoList[i];
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Turns a pending player or AI result into UI changes and progress. It returns true only when
    /// the game ends or a ShenXue round completes, which makes Update skip judging and input for
    /// that frame.
    /// </summary>
    bool CheckEnd()
    {
        if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
        {
            // Each result is handled once: after acting, the state is set to Max so later frames
            // see nothing pending.
            if (PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Fail)
            {
                //显示 错误显示
                Single<UIMgr>.Instance.beikaoUI.TrueOrErrorShow_xianShi(false);
                Single<UIMgr>.Instance.beikaoUI.ClearXianShi_Delay(() => {
                    Single<UIMgr>.Instance.CloseMask();
                });
                PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Max;
            }
            else if (PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success)
            {
                //显示 成功显示
                Single<UIMgr>.Instance.beikaoUI.TrueOrErrorShow_xianShi(true);
                PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Max;
                //这一步需要检测进度，委消失才算完成本轮报考
                if (FightSceneMgr.Instance.curGuanQiaData.IsEndBeiKao())
                {
                    FightSceneMgr.gameStateType = EmGameStateType.EmGameStateType_Over;
                    // Success is written back after the Max above, so the final state shows a win.
                    // Update stops calling CheckEnd once gameStateType is Over, so this result is
                    // not handled again.
                    PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Success;
                    Single<UIMgr>.Instance.beikaoUI.TimeStop();
                    DataMgr.TryUnLockNextLevel();
                    PlayerMgr.player_Self.AddHadLianXidyz(FightSceneMgr.Instance.curGuanQiaData.GetBeiKaoDuoYinZiID());
                    Single<UIMgr>.Instance.OpenMask();
                    Single<UIMgr>.Instance.gameOverUI.OpenDelay();
                    Single<UIMgr>.Instance.beikaoUI.ClearXianShi_Delay(() => { });// 这个时候 消除即可
                    ReSetData();
                    return true;
                }
                else
                {
                    // The mask closes once the shown letters are cleared, so the player can pick
                    // the next word.
                    Single<UIMgr>.Instance.beikaoUI.ClearXianShi_Delay(() =>
                    {
                        //计时继续，进行下一轮报考
                        Single<UIMgr>.Instance.CloseMask();
                    });
                    return false;
                }
            }
            return false;
        }
        // In ShenXue the player and the AI each have a second state, playerGameStateType_2, set to
        // Finished the first time their Success or Fail is seen. This makes each side's result
        // effects run once per round.
        if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
        {
            #region 本轮 答题 成功  未完成
            //AI
            if (PlayerMgr.Instance.AI_Data.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success && PlayerMgr.Instance.AI_Data.playerGameStateType_2 != EmPlayerGameStateType.EmPlayerGameStateType_Finished)
            {
                PlayerMgr.Instance.AI_Data.playerGameStateType_2 = EmPlayerGameStateType.EmPlayerGameStateType_Finished;
                Single<UIMgr>.Instance.shenxueUI.ShowFenAnim(false);
            }
            if (PlayerMgr.Instance.AI_Data.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Fail && PlayerMgr.Instance.AI_Data.playerGameStateType_2 != EmPlayerGameStateType.EmPlayerGameStateType_Finished)
            {
                PlayerMgr.Instance.AI_Data.playerGameStateType_2 = EmPlayerGameStateType.EmPlayerGameStateType_Finished;
            }
            // 玩家
            if (PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success && PlayerMgr.player_Self.playerGameStateType_2 != EmPlayerGameStateType.EmPlayerGameStateType_Finished)
            {
                PlayerMgr.player_Self.playerGameStateType_2 = EmPlayerGameStateType.EmPlayerGameStateType_Finished;
                Single<UIMgr>.Instance.shenxueUI.ShowFenAnim(true);
                Single<UIMgr>.Instance.shenxueUI.TrueOrErrorShow(PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success, true);
                Single<UIMgr>.Instance.OpenMask();
            }
            if (PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Fail && PlayerMgr.player_Self.playerGameStateType_2 != EmPlayerGameStateType.EmPlayerGameStateType_Finished)
            {
                // A player failure clears the player's shown letters and lines and turns off input
                // for the rest of the round.
                PlayerMgr.player_Self.playerGameStateType_2 = EmPlayerGameStateType.EmPlayerGameStateType_Finished;
                Single<UIMgr>.Instance.shenxueUI.ClearXianShi_Player();
                GameMgr.instance.CanInputOpt = false;
                DrawLineMgr.Instance.ClearLine(true);
                Single<UIMgr>.Instance.OpenMask();
            }
            #endregion

            #region 本轮 答题 完成 
            // The round closes only when both sides are Finished. Both results and question counts
            // are shown, the question number moves on, and the game pauses while the next question
            // or the end is set up.
            if (PlayerMgr.Instance.AI_Data.playerGameStateType_2 == EmPlayerGameStateType.EmPlayerGameStateType_Finished && PlayerMgr.player_Self.playerGameStateType_2 == EmPlayerGameStateType.EmPlayerGameStateType_Finished)
            {
                Single<UIMgr>.Instance.shenxueUI.TrueOrErrorShow(PlayerMgr.Instance.AI_Data.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success,false);
                Single<UIMgr>.Instance.shenxueUI.ShowXianShi_content_Ai(PlayerMgr.Instance.AI_Data.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success);
                Single<UIMgr>.Instance.OpenMask();
                Single<UIMgr>.Instance.shenxueUI.ShowTiNum(PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success, true);
                Single<UIMgr>.Instance.shenxueUI.ShowTiNum(PlayerMgr.Instance.AI_Data.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success, false);
                Single<UIMgr>.Instance.shenxueUI.Refresh();
                // The number is incremented before IsEndShenXue, so that check sees the number of
                // the question that would come next.
                DataMgr.curShenXueTiNum++;
                FightSceneMgr.gameStateType = EmGameStateType.EmGameStateType_Pause;
                if (!DataMgr.IsEndShenXue())
                {
                    ReSetData();
                    DrawLineMgr.Instance.ClearLine(true);
                    emPanDuan = EmPanDuan.EmPanDuan_NoOneLine;
                    FightSceneMgr.Instance.ShenXueNextTi();
                }
                else
                {
                    FightSceneMgr.gameStateType = EmGameStateType.EmGameStateType_Over;
                    FightSceneMgr.Instance.ShenXueOver();
                    PlayerMgr.Instance.IsLevelUpDuanWei= PlayerMgr.player_Self.TryLevelUpDuanWei();
                    // Streak counter: when IsThreeUpSuccess holds, a match the player did not win
                    // resets the count, and when IsThreeUpFail holds, a win resets it. Otherwise
                    // UpdateLianXuCount receives the win result, which IsShenLi decides against
                    // the AI score.
                    ReSetData();
                    
                    //更新控制冷却
                    if (PlayerMgr.Instance.IsThreeUpSuccess())
                    {
                        if (!PlayerMgr.player_Self.IsShenLi(PlayerMgr.Instance.AI_Data.GetScore()))
                        {
                            PlayerMgr.Instance.ResetLianXuCount();
                        }
                    }
                    else if (PlayerMgr.Instance.IsThreeUpFail())
                    {
                        if (PlayerMgr.player_Self.IsShenLi(PlayerMgr.Instance.AI_Data.GetScore()))
                        {
                            PlayerMgr.Instance.ResetLianXuCount();
                        }
                    }
                    else
                    {
                        PlayerMgr.Instance.UpdateLianXuCount(PlayerMgr.player_Self.IsShenLi(PlayerMgr.Instance.AI_Data.GetScore()));
                    }
                }
                return true;
            }
            return false;
            #endregion
        }
        return false;
    }


    /// <summary>
    /// Returns the selection to empty. It cancels each balloon's selected look, clears lines with
    /// ClearLine(false), and resets the count, the start flag and the first-pick flag. emPanDuan
    /// and canJiSuanDaAn are left as they are, so callers set them.
    /// </summary>
    void ReSetData()
    {
        curLine = null;
        // 清理线
        DrawLineMgr.Instance.ClearLine(false);
        // 清理输入
        for (int i = 0; i < selectedQiQiuList.Count; i++)
        {
            // CancelSelect has to run before the Clear below, since after that the balloons are no
            // longer reachable from this list.
            selectedQiQiuList[i].btclickScale.CancelSelect();
        }
        isFirstOptQiQiu = true;

        curSelectedQiQiuCount = 0;
        selectedQiQiuList.Clear();
        IsOptStart = false;
    }

    /// <summary>
    /// Called after each add at count 2; it does nothing unless the pick holds three balloons. It
    /// reorders the pick into initial, final, tone and marks it TwoLine or EMPanDuan_Error.
    /// </summary>
    void PanDuan()
    {
        if (selectedQiQiuList.Count != 3)
        {
            return;
        }

        List<QiQiu> newList = new List<QiQiu>();
        // Each pass takes at most one balloon of each type. The selection has to hold one initial,
        // one final and one tone for newList to reach 3, and TryCancelHighQiQiu keeps the types
        // distinct.
        while (newList.Count < 3)
        {
            for (int i = 0; i < selectedQiQiuList.Count; i++)
            {
                if (selectedQiQiuList[i].type == EmZiMuType.EmType_Shen && !newList.Contains(selectedQiQiuList[i]))
                {
                    newList.Add(selectedQiQiuList[i]);
                    break;
                }
            }
            for (int i = 0; i < selectedQiQiuList.Count; i++)
            {
                if (selectedQiQiuList[i].type == EmZiMuType.EmType_Yun && !newList.Contains(selectedQiQiuList[i]))
                {
                    newList.Add(selectedQiQiuList[i]);
                    break;
                }
            }
            for (int i = 0; i < selectedQiQiuList.Count; i++)
            {
                if (selectedQiQiuList[i].type == EmZiMuType.EmType_Diao && !newList.Contains(selectedQiQiuList[i]))
                {
                    newList.Add(selectedQiQiuList[i]);
                    break;
                }
            }
        }
        // The list is replaced by the ordered copy, so IsTrueDuoYingZi can read the letters by
        // position.
        selectedQiQiuList = newList;

        //已经操作三个了
        if (selectedQiQiuList.Count == 3)
        {
            //出去输入非调声音判断，剩余判断
            if (selectedQiQiuList[2] != null && selectedQiQiuList[2].data.type == EmZiMuType.EmType_Diao &&
                selectedQiQiuList[1] != null && selectedQiQiuList[1].data.type == EmZiMuType.EmType_Yun)
            {
                emPanDuan = EmPanDuan.EmPanDuan_TwoLine;
            }
            else
            {
                emPanDuan = EmPanDuan.EMPanDuan_Error;
            }
        }
    }

    /// <summary>
    /// Set when a pick may be scored: by MouseOpt on button release while TwoLine, or by
    /// GiveTheAnswerDirectly. Update clears it when judging.
    /// </summary>
    bool canJiSuanDaAn;
    /// <summary>
    /// Reads one frame of mouse input. A press starts a stroke, holding over a balloon toggles it
    /// in or out of the pick, and release allows judging.
    /// </summary>
    void MouseOpt()
    {
        if (!GameMgr.instance.CanInputOpt)
        {
            return;
        }
        //鼠标弹起时按住时间太久,也算答案
        if (Input.GetMouseButtonUp(0)&&emPanDuan== EmPanDuan.EmPanDuan_TwoLine)
        {
            canJiSuanDaAn = true;
        }
        #region Mouse Input
        // Max blocks new presses and strokes, though the release check above still runs first.
        if (emPanDuan == EmPanDuan.EmPanDuan_Max)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            IsOptStart = true;
            if (curLine == null)
            {
                // The line is taken from DrawLineMgr and hidden at once; it is reused across
                // presses until ReSetData sets curLine to null.
                curLine = DrawLineMgr.Instance.GetOneLine();
                curLine.Hide();
            }
            if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
            {
                // A new press after a ShenXue failure clears the player's old tips and the pending
                // state.
                if (PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Fail)
                {
                    Single<UIMgr>.Instance.shenxueUI.ClearTiShi_Player();
                    PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Max;
                }
            }
        }
        if (IsOptStart)
        {
            if (Input.GetMouseButton(0))
            {
                Vector3 t_pos = Input.mousePosition;
                // The line runs from the last picked balloon to the mouse position stored in the
                // previous frame, because linePos2 is updated only after this call.
                if (curSelectedQiQiuCount != 0)
                {
                    if (curLine != null)
                    {
                        curLine.UpdatePos(linePos1, linePos2);
                    }
                }
                linePos2 = t_pos;

                // Branches run from 2 down to 0, so a balloon added in one branch raises the count
                // past the branches already done and cannot be added twice in a frame. isClick is
                // also cleared on use, so each click registers once.
                if (curSelectedQiQiuCount == 2)
                {
                    Collider2D col = Physics2D.OverlapPoint(Input.mousePosition);
                    if (col && col.transform.tag == "QiQiu")
                    {
                        QiQiu qiQiu = col.transform.GetComponent<QiQiu>();
                        if (qiQiu.btclickScale.isClick)
                        {
                            qiQiu.btclickScale.isClick = false;
                            if (qiQiu.btclickScale.isSelectedStage)
                            {
                                // isSelectedStage decides the toggle: true adds the balloon after
                                // dropping any picked balloon of the same type, and false removes
                                // it. For example, with picks [initial A, final B], touching
                                // initial C removes A and adds C, giving count 2 and [B, C].
                                TryCancelHighQiQiu(qiQiu);
                                curSelectedQiQiuCount += 1;
                                selectedQiQiuList.Add(qiQiu);
                                linePos1 = qiQiu.transform.position;

                                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
                                {
                                    Single<UIMgr>.Instance.beikaoUI.ShowXianShi(qiQiu.data);
                                }
                                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
                                {
                                    Single<UIMgr>.Instance.shenxueUI.ShowXianShi_Player(qiQiu.data);
                                }
                                // With only two picks after a swap, PanDuan returns without
                                // acting.
                                PanDuan();
                            }
                            else
                            {
                                curSelectedQiQiuCount -= 1;
                                selectedQiQiuList.Remove(qiQiu);
                                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
                                {
                                    Single<UIMgr>.Instance.beikaoUI.HideOneXianShi(qiQiu.data.type);
                                }
                                else if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
                                {
                                    Single<UIMgr>.Instance.shenxueUI.HideOneXianShi_Player(qiQiu.data.type);
                                }
                            }
                        }
                    }
                }
                // Same toggle as the branch above, but a second pick never completes the set, so
                // PanDuan is not called.
                if (curSelectedQiQiuCount == 1)
                {
                    Collider2D col = Physics2D.OverlapPoint(Input.mousePosition);
                    if (col && col.transform.tag == "QiQiu")
                    {
                        QiQiu qiQiu = col.transform.GetComponent<QiQiu>();
                        if (qiQiu.btclickScale.isClick)
                        {
                            qiQiu.btclickScale.isClick = false;
                            if (qiQiu.btclickScale.isSelectedStage)
                            {
                                TryCancelHighQiQiu(qiQiu);
                                curSelectedQiQiuCount += 1;
                                selectedQiQiuList.Add(qiQiu);
                                linePos1 = qiQiu.transform.position;

                                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
                                {
                                    Single<UIMgr>.Instance.beikaoUI.ShowXianShi(qiQiu.data);
                                }
                                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
                                {
                                    Single<UIMgr>.Instance.shenxueUI.ShowXianShi_Player(qiQiu.data);
                                }
                            }
                            else
                            {
                                curSelectedQiQiuCount -= 1;
                                selectedQiQiuList.Remove(qiQiu);

                                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
                                {
                                    Single<UIMgr>.Instance.beikaoUI.HideOneXianShi(qiQiu.data.type);
                                }
                                else if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
                                {
                                    Single<UIMgr>.Instance.shenxueUI.HideOneXianShi_Player(qiQiu.data.type);
                                }
                            }
                        }
                    }
                }
                // The first pick needs no type check, and with the list empty there is nothing to
                // remove, so only the add path exists.
                if (curSelectedQiQiuCount == 0)
                {
                    Collider2D col = Physics2D.OverlapPoint(Input.mousePosition);
                    if (col && col.transform.tag == "QiQiu")
                    {

                        QiQiu qiQiu = col.transform.GetComponent<QiQiu>();
                        if (qiQiu.btclickScale.isClick)
                        {
                            qiQiu.btclickScale.isClick = false;
                            if (qiQiu.btclickScale.isSelectedStage)
                            {
                                curSelectedQiQiuCount += 1;
                                selectedQiQiuList.Add(qiQiu);
                                linePos1 = qiQiu.transform.position;

                                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
                                {
                                    Single<UIMgr>.Instance.beikaoUI.ShowXianShi(qiQiu.data);
                                }
                                if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
                                {
                                    Single<UIMgr>.Instance.shenxueUI.ShowXianShi_Player(qiQiu.data);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }

    void TouchOpt()
    {
    }
    /// <summary>
    /// 是否重复类型气球，碰到重复类型气球则进行替换操作
    /// </summary>
    public bool IsChongFuTypeQiQiu(EmZiMuType type)
    {
        // Returns true as soon as a picked balloon's data.type equals type; an empty pick returns
        // false.
        for (int i = 0; i < selectedQiQiuList.Count; i++)
        {
            if (selectedQiQiuList[i].data.type == type)
            {
                return true;
            }
        }
        return false;
    }
    public void TryCancelHighQiQiu(QiQiu q)
    {
        // Removes only the first other picked balloon whose type matches q, cancels its selected
        // look and lowers the count; q itself is never removed.
        for (int i = 0; i < selectedQiQiuList.Count; i++)
        {
            if (selectedQiQiuList[i] != q &&
                selectedQiQiuList[i].data.type == q.type)
            {
                selectedQiQiuList[i].btclickScale.CancelSelect();
                selectedQiQiuList.RemoveAt(i);
                curSelectedQiQiuCount -= 1;
                return;
            }
        }
    }

    bool IsHuiCheQiQiu(QiQiu q)
    {
        // Steps back one pick when the balloon touched is the one before the last. With two picks,
        // touching the first drops the second and its line; with three, touching the second drops
        // the third. Any other case returns false and changes nothing.
        int index = selectedQiQiuList.IndexOf(q);
        if (curSelectedQiQiuCount == 2 && index == 0)
        {
            DrawLineMgr.Instance.ClearLine(index);
            if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
            {
                Single<UIMgr>.Instance.beikaoUI.HideOneXianShi(selectedQiQiuList[1].data.type);
            }
            else if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
            {
                Single<UIMgr>.Instance.shenxueUI.HideOneXianShi_Player(selectedQiQiuList[1].data.type);
            }       
            selectedQiQiuList.RemoveAt(1);
            curSelectedQiQiuCount = 1;

            emPanDuan = EmPanDuan.EmPanDuan_NoOneLine;
            return true;
        }
        else if (curSelectedQiQiuCount == 3 && index == 1)
        {
            DrawLineMgr.Instance.ClearLine(index);
            if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
            {
                Single<UIMgr>.Instance.beikaoUI.HideOneXianShi(selectedQiQiuList[2].data.type);
            }
            else if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
            {
                Single<UIMgr>.Instance.shenxueUI.HideOneXianShi_Player(selectedQiQiuList[2].data.type);
            }           
            selectedQiQiuList.RemoveAt(2);
            curSelectedQiQiuCount = 2;

            emPanDuan = EmPanDuan.EmPanDuan_OneLine;
            return true;
        }
        return false;
    }

  public  void ShenXue_TimeEnd()
    {
        // When ShenXue time runs out with an unfinished pick, the pick and the player's shown
        // letters are dropped; a full three-balloon pick is left in place.
        if (selectedQiQiuList.Count < 3)
        {
            ReSetData();
            Single<UIMgr>.Instance.shenxueUI.ClearTiShi_Player();
            Single<UIMgr>.Instance.shenxueUI.ClearXianShi_Player();
        }
    }
}
