/*
 * Runs the round in which the player finds every reading of one character. Open resets the
 * player's answers, shows the level and the character, clears the three slots and starts a
 * 90-second TimeTotal; Update ends the round as a failure once the game is playing and no time is
 * left. Refresh shows answers found against the total. Slot contents, the description, the right
 * and wrong marks and the hint text are set from outside through the public methods, and
 * ClearXianShi_Delay clears them after a delay and then runs a one-shot callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背考界面 找出一个字的所有读音
/// </summary>
public class BeiKaoUI : MonoBehaviour, UIBase
{
    /// <summary>
    /// 一关的时间 秒
    /// </summary>
    const float BEIKAO_TIME = 90f;
    public TimeTotal tt;
    public Text levelTxt;
    public Text ziTxt;
    /// <summary>
    /// 已答出的读音/本关的读音
    /// </summary>
    public Text progressTxt;
    public Text miaoshuTxt;
    public Text tishiTxt;
    public GameObject trueObj;
    public GameObject errorObj;
    public GameObject tishiBut;
    //声母 韵母 声调
    public List<s_y_d_item> xianshi_sydList = new List<s_y_d_item>();
    Action clearCallBack;

    void Start()
    {
        Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Sound, tishiBut);
    }

    void Update()
    {
        // 时间到 本轮失败
        if (FightSceneMgr.gameStateType == EmGameStateType.EmGameStateType_Playing && tt.leftTime <= 0)
        {
            // The state is set to Over first, so this branch runs only once.
            FightSceneMgr.gameStateType = EmGameStateType.EmGameStateType_Over;
            PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Fail;
            TimeStop();
            Single<UIMgr>.Instance.OpenMask();
            Single<UIMgr>.Instance.gameOverUI.Open();
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
        PlayerMgr.player_Self.ReSet();
        levelTxt.text = "第" + DataMgr.curSelectBeiKaoLevel + "关";
        ZiBaseInfoData zi = GameMgr.instance.GetZiBaseInfoById(FightSceneMgr.Instance.curGuanQiaData.ziId);
        // An unknown character id shows an empty character.
        ziTxt.text = zi == null ? string.Empty : zi.zi;
        miaoshuTxt.text = string.Empty;
        ClearXianShi();
        tt.SetData(BEIKAO_TIME);
        tt.enabled = true;
        Refresh();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        TimeStop();
    }

    public void Refresh()
    {
        // For example, two of three readings found shows "2/3".
        progressTxt.text = PlayerMgr.player_Self.curDaChuList.Count + "/" + FightSceneMgr.Instance.curGuanQiaData.GetBeiKaoList().Count;
    }

    public void TimeStop()
    {
        tt.enabled = false;
    }

    public void ShowXianShi(QiQiuData data)
    {
        // The slot index is the letter type's enum value minus one, so the three slots follow the
        // type order.
        s_y_d_item item = xianshi_sydList[(int)data.type - 1];
        item.Clear();
        item.SetText(data.Zimu, data.diaoType);
        item.SetColor(DataMgr.FIGHT_SHOW_COLOR_NORMAL_BK);
    }

    public void HideOneXianShi(EmZiMuType type)
    {
        xianshi_sydList[(int)type - 1].Clear();
    }

    public void ClearXianShi_Delay(Action callBack)
    {
        clearCallBack = callBack;
        // Uses the same delay that the ShenXue mode uses before restarting a question.
        Invoke("ClearXianShi", DataMgr.curShenXueTiFail2NewStartDelay);
    }

    void ClearXianShi()
    {
        foreach (var item in xianshi_sydList)
            item.Clear();
        trueObj.SetActive(false);
        errorObj.SetActive(false);
        tishiTxt.text = string.Empty;
        if (clearCallBack != null)
        {
            // The callback is cleared before it runs, so a callback that schedules another delayed
            // clear keeps its own callback.
            Action callBack = clearCallBack;
            clearCallBack = null;
            callBack();
        }
    }

    /// <summary>
    /// 读音的描述
    /// </summary>
    public void ShowMiaoShu(int id)
    {
        DuoYingZiData data = GameMgr.instance.GetDuoYingZiById(id);
        if (data != null)
            miaoshuTxt.text = data.ci + " " + data.pingying + "：" + data.miaoshu;
        Refresh();
    }

    /// <summary>
    /// 答对显示读音 答错为null
    /// </summary>
    public void TrueOrErrorShow_TiShi(DuoYingZiData data)
    {
        tishiTxt.text = data == null ? "读音不对哟!" : data.pingying;
    }

    public void TrueOrErrorShow_xianShi(bool isTrue)
    {
        trueObj.SetActive(isTrue);
        errorObj.SetActive(!isTrue);
    }

    /// <summary>
    /// 提示按钮 直接给出下一个没答出的读音 前三关免费 之后看视频
    /// </summary>
    public void OnClickTiShiBut()
    {
        // Finds the first reading of this level that is not answered yet; nothing happens when all
        // are answered or the round is not playing.
        DuoYingZiData data = FightSceneMgr.Instance.curGuanQiaData.GetBeiKaoList().Find(d => !PlayerMgr.player_Self.curDaChuList.Contains(d.id));
        if (data == null || FightSceneMgr.gameStateType != EmGameStateType.EmGameStateType_Playing)
            return;
        // After one video has been watched in this fight, later hints are given without another
        // video.
        if (FightSceneMgr.Instance.isWatchFreeVedio)
        {
            RuleMgr.Instance.GiveTheAnswerDirectly(data);
            return;
        }
        // The answer is given only from the callback, after the video has played.
        SDKMgr.instance.PlayVedio(-3, () =>
        {
            FightSceneMgr.Instance.isWatchFreeVedio = true;
            RuleMgr.Instance.GiveTheAnswerDirectly(data);
        });
    }
}
