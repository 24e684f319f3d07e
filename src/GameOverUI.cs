/*
 * Result panel shown after a fight in either the BeiKao or the ShenXue mode. Open activates it,
 * resets the doubling flag and calls Refresh. Refresh reads FightSceneMgr.sceneType and the
 * player's result to pick the success or failure group, hint text, coin label and ad anchor, and
 * it pays the reward. Open then saves and requests a native ad at that anchor. Doubling runs
 * through DoubleCoinCallBack, reached from the native ad or from a rewarded video started by the
 * double-coin buttons. The other handlers leave by reloading a scene or by opening the compare UI.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using System;
using DG.Tweening;
using TomatoPlugin;

public class GameOverUI : MonoBehaviour,UIBase {

    //金币
    public List<Text> coinLabList;
    /// <summary>
    /// Parent of the coin label used by the last paying Refresh branch; PlayCoinAnim scales this
    /// node.
    /// </summary>
    Transform activeCoinNode;
    //描述 分别是 背考 胜利  神学 练习
    public List<Text> miaoshu_suc;
    /// <summary>
    /// Refresh writes index 0 for BeiKao and index 1 for ShenXue, in this list and in miaoshu_suc.
    /// </summary>
    public List<Text> miaoshu_fail;

    public GameObject successObj_beiKao;
    public GameObject failObj_beikao;
    public GameObject successObj_shenxue;
    public GameObject failObj_shenxue;

    //返回按钮 
    public List<GameObject> back;
    //下一关按钮
    public List<GameObject> next;
    //再试一次 
    public List<GameObject> reStart;
    //领取双倍按钮
    public List<GameObject> doubBut;

    //获取金币的数量
    private int rangeCoins;
    //双倍是否已领取
    private bool isDoubled;
    //玩家当前游戏状态
    private EmPlayerGameStateType playerState;

    //五个段位的UI
    public List<DuanWeiUI> dwUIList;
    /// <summary>
    /// Set by the ShenXue branches of Refresh, and OnShenLi is then called on it.
    /// </summary>
    DuanWeiUI curdwUI;
    public GameObject shenliNood;
    public GameObject shibaiNood;

    private void OnEnable()
    {
        if (DebugConfig.OpenDebug)
        {
            // With debug on, every enable schedules OnClickChongKao five seconds later, so the
            // result screen retries by itself. The string has to match the method name.
            Invoke("OnClickChongKao", 5f);
        }
    }

    //全部答案
    public List<GameObject> quanbudaanList;

    //播放视频的动画
    public List<Transform> vedios;
    /// <summary>
    /// The img child under one entry of vedios, picked by Refresh: 0 for a BeiKao win, 1 for a
    /// BeiKao loss, 2 for a ShenXue win and 3 for a ShenXue loss.
    /// </summary>
    RectTransform activeTarget;

    /// <summary>
    /// Registers every button group and both result nodes with AudioSoundMgr as sound-type objects.
    /// </summary>
    void Start () {

        #region 添加音效
        for (int i = 0; i < back.Count; i++)
        {
            Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Sound, back[i]);
        }

        for (int i = 0; i < next.Count; i++)
        {
            Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Sound, next[i]);
        }

        for (int i = 0; i < reStart.Count; i++)
        {
            Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Sound, reStart[i]);
        }

        for (int i = 0; i < doubBut.Count; i++)
        {
            Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Sound, doubBut[i]);
        }

        Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Sound, shenliNood);
        Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Sound, shibaiNood);
        #endregion

    }

    //返回按钮点击
    public void OnClickBack() {
        SoundMgr.Instance.PlaySound(ClipName.ClipName_UIanniu);
        if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
        {
            // The flag is set before LoadScene, so it is already in place when the Main scene
            // starts.
            GameMgr.IsBeiKaoSceneToMain = true;
        }
        GameMgr.instance.LoadScene("Main");
    }

    //再来一次（背考 神学）
    public void OnClickChongKao()
    {
        SoundMgr.Instance.PlaySound(ClipName.ClipName_UIanniu);
        if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
        {
            // A BeiKao retry reloads the fight at DataMgr.curBeiKaoLevel, while a ShenXue retry
            // opens the compare UI without reloading a scene.
            DataMgr.curSelectBeiKaoLevel = DataMgr.curBeiKaoLevel;
            GameMgr.instance.LoadScene("FightScene");
        }
        else if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
        {
            Single<UIMgr>.Instance.compareUI.Open();
        }
    }

    //下一关（背考）
    public void OnClickNextLevel() {

        SoundMgr.Instance.PlaySound(ClipName.ClipName_UIanniu);

        // Debug mode steps the selected level by one and clamps it. For example, if LEVEL_COUNT is
        // 20 and the level is 20, the increment gives 21 and it is pulled back to 20. Otherwise
        // the next level is whatever DataMgr.curBeiKaoLevel holds.
        if (DebugConfig.OpenDebug)
        {
            ++DataMgr.curSelectBeiKaoLevel;
            if (DataMgr.curSelectBeiKaoLevel > DataMgr.LEVEL_COUNT)
                DataMgr.curSelectBeiKaoLevel = DataMgr.LEVEL_COUNT;
        }
        else
        {
            DataMgr.curSelectBeiKaoLevel = DataMgr.curBeiKaoLevel;
        }

        GameMgr.instance.LoadScene("FightScene");
    }

    //练习 继续重试
    public void OnClickContinueShenXue() {
        SoundMgr.Instance.PlaySound(ClipName.ClipName_UIanniu);
        Single<UIMgr>.Instance.compareUI.Open();
    }

    //双倍金币领取(背考)
    public void OnClickDoubleCoin(int type) {
        SoundMgr.Instance.PlaySound(ClipName.ClipName_UIanniu);
        // Type 1, 2 and 3 map to positions -4, -6 and -7, and any other type passes -1.
        // DoubleCoinCallBack is the callback handed to PlayVedio.
        int pos = -1;
        switch (type)
        {
            case 1:
                pos = -4;
                break;
            case 2:
                pos = -6;
                break;
            case 3:
                pos = -7;
                break;
            default:
                break;
        }
        SDKMgr.instance.PlayVedio(pos,DoubleCoinCallBack);
    }

    //领取双倍之后的回调(背考)
    void DoubleCoinCallBack() {
        // The ad callback pays rangeCoins a second time, since Refresh already paid it once, and
        // the label then shows the doubled total; for example 50 coins paid becomes 100 shown.
        // Only the first of the native ad and the video pays.
        if (isDoubled)
            return;
        isDoubled = true;
        PlayCoinAnim();
        // Greys out and disables every double-coin button. Dividing new Color(135,132,132,255) by
        // 255 scales each channel, giving about (0.53, 0.52, 0.52, 1).
        foreach (var item in doubBut)
        {
            item.GetComponent<Button>().interactable = false;
            item.GetComponent<ButtonScale>().enabled = false;
            item.GetComponent<Image>().color = new Color(135, 132, 132, 255)/255;
        }

        PlayerMgr.Instance.AddPlayerCoin(rangeCoins, false);

        for (int i = 0; i < coinLabList.Count; i++)
        {
            coinLabList[i].text = "" + rangeCoins * 2;
        }
    }

    //提供全部答案
    public void OnClickGetQuanDaAn() {
        SoundMgr.Instance.PlaySound(ClipName.ClipName_UIanniu);
        GetQuanDaAn();
    }

    void GetQuanDaAn() {
        // Fills one answer slot per BeiKao entry of the current level with its pingying text.
        // quanbudaanList needs at least as many slots as GetBeiKaoList returns.
        var data = FightSceneMgr.Instance.curGuanQiaData;
        if (data == null) return;
        for (int i = 0; i < data.GetBeiKaoList().Count; i++)
        {
            var d = data.GetBeiKaoList()[i];
            quanbudaanList[i].GetComponentInChildren<Text>().text = d.pingying;
            quanbudaanList[i].SetActive(true);
        }
    }

    public void Close() {
        // Close only resets the local player's state and does not deactivate the panel.
        PlayerMgr.player_Self.ReSet();
    }

    public void OpenDelay()
    {
        // Shows the panel three seconds later through Invoke, so the string has to stay "Open".
        Invoke("Open", 3);
    }

    public void Open()
    {
        gameObject.SetActive(true);
        // Each result's reward can be doubled once.
        isDoubled = false;
        Refresh();
        // Saving after Refresh stores the coins paid there and the isFinished flag it sets.
        GameMgr.instance.SaveData();

        ///关闭提示音
        Single<AudioSoundMgr>.Instance.StopMusic();

        // activeTarget keeps its value between calls and is null only until a Refresh branch first
        // sets it.
        if(activeTarget==null)
        {
            return;
        }

        // The callback ignores val and goes through DoubleCoinCallBack like the video path.
        SDKMgr.instance.PlayNative(1, activeTarget, (val) =>
        {
            DoubleCoinCallBack();
        });
    }

    //神力重来
    private void DelayShenLi_ShenXue() {
    }

    public void Refresh() {

        playerState = PlayerMgr.player_Self.playerGameStateType;

        // BeiKao picks win or loss from the player's game state, and ShenXue picks it by comparing
        // against the AI's score. Any other scene type leaves the panel content as it is.
        if (FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
        {

            if (PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success)
            {

                ///每一次通关后播放一次插屏广告
                SDKMgr.instance.PlayScreenAd(2, () =>{

                });


                // Data for the selected level. If it is missing, Refresh stops before showing the
                // result or paying anything.
                GuanQiaData data = GameMgr.instance.GetGuanQiaData(EmFightType.EmSceneType_BeiKao, DataMgr.curSelectBeiKaoLevel);
                if (data == null)
                    return;



                activeTarget = vedios[0].Find("img").GetComponent<RectTransform>();
                //设置提示 当前操作区提示
                miaoshu_suc[0].text = Single<DataMgr>.Instance.GetOne_Tishi_Suc();
                //播放成功动画
                successObj_beiKao.SetActive(true);
                // Coins are paid only the first time a level is finished, and isFinished is saved
                // at once. On a replay, the coin row two parents above the label is hidden and the
                // double buttons are greyed out.
                if (!data.isFinished)
                {
                    data.isFinished = true;
                    //显示金币
                    rangeCoins = data.coins;
                    coinLabList[0].text = rangeCoins + "";
                    activeCoinNode = coinLabList[0].transform.parent;
                    PlayerMgr.Instance.AddPlayerCoin(rangeCoins);
                    GameMgr.instance.SaveData();
                }
                else
                {
                    coinLabList[0].transform.parent.parent.gameObject.SetActive(false);
                    //隐藏双倍按钮
                    foreach (var item in doubBut)
                    {
                        item.GetComponent<Button>().interactable = false;
                        item.GetComponent<ButtonScale>().enabled = false;
                        item.GetComponent<Image>().color = new Color(135, 132, 132, 255) / 255;
                    }
                }

                SoundMgr.Instance.PlaySound(ClipName.ClipName_Victory);
            }
            else if (PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Fail)
            {

                // A BeiKao loss shows the failure group and a hint but pays no coins.
                activeTarget = vedios[1].Find("img").GetComponent<RectTransform>();
                //播放失败动画
                failObj_beikao.SetActive(true);
                //设置提示 当前操作区提示
                miaoshu_fail[0].text = Single<DataMgr>.Instance.GetOne_Tishi_fail();

                SoundMgr.Instance.PlaySound(ClipName.ClipNmae_Defeat);
            }

        }
        else if (FightSceneMgr.sceneType == EmFightType.EmSceneType_ShenXue)
        {
            
            //神力值大于对手
            if (PlayerMgr.player_Self.IsShenLi(PlayerMgr.Instance.AI_Data.GetScore()))
            {
                ///每一次通关后播放一次插屏广告
                SDKMgr.instance.PlayScreenAd(3, () => {

                });


                // ShenXue rewards come from the entry for the player's duanWeiType, and a missing
                // entry stops Refresh.
                DuanWeiData data = GameMgr.instance.GetDuanWeiData(PlayerMgr.player_Self.duanWeiType);
                if (data == null)
                    return;

                activeTarget = vedios[2].Find("img").GetComponent<RectTransform>();

                curdwUI = dwUIList[0];
                successObj_shenxue.SetActive(true);
                //设置提示 当前操作区提示
                miaoshu_suc[1].text = Single<DataMgr>.Instance.GetOne_Tishi_Suc();
                //获取金币
                rangeCoins = data.rewardCoin(true);
                coinLabList[1].text = rangeCoins + "";
                activeCoinNode = coinLabList[1].transform.parent;
                PlayerMgr.Instance.AddPlayerCoin(rangeCoins);

                SoundMgr.Instance.PlaySound(ClipName.ClipName_Victory);

                curdwUI.OnShenLi();

            }
            else
            {

                ///每一次通关后播放一次插屏广告
                SDKMgr.instance.PlayScreenAd(4, () => {

                });


                DuanWeiData data = GameMgr.instance.GetDuanWeiData(PlayerMgr.player_Self.duanWeiType);
                if (data == null)
                    return;

                activeTarget = vedios[3].Find("img").GetComponent<RectTransform>();

                //失败动画
                failObj_shenxue.SetActive(true);
                // A ShenXue loss still pays rewardCoin(true), shown in the third coin label.
                rangeCoins = data.rewardCoin(true);
                coinLabList[2].text = rangeCoins + "";
                activeCoinNode = coinLabList[2].transform.parent;
                PlayerMgr.Instance.AddPlayerCoin(rangeCoins);

                //设置提示 当前操作区提示
                miaoshu_fail[1].text = Single<DataMgr>.Instance.GetOne_Tishi_fail();

                SoundMgr.Instance.PlaySound(ClipName.ClipNmae_Defeat);

                // The loss branch uses the second rank widget.
                curdwUI = dwUIList[1];
                curdwUI.OnShenLi();

            }

        }

    }

    /// <summary>
    /// Pulses the coin node: it grows to 1.5x over 0.5 s, then after a 0.2 s delay shrinks back to
    /// 1x over 0.5 s, about 1.2 s in all.
    /// </summary>
    void PlayCoinAnim() {
        // Nothing was paid (a lost level, a replay), so there is no coin node to animate.
        if (activeCoinNode == null)
            return;
        activeCoinNode.DOScale(Vector3.one * 1.5f, 0.5f).OnComplete(()=> {
            activeCoinNode.DOScale(Vector3.one, 0.5f).SetDelay(0.2f);
        });
    }
}
