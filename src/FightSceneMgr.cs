/*
 * Runs the balloon fight scene in one of two modes, chosen by the static sceneType before the
 * scene starts. Start picks the backdrop, loads the level data and passes it to Init. Init
 * rewrites duplicate letters in two four-balloon blocks through SetHunXiao, builds the balloons
 * once through Create, then fills them, shuffling the first two rows with GetRandomIndex. In
 * ShenXue mode each question is a fresh Init on the same balloons: ShenXue starts at question 1,
 * ShenXueNextTi schedules the next one, and ShenXueOver stops the AI and the timer before the
 * game-over panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightSceneMgr : MonoBehaviour
{
    /// <summary>
    /// 父节点
    /// </summary>
    private List<Transform> parentList_active = new List<Transform>() ;
    /// <summary>
    /// 备考难度节点
    /// </summary>
    public List<Transform> parentList_BeiKao = new List<Transform>();
    /// <summary>
    /// 书写难度节点
    /// </summary>
    public List<Transform> parentList_ShenXue = new List<Transform>();
    /// <summary>
    /// 当前列表
    /// </summary>
    public List<QiQiu> QiQiuList = new List<QiQiu>();
    /// <summary>
    /// 气球预制件
    /// </summary>
    public GameObject qiQiuPrefab;
    /// <summary>
    /// 单例
    /// </summary>
    public static FightSceneMgr Instance;
    /// <summary>
    /// 当前关卡数据
    /// </summary>
    public GuanQiaData curGuanQiaData;
    /// <summary>
    /// 书写背景
    /// </summary>
    public GameObject shenxue_bg;
    /// <summary>
    /// 备考背景
    /// </summary>
    public GameObject beikao_bg;
    /// <summary>
    /// 是否观看过视频
    /// </summary>
    public bool isWatchFreeVedio = true;
    /// <summary>
    /// 当前场景类型
    /// </summary>
    public static EmFightType sceneType = EmFightType.EmSceneType_Max;
    /// <summary>
    /// 场景当前状态机
    /// </summary>
    public static EmGameStateType gameStateType = EmGameStateType.EmGameStateType_Max;
    private void Awake()
    {
        // Instance is assigned first, and the banner shown here is hidden again in OnDestroy.
        Instance = this;
        Single<UIMgr>.Instance.InitFightScene();
        SDKMgr.instance.ShowBanner();
    }
    private void Start()
    {
       Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Music, Single<UIMgr>.Instance._FightUIRoot.gameObject);
        if (sceneType == EmFightType.EmSceneType_BeiKao)
        {
            // Any level up to 3 counts as having watched the free video; from level 4 on,
            // isWatchFreeVedio is false.
            if (DataMgr.curSelectBeiKaoLevel <= 3)
            {
                isWatchFreeVedio = true;
            }
            else
            {
                isWatchFreeVedio = false;
            }
            shenxue_bg.SetActive(false);
            beikao_bg.SetActive(true);
            BeiKao();
        }
        else if (sceneType == EmFightType.EmSceneType_ShenXue)
        {
            shenxue_bg.SetActive(true);
            beikao_bg.SetActive(false);
            // The player is reset before the first question is built.
            PlayerMgr.player_Self.ReSet();
            ShenXue();
        }

        // This is set after the mode branch, so it also runs when no level data is found and the
        // entry method returned early.
        gameStateType = EmGameStateType.EmGameStateType_Start;
        Single<AudioSoundMgr>.Instance.Init();
    }
    /// <summary>
    /// 备考入口
    /// </summary>
    private void BeiKao()
    {
        curGuanQiaData = GameMgr.instance.GetGuanQiaData(EmFightType.EmSceneType_BeiKao, DataMgr.curSelectBeiKaoLevel);
        // When no data exists for the level, the method returns without filling the balloons or
        // opening the UI.
        if (curGuanQiaData == null)
        {
            return;
        }
        parentList_active = parentList_BeiKao;
        // The mode passed to Init is the level data's own type field, not a fixed BeiKao value.
        Init(curGuanQiaData, curGuanQiaData.type);
        Single<UIMgr>.Instance.beikaoUI.Open();
    }
    /// <summary>
    /// 书写入口
    /// </summary>
    private void ShenXue()
    {
        curGuanQiaData = GameMgr.instance.GetGuanQiaData(EmFightType.EmSceneType_ShenXue, DataMgr.curShenXueLevel);
        if (curGuanQiaData == null)
        {
            return;
        }
        // Question numbers are 1-based, and Init reads entry curShenXueTiNum - 1 of the difficulty
        // list.
        DataMgr.curShenXueTiNum = 1;
        ShenXueNext();
    }
    /// <summary>
    /// 开始下一题
    /// </summary>
    public void ShenXueNextTi()
    {
        // Invoke looks the method up by name, so the string must match ShenXueNext exactly; the
        // delay comes from DataMgr.
        Invoke("ShenXueNext", DataMgr.curShenXueNextTiDelay);
    }
    /// <summary>
    /// 开始下一题
    /// </summary>
    void ShenXueNext()
    {
        parentList_active = parentList_ShenXue;
        curGuanQiaData.Clear();
        Init(curGuanQiaData, EmFightType.EmSceneType_ShenXue);
        // For each new question, both the player and the AI get their main state set to the Max
        // value and their second state set to JingXinIng.
        PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Max;
        PlayerMgr.Instance. AI_Data.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Max;
        PlayerMgr.player_Self. playerGameStateType_2 = EmPlayerGameStateType.EmPlayerGameStateType_JingXinIng;
        PlayerMgr.Instance. AI_Data.playerGameStateType_2 = EmPlayerGameStateType.EmPlayerGameStateType_JingXinIng;
        Single<UIMgr>.Instance.shenxueUI.Open();
        // Closes the mask opened by ShenXueOver before gameStateType returns to Start.
        Single<UIMgr>.Instance. CloseMask();
        gameStateType = EmGameStateType.EmGameStateType_Start;
    }
    /// <summary>
    /// 结束一局
    /// </summary>
    public void ShenXueOver()
    {
        // The mask opened here stays until ShenXueNext closes it, and the game-over panel opens
        // only after the AI and the timer stop.
        Single<UIMgr>.Instance.OpenMask();
        PlayerMgr.Instance.curAi.Stop();
        Single<UIMgr>.Instance.shenxueUI.TimeStop();
        Single<UIMgr>.Instance.gameOverUI.OpenDelay();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(GuanQiaData data,EmFightType type)
    {
        List<QiQiuData> qiqiuData = null;
        // ShenXue takes the list for the player's difficulty (duanWei_da_Type cast to int) and
        // picks question curShenXueTiNum - 1, so question 2 reads element 1. Any other type leaves
        // qiqiuData null.
        if (type == EmFightType.EmSceneType_ShenXue)
        {
            qiqiuData = data.GetShenXueDuoYinZiListByDiff((int)PlayerMgr.player_Self.duanWei_da_Type)[DataMgr.curShenXueTiNum - 1].GetQiQiuDataList_ShenXue();
        }
        else if (type == EmFightType.EmSceneType_BeiKao)
        {
            qiqiuData = data.GetQiQiuDataList_BeiKao();
        }
        //气球数据
        SetHunXiao(EmZiMuType.EmType_Shen, qiqiuData);
        SetHunXiao(EmZiMuType.EmType_Yun, qiqiuData);
        int[] indexs = new int[] { 0, 1, 2, 3 };    //索引列表
        // Balloons are created only on the first Init. Later questions reuse the same thirteen
        // objects, so their parents come from the parentList_active of that first call.
        if (QiQiuList.Count == 0)
            Create();
        // Row one gets a shuffled order of data 0 to 3. For example, draws of 2, 0, 3, 1 give
        // balloon 0 the data at index 2.
        for (int i = 0; i < 4; i++)
        {
            int index = GetRandomIndex(ref indexs);
            QiQiuList[i].SetData(qiqiuData[index]);
        }
        // The array must be rebuilt because the previous loop left every slot at -1.
        indexs = new int[] { 0, 1, 2, 3 };    //索引列表
        try
        {
            // Row two uses the same shuffle over data 4 to 7. A failing index is only logged, and
            // the rest of that row keeps its older data.
            for (int i = 0; i < 4; i++)
            {
                int index = GetRandomIndex(ref indexs);
                QiQiuList[i + 4].SetData(qiqiuData[index + 4]);
            }
        }
        catch (Exception)
        {
            Debug.Log("出错");
        }
        // Balloons 8 to 11, and then 12, take their data in fixed order, so the list needs 13
        // entries.
        for (int i = 0; i < 4; i++)
        {
            QiQiuList[i + 8].SetData(qiqiuData[i + 8]);
        }
        QiQiuList[12].SetData(qiqiuData[12]);
        // Input is enabled only after every balloon has its data.
        GameMgr.instance.CanInputOpt = true;
    }
    /// <summary>
    /// 设置混淆字母
    /// </summary>
    private static void SetHunXiao(EmZiMuType type, List<QiQiuData> list)
    {
        // The block start comes from the enum value: a value of 1 checks indexes 0 to 3, and a
        // value of 2 checks 4 to 7.
        int index = ((int)type - 1) * 4;
        ZiMuData zimuData = null;
        bool isHun = true;
        int j = 0;
        if (list.Count != 13)
        {
            Debug.Log("111");
        }
        // Passes repeat until one finds no equal pair. Each match replaces the letter at k with a
        // GetHunXiao letter, which may create a new match. If no ZiMuData is found the duplicate
        // stays, and the counter ends the loop after 1001 passes.
        while (isHun)
        {
            j++;
            isHun = false;
            for (int i = index; i < 4 + index; i++)
            {
                for (int k = index; k < 4 + index; k++)
                {
                    if (i != k)
                    {
                        try
                        {
                            // Every ordered pair is compared, so one pass sees each pair as (i,k)
                            // and again as (k,i). An out-of-range index is logged with i and k and
                            // then skipped.
                            if (list[i].Zimu.CompareTo(list[k].Zimu) == 0)
                            {
                                isHun = true;
                                zimuData = GameMgr.instance.GetZiMuDataByZiMu(type, list[k].Zimu);
                                if (zimuData != null)
                                    list[k].Zimu = zimuData.GetHunXiao();
                            }
                        }
                        catch (Exception)
                        {
                            Debug.LogError("i=" + i + "_j=" + k);
                        }
                    }
                }
            }
            if (j > 1000)
            {
                break;
            }
        }
    }
    private int GetRandomIndex(ref int[] indexs)
    {
        // Integer Range excludes its upper bound, giving 0 to Length-1. Example: with {0,1,2,3}
        // and a roll of 2, it returns 2 and leaves {0,1,-1,3}. A used slot rerolls by recursion,
        // so at least one slot must still be unused; callers draw four times from four slots.
        int index = UnityEngine.Random.Range(0, indexs.Length);
        if (indexs[index] != -1)
        {
            int value = indexs[index];
            indexs[index] = -1;
            return value;
        }
        else
        {
            return GetRandomIndex(ref indexs);
        }
    }
    /// <summary>
    /// 创建气球对象
    /// </summary>
    private void Create()
    {
        // Twelve balloons are made in three rows of four under parent i*4+j, and a thirteenth
        // under parent 12. Setting the parent keeps the world transform, so local position and
        // scale are reset afterwards.
        for (int i = 0; i < 3; i++)
            for (int j = 0; j < 4; j++)
            {
                GameObject obj = Instantiate(qiQiuPrefab);
                obj.transform.parent = parentList_active[i * 4 + j];
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                QiQiuList.Add(obj.GetComponent<QiQiu>());
            }
        GameObject obj1 = Instantiate(qiQiuPrefab);
        obj1.transform.parent = parentList_active[12];
        obj1.transform.localPosition = Vector3.zero;
        obj1.transform.localScale = Vector3.one;
        QiQiuList.Add(obj1.GetComponent<QiQiu>());
    }
    private void OnDestroy()
    {
        // Pairs with ShowBanner in Awake.
        SDKMgr.instance.HideBanner();
    }
}
