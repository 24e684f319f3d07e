/*
 * Keeps one persistent GameMgr that, on its first Awake, parses the JSON and text assets under
 * Resources into dictionaries keyed by id, type or group, and serves lookups over them to other
 * scripts through the static instance field. Awake runs Init (LoadConfig, then LoadCaCheData)
 * before DataMgr.Init and player creation, so the first-launch flag read from the cache is already
 * set when CreatePlayer receives it. Later copies of the object skip all loading but still open
 * the main UI. The class also tests text against a sensitive-word list, decides the daily
 * double-coin offer from a stored day number, and saves player data on quit.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏数据管理类
/// </summary>
public class GameMgr : MonoBehaviour
{
    /// <summary>
    /// Static so it survives scene loads; LoadCaCheData overwrites it from the cached
    /// FirstCreateGame value before Awake passes it to CreatePlayer.
    /// </summary>
    public static bool IsFirstCreate = true;
    /// <summary>
    /// Loading.Start reads and sets this, so the loading animation plays only once per process.
    /// </summary>
    public static bool IsLoaded = false;
    public static bool IsBeiKaoSceneToMain = false;
    public static int curPlayLevelCounter = 0;//当前背靠背连续闯关次数
    /// <summary>
    /// Guards Init so the dictionaries are filled once; a second LoadConfig would hit repeated keys
    /// in the Dictionary.Add calls and throw.
    /// </summary>
    private bool loaded;

    /// <summary>
    /// 题库的数据
    /// </summary>
    public Dictionary<int, DuoYingZiData> duoYingZiDic_key_id = new Dictionary<int, DuoYingZiData>();
    /// <summary>
    /// 根据字表的id来存储对应的多音字
    /// </summary>
    public Dictionary<int, List<DuoYingZiData>> duoYingZiDic_key_zibase = new Dictionary<int, List<DuoYingZiData>>();
    /// <summary>
    /// 根据段位来存储对应的多音字
    /// </summary>
    public Dictionary<EmDuanWeiType, List<DuoYingZiData>> duoYingZiDic_key_duanwei = new Dictionary<EmDuanWeiType, List<DuoYingZiData>>();

    /// <summary>
    /// 关卡信息数据
    /// </summary>
    public Dictionary<EmFightType, List<GuanQiaData>> guanqiaDic = new Dictionary<EmFightType, List<GuanQiaData>>();

    /// <summary>
    /// 段位数据
    /// </summary>
    public Dictionary<EmDuanWeiType, DuanWeiData> duanWeiDic = new Dictionary<EmDuanWeiType, DuanWeiData>();

    /// <summary>
    /// 道具数据
    /// </summary>
    public Dictionary<int, ItemData> itemDataDic = new Dictionary<int, ItemData>();
    /// <summary>
    /// 字母表的数据
    /// </summary>
    public Dictionary<EmZiMuType, List<ZiMuData>> zimuDic = new Dictionary<EmZiMuType, List<ZiMuData>>();
    //字表的数据
    public Dictionary<int, ZiBaseInfoData> ziBaseInfoDic = new Dictionary<int, ZiBaseInfoData>();
    //玩家的数据
    public Dictionary<int, PlayerData> playerDataDic = new Dictionary<int, PlayerData>();
    //名称列表
    public Dictionary<int, PlayerNameData> playerNameDic = new Dictionary<int, PlayerNameData>();
    //敏感词列表
    private List<string> sens_wordList = new List<string>();
    /// <summary>
    /// 单例对象
    /// </summary>
    public static GameMgr instance;
    public bool CanInputOpt;

    /// <summary>
    /// 初始化基础数据
    /// </summary>
    void Awake()
    {
        // Runs before anything reads cached data, so a debug run with cache clearing starts from
        // empty PlayerPrefs.
        if (DebugConfig.OpenDebug && DebugConfig.IsClearCacheOnPlay)
            PlayerPrefs.DeleteAll();

        // Runs on every Awake, before the instance check, so the UI manager is initialised even
        // when this object is a later copy.
        Single<UIMgr>.Instance.Init();
        // Only the first GameMgr becomes the instance and survives scene loads; config loading and
        // player creation run for it alone.
        if (instance == null)
        {//创建初始化
            instance = this;
            DontDestroyOnLoad(gameObject);
            #region 配置表数据加载
            Init();
            #endregion
            DataMgr.Init();
            PlayerMgr.Instance.CreatePlayer(IsFirstCreate);
            if (IsFirstCreate)
            {
                IsFirstCreate = false;
                // LoadCaCheData compares the stored value with 1, so storing 0 makes every later
                // launch read IsFirstCreate as false.
                Single<DataMgr>.Instance.SaveCacheData_Int("FirstCreateGame" , 0);
            }
        }
        // Runs for every copy, so each scene that holds a GameMgr reopens the main UI.
        Single<UIMgr>.Instance.mainUI.Open();
    }

    void Start()
    {
        Single<AudioSoundMgr>.Instance.Init();
    }

    void Init()
    {
        if (!loaded)
        {
            loaded = true;
            LoadConfig();
            LoadCaCheData();
        }
    }

    void LoadCaCheData()
    {
        // With the fallback argument 1, a launch that finds no stored value counts as a first
        // creation.
        IsFirstCreate = Single<DataMgr>.Instance.GetCacheData_Int("FirstCreateGame" , 1) == 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Unity reports the Android back button as Escape, so the back key also hands exit
        // handling to SDKMgr.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            SDKMgr.instance.GameExit();
        }
    }

    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    private void LoadConfig()
    {
        // The Item, Stage, word and Ai loaders add by id or type with no check, so a repeated key
        // in those assets throws out of LoadConfig and the loaders after it do not run; only the
        // question loader catches errors per entry.
        LoadDuoYinZiJson();
        LoadItemJson();
        LoadCustomJson();
        LoadStageJson();
        LoadWordBaseInfoJson();
        LoadAIJson();
        LoadPoolJson();
        LoadPlayerNameTxt();
        LoadSensWordTxt();

        // Debug builds print every loaded record through ToString so the parsed config can be
        // checked against the assets.
        if (DebugConfig.OpenDebug)
        {
            foreach (var item in duoYingZiDic_key_id)
            {
                print(item.Value.ToString());
            }
            foreach (var item in itemDataDic)
            {
                print(item.Value.ToString());
            }
            foreach (var templist in guanqiaDic)
            {
                for (int i = 0; i < templist.Value.Count; i++)
                {
                    print(templist.Value[i].ToString());
                }
            }
            foreach (var item in duanWeiDic)
            {
                print(item.Value.ToString());
            }
            foreach (var item in ziBaseInfoDic)
            {
                print(item.Value.ToString());
            }
            foreach (var item in playerDataDic)
            {
                print(item.Value.AiData.ToString());
            }

            foreach (var item in duoYingZiDic_key_duanwei)
            {
                print(item.Key.ToString());
                foreach (var item1 in item.Value)
                {
                    print(item1.ToString());
                }
            }
        }

    }

    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    private bool LoadDuoYinZiJson()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Json/Question");
        Debug.Log(textAsset.text);
        #region 新的解析 网上开源的原生类 依赖程度低 不会抛异常 需要自己校验
        //第一个是类
        foreach (var item in Json.Deserialize(textAsset.text) as Dictionary<string, object>)
        {
            // Keys of the top-level JSON object are ignored; each value is read as an array of
            // entry objects, and every array is read in turn.
            List<object> jsonItemArrayData = (item.Value as List<object>);
            for (int i = 0; i < jsonItemArrayData.Count; i++)
            {
                DuoYingZiData duoYingZiData = null;
                try
                {
                    // Each entry is indexed three ways: by id, by its diff value cast to
                    // EmDuanWeiType, and by zi_baseInfoId, with the list for a new group created
                    // on first use.
                    duoYingZiData = new DuoYingZiData(jsonItemArrayData[i] as Dictionary<string, object>);
                    // Add throws on a repeated id before the entry reaches the other two indexes,
                    // so a duplicate is logged in the catch and left out of all three.
                    duoYingZiDic_key_id.Add(duoYingZiData.id, duoYingZiData);
                    //每个难度是第几个
                    if (!duoYingZiDic_key_duanwei.ContainsKey((EmDuanWeiType)duoYingZiData.diff))
                    {
                        List<DuoYingZiData> list = new List<DuoYingZiData>();
                        list.Add(duoYingZiData);
                        duoYingZiDic_key_duanwei.Add((EmDuanWeiType)duoYingZiData.diff, list);
                    }
                    else
                    {
                        duoYingZiDic_key_duanwei[(EmDuanWeiType)duoYingZiData.diff].Add(duoYingZiData);
                    }
                    ///根据字母Id归类
                    if (!duoYingZiDic_key_zibase.ContainsKey(duoYingZiData.zi_baseInfoId))
                    {
                        List<DuoYingZiData> tempList = new List<DuoYingZiData>();
                        tempList.Add(duoYingZiData);
                        duoYingZiDic_key_zibase.Add(duoYingZiData.zi_baseInfoId, tempList);
                    }
                    else
                    {
                        duoYingZiDic_key_zibase[duoYingZiData.zi_baseInfoId].Add(duoYingZiData);
                    }
                }
                catch (Exception ex)
                {
                    // A null record means the constructor threw; i + 1 is the entry's 1-based
                    // position in its array, not a config id, so the third entry of an array logs
                    // id=3.
                    if (duoYingZiData == null)
                    {
                        Debug.LogError("题库id=" + (i + 1) + "配置格式不对 可能哪个字段没有值");
                    }
                    else
                    {
                        if (duoYingZiDic_key_id.ContainsKey(duoYingZiData.id))
                        {
                            Debug.LogError("题库配置重复id=" + duoYingZiData.id);
                        }
                        else
                        {
                            Debug.LogError("题库id=" + duoYingZiData.id + "有问题!");
                        }
                    }
                }
            }
        }
        #endregion
        // Returns true however many entries were skipped; bad entries show up only in the error
        // log.
        return true;
    }

    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    public bool LoadItemJson()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Json/Item");
        Debug.Log(textAsset.text);
        #region 新的解析 网上开源的原生类 依赖程度低 不会抛异常 需要自己校验
        foreach (var item in Json.Deserialize(textAsset.text) as Dictionary<string, object>)
        {
            List<object> jsonItemArrayData = (item.Value as List<object>);
            for (int i = 0; i < jsonItemArrayData.Count; i++)
            {
                // Nothing here is caught, so a malformed entry or a repeated id throws;
                // GetItemDataByType scans this id-keyed dictionary for type lookups.
                ItemData itemData = new ItemData(jsonItemArrayData[i] as Dictionary<string, object>);
                itemDataDic.Add(itemData.id, itemData);
            }
        }
        #endregion
        return true;
    }

    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    public bool LoadPlayerNameTxt()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Txt/PlayerName");
        Debug.Log(textAsset.text);
        if (textAsset == null || String.IsNullOrEmpty(textAsset.text))
        {
            return false;
        }
        string[] tempsArr = textAsset.text.Split('\n');
        for (int i = 0; i < tempsArr.Length; i++)
        {
            // Names are keyed 0 to n-1 by line position, which lets GetOneName pick a random index
            // below Count.
            playerNameDic.Add(i, new PlayerNameData(i , tempsArr[i]));
        }
        return true;
    }

    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    public bool LoadSensWordTxt()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Txt/sensitive_word");
        Debug.Log(textAsset.text);
        if (textAsset == null || String.IsNullOrEmpty(textAsset.text))
        {
            return false;
        }
        // Splitting on both '\r' and '\n' leaves an empty piece between each CR LF pair; the empty
        // check below drops those and any blank lines.
        string[] tempsArr = textAsset.text.Split('\r', '\n');
        for (int i = 0; i < tempsArr.Length; i++)
        {
            if (String.IsNullOrEmpty(tempsArr[i]))
            {
                continue;
            }
            // Every stored word is later used as a regular expression pattern by IsMingGanCi.
            sens_wordList.Add(tempsArr[i]);
        }
        return true;
    }


    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    public bool LoadCustomJson()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Json/Custom");
        Debug.Log(textAsset.text);
        #region 新的解析 网上开源的原生类 依赖程度低 不会抛异常 需要自己校验
        foreach (var item in Json.Deserialize(textAsset.text) as Dictionary<string, object>)
        {
            List<object> jsonItemArrayData = (item.Value as List<object>);
            for (int i = 0; i < jsonItemArrayData.Count; i++)
            {
                // Levels are grouped by type in file order; GetGuanQiaData reads level n of a type
                // at index n - 1 of its list.
                GuanQiaData guanqiaData = new GuanQiaData( jsonItemArrayData[i] as Dictionary<string, object>);
                if (!guanqiaDic.ContainsKey(guanqiaData.type))
                {
                    List<GuanQiaData> tempsList = new List<GuanQiaData>();
                    tempsList.Add(guanqiaData);
                    guanqiaDic.Add(guanqiaData.type, tempsList);
                }
                else
                {
                    guanqiaDic[guanqiaData.type].Add(guanqiaData);
                }
            }
        }
        #endregion
        // ShenXue gets one default-constructed level that GetGuanQiaData returns for any level
        // number; the Add throws if the asset already produced a ShenXue group.
        List<GuanQiaData> shenxueList = new List<GuanQiaData>();
        GuanQiaData statuss = new GuanQiaData();
        statuss.type = EmFightType.EmSceneType_ShenXue;
        shenxueList.Add(statuss);
        guanqiaDic.Add(EmFightType.EmSceneType_ShenXue, shenxueList);
        
        return true;
    }

    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    bool LoadStageJson()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Json/Stage");
        Debug.Log(textAsset.text);
        #region 新的解析 网上开源的原生类 依赖程度低 不会抛异常 需要自己校验
        foreach (var item in Json.Deserialize(textAsset.text) as Dictionary<string, object>)
        {
            List<object> jsonItemArrayData = (item.Value as List<object>);
            for (int i = 0; i < jsonItemArrayData.Count; i++)
            {
                DuanWeiData duanWeiData = new DuanWeiData(jsonItemArrayData[i] as Dictionary<string, object>);
                // One DuanWeiData per rank type; a second entry with the same type throws on Add.
                duanWeiDic.Add(duanWeiData.type, duanWeiData);
            }
        }
        #endregion
        return true;
    }

    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    bool LoadWordBaseInfoJson()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Json/word");
        Debug.Log(textAsset.text);
        #region 新的解析 网上开源的原生类 依赖程度低 不会抛异常 需要自己校验
        foreach (var item in Json.Deserialize(textAsset.text) as Dictionary<string, object>)
        {
            List<object> jsonItemArrayData = (item.Value as List<object>);
            for (int i = 0; i < jsonItemArrayData.Count; i++)
            {
                ZiBaseInfoData ziBaseInfoData = new ZiBaseInfoData(jsonItemArrayData[i] as Dictionary<string, object>);
                ziBaseInfoDic.Add(ziBaseInfoData.id, ziBaseInfoData);
            }
        }
        #endregion
        return true;
    }

    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    public bool LoadAIJson()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Json/Ai");
        Debug.Log(textAsset.text);
        #region 新的解析 网上开源的原生类 依赖程度低 不会抛异常 需要自己校验
        foreach (var item in Json.Deserialize(textAsset.text) as Dictionary<string, object>)
        {
            List<object> jsonItemArrayData = (item.Value as List<object>);
            for (int i = 0; i < jsonItemArrayData.Count; i++)
            {
                // InitAiData must run before the Add because it fills AiData, whose id becomes the
                // key.
                PlayerData playerData = new PlayerData();
                playerData.InitAiData(jsonItemArrayData[i] as Dictionary<string, object>);
                playerDataDic.Add(playerData.AiData.id, playerData);
            }
        }
        #endregion
        return true;
    }

    /// <summary>
    /// 加载游戏配置文件
    /// </summary>
    public bool LoadPoolJson()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Json/Pool");
        Debug.Log(textAsset.text);
        #region 新的解析 网上开源的原生类 依赖程度低 不会抛异常 需要自己校验
        foreach (var itemData in Json.Deserialize(textAsset.text) as Dictionary<string, object>)
        {
            List<object> jsonItemArrayData = (itemData.Value as List<object>);
            for (int i = 0; i < jsonItemArrayData.Count; i++)
            {
                // 去实例化每一个 一个个的属性项
                Dictionary<string, object> jsonItemCommon = jsonItemArrayData[i] as Dictionary<string, object>;
                // Array items that are not JSON objects are skipped; an object missing pools, ext
                // or type throws from the dictionary indexer.
                if (jsonItemCommon != null)
                {
                    // Each letter in pools gets its own ZiMuData whose hunxiaoList holds every
                    // other letter of the same entry, then each non-empty ext item; pools "b,p,m"
                    // with ext "f," gives b the list p, m, f.
                    String[] poolsArr = jsonItemCommon["pools"].ToString().Split(',');
                    String[] extArr = jsonItemCommon["ext"].ToString().Split(',');

                    for (int j = 0; j < poolsArr.Length; j++)
                    {
                        ZiMuData tempZiMuData = new ZiMuData();
                        tempZiMuData.type = (EmZiMuType)int.Parse(jsonItemCommon["type"].ToString());
                        tempZiMuData.str = poolsArr[j];
                        //每个类型的混淆字母列表
                        for (int k = 0; k < poolsArr.Length; k++)
                        {
                            if (k != j)
                            {
                                tempZiMuData.hunxiaoList.Add(poolsArr[k]);
                            }
                        }
                        for (int k = 0; k < extArr.Length; k++)
                        {
                            if (!String.IsNullOrEmpty(extArr[k]))
                            {
                                tempZiMuData.hunxiaoList.Add(extArr[k]);
                            }
                        }
                        if (zimuDic.ContainsKey(tempZiMuData.type))
                        {
                            zimuDic[tempZiMuData.type].Add(tempZiMuData);
                        }
                        else
                        {
                            List<ZiMuData> tempList = new List<ZiMuData>();
                            tempList.Add(tempZiMuData);
                            zimuDic.Add(tempZiMuData.type, tempList);
                        }
                    }
                }
            }
        }
        #endregion
        //手动加5个声调和5个混淆
        for (int i = 0; i < (int)EmDiaoType.EmDiaoType_Max; i++)
        {
            // One tone entry is built per EmDiaoType value below EmDiaoType_Max, listing all other
            // tone values in hunxiaoDiaoList; str is not assigned here. If EmDiaoType_Max were 5,
            // tone 2 would list 0, 1, 3 and 4.
            ZiMuData tempZiMuData = new ZiMuData();
            tempZiMuData.type = EmZiMuType.EmType_Diao;
            tempZiMuData.diaoType = (EmDiaoType)i;
            for (int j = 0; j < (int)EmDiaoType.EmDiaoType_Max; j++)
            {
                if (j != (int)tempZiMuData.diaoType)
                {
                    tempZiMuData.hunxiaoDiaoList.Add((EmDiaoType)j);
                }
            }
            if (zimuDic.ContainsKey(tempZiMuData.type))
            {
                zimuDic[tempZiMuData.type].Add(tempZiMuData);
            }
            else
            {
                List<ZiMuData> tempList = new List<ZiMuData>();
                tempList.Add(tempZiMuData);
                zimuDic.Add(tempZiMuData.type , tempList);
            }
        }

    

        // Runs in every build, logging each entry's str with its hunxiaoList items, each followed
        // by '_'; tone entries log an empty list because their values went into hunxiaoDiaoList.
        foreach (var item in zimuDic)
        {
            Debug.Log("字母表 类型=" + item.Key);
            for (int i = 0; i < item.Value.Count; i++)
            {
                String str = String.Empty;
                for (int j = 0; j < item.Value[i].hunxiaoList.Count; j++)
                {
                    str += item.Value[i].hunxiaoList[j] + "_";
                }
                Debug.Log("字母表 数据=" + item.Value[i].str + "---->混淆=" + str);
            }
        }
        return true;
    }

    /// <summary>
    /// 获取题目数据
    /// </summary>
    public DuoYingZiData GetDuoYingZiById(int id)
    {
        // Returns null for an unknown id, as the other id lookups below do.
        if (duoYingZiDic_key_id.ContainsKey(id))
        {
            return duoYingZiDic_key_id[id];
        }
        return null;
    }


    /// <summary>
    /// 获取关卡信息数据
    /// </summary>
    public GuanQiaData GetGuanQiaData(EmFightType type, int curLevel)
    {
        // ShenXue ignores curLevel and returns the single entry added by LoadCustomJson.
        if (type == EmFightType.EmSceneType_ShenXue)
        {
            return guanqiaDic[type][0];
        }
        // curLevel is 1-based: level 3 reads index 2 and needs at least three entries of that
        // type, otherwise the result is null.
        if (guanqiaDic.ContainsKey(type) && guanqiaDic[type].Count >= curLevel)
        {
            return guanqiaDic[type][curLevel-1];
        }
        return null;
    }

    /// <summary>
    /// 获取段位信息
    /// </summary>
    public DuanWeiData GetDuanWeiData(EmDuanWeiType type)
    {
        if (duanWeiDic.ContainsKey(type))
        {
            return duanWeiDic[type];
        }
        return null;
    }

    /// <summary>
    /// 获取字母表数据
    /// </summary>
    public ZiMuData GetZiMuDataByZiMu(EmZiMuType type, String s)
    {
        // Linear search through the type's list; the first entry whose str CompareTo reports equal
        // to s, under the current culture's comparison, is returned.
        if (zimuDic.ContainsKey(type))
        {
            foreach (var item in zimuDic[type])
            {
                if (item.str.CompareTo(s) == 0)
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取字表数据
    /// </summary>
    /// <returns></returns>
    public ZiBaseInfoData GetZiBaseInfoById(int id)
    {
        if (ziBaseInfoDic.ContainsKey(id))
        {
            return ziBaseInfoDic[id];
        }
        return null;
    }

    /// <summary>
    /// 获取道具数据
    /// </summary>
    /// <returns></returns>
    public ItemData GetItemDataById(int id)
    {
        if (itemDataDic.ContainsKey(id))
        {
            return itemDataDic[id];
        }
        return null;
    }

    /// <summary>
    /// Always returns true; a type with no items yields an empty list, never null, after one pass
    /// over every item.
    /// </summary>
    public bool GetItemDataByType( EmItemType type , out List<ItemData> list )
    {
        list = new List<ItemData>();
        foreach (var item in itemDataDic)
        {
            if (item.Value.type == type)
            {
                list.Add(item.Value);
            }
        }
        return true;
    }

    /// <summary>
    /// 获取同一个字的多音字列表
    /// </summary>
    /// <returns></returns>
    public List<DuoYingZiData> GetDuoYingZiListByZiBaseId(int id)
    {
        // An id with no entries gets the list stored under zi_baseInfoId 1 instead of null; the
        // returned list is the stored one, so a caller that changes it changes the index.
        if (duoYingZiDic_key_zibase.ContainsKey(id))
        {
            return duoYingZiDic_key_zibase[id];
        }
        else
        {
            return duoYingZiDic_key_zibase[1];
        }
    }
    /// <summary>
    /// 获取一个名字
    /// </summary>
    public String GetOneName()
    {
        // Range(int, int) excludes its upper bound, so the index runs from 0 to Count - 1,
        // matching the line-position keys from LoadPlayerNameTxt.
        int randomIndex = UnityEngine.Random.Range(0, playerNameDic.Count);
        return playerNameDic[randomIndex].name;
    }

    /// <summary>
    /// 能否出现双倍金币
    /// </summary>
    /// <returns></returns>
    public bool IsShowDoubleCoin()
    {
        // Days are counted from 1 January of year 1, in UTC, so each new day has a larger number.
        DateTime dateTime = DateTime.UtcNow;
        // Integer division drops the time of day, so any two moments on the same UTC day give the
        // same number.
        int today = (int)(dateTime.Ticks / TimeSpan.TicksPerDay);
        int lastlyTime = Single<DataMgr>.Instance.GetCacheData_Int("GetCoinsEveryDay_Time", -1);
        // -1 means no day has been stored; the first call stores today and resets GetCoined, and
        // the check below then repeats those writes because -1 is less than today.
        if (lastlyTime == -1)
        {
            Single<DataMgr>.Instance.SaveCacheData_Int("GetCoinsEveryDay_Time", today);
            Single<DataMgr>.Instance.SaveCacheData_Int("GetCoined", -1);
        }
        // A new day is found when the day number grows.
        if (lastlyTime < today)
        {
            Single<DataMgr>.Instance.SaveCacheData_Int("GetCoinsEveryDay_Time", today);
            Single<DataMgr>.Instance.SaveCacheData_Int("GetCoined", -1);
        }
        // The offer shows while GetCoined holds -1; any other stored value hides it until the day
        // number grows.
        if (Single<DataMgr>.Instance.GetCacheData_Int("GetCoined", -1) == -1)
            return true;

        return false;
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    /// <param name="scenename"></param>
    public void LoadScene(String scenename)
    {
        // Audio is cleared before the scene switch starts, so sounds from the old scene do not
        // carry over.
        Single<AudioSoundMgr>.Instance.Clear();
        SceneManager.LoadScene(scenename);
    }

    /// <summary>
    /// 保存数据到本地
    /// </summary>
    public void SaveData()
    {
        PlayerMgr.Instance.SavePlayerData();
    }

    public bool IsMingGanCi(String text)
    {
        foreach (string item in sens_wordList)
        {
            // Regex.IsMatch finds a pattern anywhere in text, so a word inside a longer name also
            // counts, and characters such as . or * in the word file act as regex operators.
            if (Regex.IsMatch(text, item)) return true;
        }
        return false;
    }

    public void OnApplicationQuit()
    {
        // Saving on quit stores the current player state through PlayerMgr.
        SaveData();
    }

}
