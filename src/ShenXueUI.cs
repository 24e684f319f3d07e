/*
 * Head-to-head ShenXue fight screen between the local player and an AI. Open calls Init, which
 * loads the level and takes the question for DataMgr.curShenXueTiNum from the list for the
 * player's difficulty. Init fills avatars, rank badges and the word layout, resets the tip and
 * display slots, sets the three timers to 10 and launches the AI. Only after Init are the timers
 * enabled and the panel shown. During play, other code calls the Show, Clear and TrueOrErrorShow
 * methods to reveal characters, mark answers, add score from the time left and show the time
 * penalty. The tip button sells answer characters one at a time for 100 coins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShenXueUI : MonoBehaviour, UIBase {

    //进度条
    public TimeTotal tt;
    public GameObject ci_list_1_root;
    public GameObject ci_list_2_root;
    public GameObject ci_list_3_root;
    //电脑侧
    public List<Text> ci_list_1 = new List<Text>();
    public List<Text> ci_list_2 = new List<Text>();
    public List<Text> ci_list_3 = new List<Text>();
    /// <summary>
    /// The word label list that matches the question's character count, chosen in Init.
    /// </summary>
    List<Text> ci_list_active;

    //玩家方信息 
    public Image player_Icon;
    public Image player_duanweiIcon;
    public Text player_score;
    public ItemAnim player_fenshuAnim;
    public ItemAnim player_timeAnim;
    public TimeTotal player_timeTotal;
    public List<Image> player_tiList = new List<Image>();
    public List<s_y_d_item> player_xianshi_sydList = new List<s_y_d_item>();
    public List<s_y_d_item> player_tishi_sydList = new List<s_y_d_item>();
    public Text player_name;

    //AI方信息
    public Image AI_Icon;
    public Image AI_duanweiIcon;
    public Text AI_score;
    public ItemAnim AI_fenshuAnim;
    public ItemAnim AI_timeAnim;
    public TimeTotal AI_timeTotal;
    public List<Image> AI_tiList = new List<Image>();
    public List<s_y_d_item> AI_xianshi_sydList = new List<s_y_d_item>();
    public Text ai_name;

    //当前提示的索引
    int player_curTishiIndex = 0;
    /// <summary>
    /// Level data and the current question, both loaded by Init; most methods return early while
    /// either is null.
    /// </summary>
    GuanQiaData gdata;
    DuoYingZiData d_data;

    //对错显示组
    public List<GameObject> ai_duicuoList = new List<GameObject>();
    public List<GameObject> player_duicuoList = new List<GameObject>();
    /// <summary>
    /// Marker sprites used by ShowTiNum: 0 for right, 1 for wrong, 2 for unanswered.
    /// </summary>
    public List<Sprite> ti_spriteList;

    public Text tishiXiaoFei;
    public Transform TishiTran;
    public GameObject tishiBut;

    /// <summary>
    /// Static, so one value is shared by every instance and outlives this object; it is cleared
    /// once the low-coin tip popup has been shown.
    /// </summary>
    public static bool canTips = true;

    //是否从主界面使用道具
    public static bool isFromMainEnter = false;

    void Start () {
        Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Sound, tishiBut);
    }

    //提示按钮
    public void OnClickTiShiBut() {

        SoundMgr.Instance.PlaySound(ClipName.ClipName_UIanniu);


        // With fewer than 100 coins, a TiShiTips popup is cloned beside TishiTran and opened, but
        // only while canTips is still true.
        if (PlayerMgr.player_Self.GetCoins()<100)
        {
            if (!canTips) return;
            canTips = false;
            var change = Instantiate(TishiTran.gameObject).transform;
            change.parent = TishiTran.parent;
            change.localScale = Vector3.one;
            change.localPosition = Vector3.zero;
            change.GetComponent<TiShiTips>().Open();

        }
        else
        {
            // Tips reveal slots 0, 1 and 2 in order. A click that finds the index past 2 is
            // dropped, and the index is pulled back to 2.
            if (player_curTishiIndex > 2)
            {
                player_curTishiIndex = 2;
                return;
            }

            if (gdata == null)
            {
                return;
            }

            if (d_data == null)
            {
                return;
            }


            // Coins are taken only after a character is shown, and only when both level and
            // question data exist. For example, the first tip copies zhengqueList[0] into tip slot
            // 0 and leaves the index at 1.
            player_tishi_sydList[player_curTishiIndex].text.text = d_data.zhengqueList[player_curTishiIndex];
            player_tishi_sydList[player_curTishiIndex].SetColor(DataMgr.FIGHT_SHOW_COLOR_NORMAL_BK);
            player_curTishiIndex++;
            PlayerMgr.Instance.AddPlayerCoin(-100);
        }
    }

    public void Refresh() {

        // Redraws both scores and names from PlayerMgr; Init and ShowFenAnim call it after scores
        // change.
        AI_score.text = PlayerMgr.Instance.AI_Data.GetScore().ToString();
        player_score.text = PlayerMgr.player_Self.GetScore().ToString();
        player_name.text = PlayerMgr.player_Self.name;
        ai_name.text = PlayerMgr.Instance.AI_Data.name;
    }

    public void Open() {
        // Init runs first, so the timers are set to 10 before they are enabled and the panel is
        // activated.
        Init();
        AI_timeTotal.enabled = true;
        player_timeTotal.enabled = true;
        tt.enabled = true;
        gameObject.SetActive(true);
    }

    void Init() {

        // The tip cost shown here is the same 100 that OnClickTiShiBut checks and charges.
        tishiXiaoFei.text = "-" + 100;
        gdata = GameMgr.instance.GetGuanQiaData(EmFightType.EmSceneType_ShenXue, DataMgr.curShenXueLevel);

        // Questions are numbered from 1, so question 1 reads index 0 of the list for the player's
        // difficulty, duanWei_da_Type cast to int.
        if (gdata != null)
        {
            //按当前题号取一道多音字题
            d_data = gdata.GetShenXueDuoYinZiListByDiff((int)PlayerMgr.player_Self.duanWei_da_Type)[DataMgr.curShenXueTiNum-1];

        }

        //AI头像和名字显示
        ItemData data = GameMgr.instance.GetItemDataById(PlayerMgr.Instance.AI_Data.touxiangid);
        if (data != null)
        {
            AI_Icon.sprite = Resources.Load<Sprite>(data.path);
        }

        //玩家头像和名字显示
        data = GameMgr.instance.GetItemDataById(PlayerMgr.player_Self.touxiangid);
        if (data != null)
        {
            player_Icon.sprite = Resources.Load<Sprite>(data.path);
        }

        var duanWeiData = GameMgr.instance.GetDuanWeiData(PlayerMgr.Instance.AI_Data.duanWeiType);
        if (duanWeiData != null)
        {
            // Rank badges load iconPath with "_pd" appended, and the badge's child Text gets the
            // rank name.
            AI_duanweiIcon.sprite = Resources.Load<Sprite>(duanWeiData.iconPath + "_pd");
            AI_duanweiIcon.transform.GetComponentInChildren<Text>().text = duanWeiData.name; 
        }

        duanWeiData = GameMgr.instance.GetDuanWeiData(PlayerMgr.player_Self.duanWeiType);
        if (duanWeiData != null)
        {
            player_duanweiIcon.sprite = Resources.Load<Sprite>(duanWeiData.iconPath + "_pd");
            player_duanweiIcon.transform.GetComponentInChildren<Text>().text = duanWeiData.name;
        }

        player_curTishiIndex = 0;

        ClearTiShi_Player();

        // The player and AI display lists are cleared with the same index, so the AI list needs at
        // least as many slots as the player's.
        for (int i = 0; i < player_xianshi_sydList.Count; i++)
        {
            player_xianshi_sydList[i].Clear();
            AI_xianshi_sydList[i].Clear();
        }

        

        // Without level data the timers are not set and Init stops here, skipping the layout,
        // Refresh and the AI launch. The same happens just below when there is no question.
        if (gdata != null)
        {
            player_timeTotal.SetData(10f);
            AI_timeTotal.SetData(10f);
            tt.SetData(10f);
        }
        else
        {
            return;
        }

        if (d_data == null)
        {
            return;
        }

        // A character count of 2, 3 or 4 selects ci_list_1, ci_list_2 or ci_list_3 and shows only
        // that root. Each label then gets GetCi_Zi at its index.
        if (d_data.GetZiNum() == 2)
        {
            ci_list_active = ci_list_1;
            ci_list_1_root.SetActive(true);
            ci_list_2_root.SetActive(false);
            ci_list_3_root.SetActive(false);
        }

        if (d_data.GetZiNum() == 3)
        {
            ci_list_active = ci_list_2;
            ci_list_1_root.SetActive(false);
            ci_list_2_root.SetActive(true);
            ci_list_3_root.SetActive(false);
        }

        if (d_data.GetZiNum() == 4)
        {
            ci_list_active = ci_list_3;
            ci_list_1_root.SetActive(false);
            ci_list_2_root.SetActive(false);
            ci_list_3_root.SetActive(true);
        }

        for (int i = 0; i < ci_list_active.Count; i++)
        {
            ci_list_active[i].text = d_data.GetCi_Zi(i);
        }

        ai_duicuoList[0].SetActive(false);
        ai_duicuoList[1].SetActive(false);
        player_duicuoList[0].SetActive(false);
        player_duicuoList[1].SetActive(false);
        ClearXianShi_Player();

        Refresh();

        // The AI is launched last, after the board, markers and scores are set.
        PlayerMgr.Instance.curAi.Launch();

    }

    public void ShowMiaoShu()
    {
        if (d_data == null)
        {
            return;
        }
    }

    public void Close() {
        gameObject.SetActive(false);
        TimeStop();
    }

    public void TimeStop() {
        player_timeTotal.enabled = false;
        AI_timeTotal.enabled = false;
        tt.enabled = false;
    }



    //显示判断对错
    public void TrueOrErrorShow(bool isTrue,bool player = true) {
        if (player)
        {
            // Index 0 is the right marker and 1 is the wrong marker, for either side.
            player_duicuoList[isTrue ? 0:1].SetActive(true);
        }
        else
        {
            ai_duicuoList[isTrue ? 0 : 1].SetActive(true);
        }
    }

    //显示汉字（完整的）
    public void ShowXianShi_Player(QiQiuData data) {
        if (data == null)
            return;
        // Slots are addressed by (int)data.type - 1, so a type value of 1 fills slot 0. Clear
        // resets the colours and hides any tone image before SetText writes the new content.
        player_xianshi_sydList[(int)data.type-1].Clear();
        player_xianshi_sydList[(int)data.type-1].SetText(data.Zimu, data.diaoType);
        player_xianshi_sydList[(int)data.type-1].SetColor(DataMgr.FIGHT_SHOW_COLOR_NORMAL_SX);
        player_xianshi_sydList[(int)data.type-1].gameObject.SetActive(true);
    }

    public void ShowTiShi_content_Player(QiQiuData data) {
        if (data == null)
            return;
        player_tishi_sydList[(int)data.type-1].SetText(data.Zimu, data.diaoType);
        player_tishi_sydList[(int)data.type-1].SetColor(DataMgr.FIGHT_SHOW_COLOR_NORMAL_BK);
    }



    //清楚汉字
    public void ClearXianShi_Player() {
        for (int i = 0; i < player_xianshi_sydList.Count; i++)
        {
            player_xianshi_sydList[i].Clear();
        }
    }

    public void HideOneXianShi_Player(EmZiMuType type) {
        player_xianshi_sydList[(int)type-1].Clear();
    }

    //清楚提示栏内容
    public void ClearTiShi_Player() {
        // Cancels a pending delayed clear so it does not run again after this one. Any stored
        // callback is then run and dropped, so it fires once.
        CancelInvoke("ClearTiShi_Player");

        for (int i = 0; i < player_tishi_sydList.Count; i++)
        {
            player_tishi_sydList[i].Clear();
        }

        if(callback!=null)
        {
            callback();
            callback = null;
        }
    }

    System.Action callback;

    //延迟清楚提示……不受解锁上锁影响
    public void ClearTiShi_Player_Delay(System.Action callBack = null) {
        // A second call before the delay ends replaces the earlier callback. After
        // DataMgr.curShenXueTiFail2NewStartDelay seconds, ClearTiShi_Player clears the tips and
        // invokes the callback.
        callback = callBack;
        Invoke("ClearTiShi_Player", DataMgr.curShenXueTiFail2NewStartDelay);
    }
    //ai汉字不显示
    public void ShowXianShi_content_Ai(bool isTrue = true) {

        // true shows the correct characters. false builds a mix in which the first character is
        // always correct and slots 1 and 2 may come from hunxiaoDyz, depending on the AI's rank.
        if (isTrue)
        {
            for (int i = 0; i < AI_xianshi_sydList.Count; i++)
            {
                if (d_data != null)
                    AI_xianshi_sydList[i].SetText(d_data.zhengqueList[i], d_data.diaoType);
            }
        }
        else
        {
            if (gdata == null)
            {
                return;
            }

            if (d_data == null)
            {
                return;
            }
            var hunxiaoDyz = d_data.GetHunXiaoDYZ();
            List<string> list = new List<string>();
            list.Add(d_data.zhengqueList[0]);

            // Below ShiJie, both later slots come from hunxiaoDyz half the time, and otherwise
            // exactly one of them does, each with a 25% chance. From ShiJie to DiWang exactly one
            // does, 50/50. Above DiWang it is always slot 2.
            if(PlayerMgr.Instance.AI_Data.duanWeiType < EmDuanWeiLevel.EmDuanWeiShiJie)
            {
                int r = UnityEngine.Random.Range(0, 100);
                if (r < 50)
                {
                    r = UnityEngine.Random.Range(0, 100);
                    if (r < 50)
                    {
                        list.Add(hunxiaoDyz.zhengqueList[1]);
                        list.Add(d_data.zhengqueList[2]); 
                    }
                    else
                    {
                        list.Add(d_data.zhengqueList[1]);
                        list.Add(hunxiaoDyz.zhengqueList[2]); 
                    }
                }
                else
                {
                    list.Add(hunxiaoDyz.zhengqueList[1]);
                    list.Add(hunxiaoDyz.zhengqueList[2]);
                }
            }
            else if(PlayerMgr.Instance.AI_Data.duanWeiType >= EmDuanWeiLevel.EmDuanWeiShiJie && PlayerMgr.Instance.AI_Data.duanWeiType <= EmDuanWeiLevel.EmDuanWeiDiWang)
            {
                int r = UnityEngine.Random.Range(0, 100);
                if (r < 50)
                {
                    list.Add(hunxiaoDyz.zhengqueList[1]);
                    list.Add(d_data.zhengqueList[2]);
                }
                else
                {
                    list.Add(d_data.zhengqueList[1]);
                    list.Add(hunxiaoDyz.zhengqueList[2]);
                }
            }
            else if(PlayerMgr.Instance.AI_Data.duanWeiType > EmDuanWeiLevel.EmDuanWeiDiWang)
            {
                list.Add(d_data.zhengqueList[1]);
                list.Add(hunxiaoDyz.zhengqueList[2]);
            }

            

            // list holds three entries, so AI_xianshi_sydList can have at most three slots; the
            // tones come from hunxiaoDyz.diaoType.
            for (int i = 0; i < AI_xianshi_sydList.Count; i++)
            {
                if (hunxiaoDyz != null)
                    AI_xianshi_sydList[i].SetText(list[i], hunxiaoDyz.diaoType);
            }
        }

    }
    //显示题目状态斡
    public void ShowTiNum(bool isTrue,bool player = true) {
        // Records 1 or -1 for the current question in the player's or the AI's result array, then
        // repaints every marker. For example, a result of {1, -1, 0} shows right, wrong,
        // unanswered.
        var active = player ? player_tiList :AI_tiList;
        var result = player ? PlayerMgr.player_Self.tiResultList : PlayerMgr.Instance.AI_Data.tiResultList;
        if(!isTrue)
        {
            result[DataMgr.curShenXueTiNum-1] = -1;
        }
        else
        {
            result[DataMgr.curShenXueTiNum - 1] = 1;
        }
        for (int i = 0; i < result.Length; i++)
        {
            active[i].sprite = result[i] == 1 ? ti_spriteList[0] : result[i] == -1 ? ti_spriteList[1] : ti_spriteList[2];
        }
    }

    public void ShowFenAnim(bool player = true) {
        if(d_data==null)
        {
            return;
        }
        var fenshuAnim = player ? player_fenshuAnim :AI_fenshuAnim;
        if(player)
        {
            // The second assignment, from the shared timer tt, is the value GetScore receives. The
            // same points are shown in the animation and added to the score.
            PlayerMgr.player_Self.LeftTime = UIMgr.Instance.shenxueUI.player_timeTotal.leftTime;
            PlayerMgr.player_Self.LeftTime = tt.leftTime;
            fenshuAnim.SetData(d_data.GetScore(PlayerMgr.player_Self.LeftTime));
            PlayerMgr.player_Self.AddScore(d_data.GetScore(PlayerMgr.player_Self.LeftTime));
        }
        else
        {
            PlayerMgr.Instance.AI_Data.LeftTime = UIMgr.Instance.shenxueUI.AI_timeTotal.leftTime;
            PlayerMgr.Instance.AI_Data.LeftTime = tt.leftTime;
            fenshuAnim.SetData(d_data.GetScore(PlayerMgr.Instance.AI_Data.LeftTime));
            PlayerMgr.Instance.AI_Data.AddScore(d_data.GetScore(PlayerMgr.Instance.AI_Data.LeftTime));
        }

        fenshuAnim.Launch();
        Refresh();
    }

    public void ShowTimeAnim(bool player = true) {
        if (d_data == null)
        {
            return;
        }
        var timeAnim = player ? player_timeAnim : AI_timeAnim;
        // Each call clones the time animation beside the original, so overlapping penalties each
        // get their own label. Launch(true) destroys the clone when its move tween ends.
        var change = GameObject.Instantiate(timeAnim.gameObject).GetComponent<ItemAnim>();
        change.transform.parent = timeAnim.transform.parent;
        change.transform.localPosition = timeAnim.transform.localPosition;
        change.SetData(5, "-", "S");
        change.Launch(true);
    }

}
