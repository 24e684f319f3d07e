/*
 * Keeps the own player's data and an opposing AI's data, the win and loss streaks, and moves all
 * of these to and from the key/value cache in DataMgr. CreatePlayer must run before anything that
 * reads the static player_Self. It either seeds default values and saves them, or loads the saved
 * values. SavePlayerData and LoadPlayerData use the same keys, so a key renamed in one must be
 * renamed in the other. GetOneAi draws an opponent whose rank is close to the player's own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//玩家数据管理器
public class PlayerMgr {
    //单例
    private static PlayerMgr instance = null;
    /// <summary>
    /// The instance is created lazily on first access. player_Self is static, so it is shared apart
    /// from this instance.
    /// </summary>
    public static PlayerMgr Instance {
        get {
            if (instance == null) {
                instance = new PlayerMgr();
            }
            return instance;
        }
    }
    //玩家数据
    public static PlayerData player_Self;
    //敌对玩家数据
    public PlayerData AI_Data;
    //应战的AI
    public AI curAi;
    //是否进行了段位升级
    public int IsLevelUpDuanWei = 0;
    //连续成功数
    public int lianxuSuccessCount = 0;
    //连续失败数
    public int lianxuFailCount = 0;
    /// <summary>
    /// Each result clears the opposite streak. Example: success, success, fail leaves success at 0
    /// and fail at 1.
    /// </summary>
    public void UpdateLianXuCount(bool isSuccess)
    {
        if (isSuccess)
        {
            lianxuFailCount = 0;
            lianxuSuccessCount ++;
        }
        else
        {
            lianxuSuccessCount = 0;
            lianxuFailCount ++;
        }
    }

    /// <summary>
    /// A streak counts from three in a row; the counters are persisted as lianxi_suc and
    /// lianxi_fai.
    /// </summary>
    public bool IsThreeUpFail() {
        return lianxuFailCount >= 3;
    }

    public bool IsThreeUpSuccess() {
        return lianxuSuccessCount >= 3;
    }

    //重置连续成败数
    public void ResetLianXuCount()
    {
        lianxuSuccessCount = 0;
        lianxuFailCount = 0;
    }

    //new一个玩家对象
    public void CreatePlayer(bool isFirst)
    {
        // A new PlayerData is created on every call, so any earlier player object is dropped
        // before it is filled in.
        player_Self = new PlayerData();
        //是否是第一次进入游戏
        if (isFirst) 
        {
            InitPlayer();
        }
        else
        {
            LoadPlayerData();
        }
        // Runs for both new and loaded players, once the fields are set.
        player_Self.SaveHadItemOnCreate();
    }

    //创建玩家
    void InitPlayer()
    {
        // Default values for a first start; these match the fallbacks that LoadPlayerData uses
        // when a key is missing.
        player_Self.name = GameMgr.instance.GetOneName();
        player_Self.duanWeiType =EmDuanWeiType.EmDuanWeiType_XueQianBan_0;
        player_Self.duanWei_da_Type =EmDuanWeiType.EmDuanWeiType_Stage_1;
        player_Self.touxiangid = 2;
        player_Self.kaPaiId = 11;
        player_Self.AddCoins(0, false);
        player_Self.roleId = 2;
        // Saves straight away, so the next start takes the load path with these values.
        SavePlayerData();
    }

    //保存玩家数据
    public void SavePlayerData() {
        Single<DataMgr>.Instance.SaveCacheData_String("player_name",player_Self.name);
        Single<DataMgr>.Instance.SaveCacheData_Int("player_duanwei", (int)player_Self.duanWeiType);
        Single<DataMgr>.Instance.SaveCacheData_Int("player_duanwei_da", (int)player_Self.duanWei_da_Type);
        Single<DataMgr>.Instance.SaveCacheData_Int("player_headIcon", player_Self.touxiangid);
        Single<DataMgr>.Instance.SaveCacheData_Int("player_KapaiIcon", player_Self.kaPaiId);
        Single<DataMgr>.Instance.SaveCacheData_Int("player_coins",player_Self.GetCoins());
        Single<DataMgr>.Instance.SaveCacheData_Int("player_curDuanWeiLevelUpNum",player_Self.curDuanweiLevelUpNum);
        Single<DataMgr>.Instance.SaveCacheData_Int("player_role_id",player_Self.roleId);
        // Also saves global state here: the BeiKao level, the audio volumes, the guide flag and
        // the level flags.
        Single<DataMgr>.Instance.SaveCacheData_Int("player_beikao_levels",DataMgr.curBeiKaoLevel);
        //音乐和音效值
        Single<DataMgr>.Instance.SaveCacheData_Float("music_value", Single<AudioSoundMgr>.Instance.CurMusicValue);
        Single<DataMgr>.Instance.SaveCacheData_Float("sound_value", Single<AudioSoundMgr>.Instance.CurSoundvalue);
        //新手引导保存
        Single<DataMgr>.Instance.SaveCacheData_Int("guide", Guide.isGuide ? 1 : -1);
        //背胶已经打出来的题目
        string s = string.Empty;
        foreach(int id in player_Self.beikaoDaChuLaiList){
            // Each id is followed by '+'. Example: [3, 7] becomes "3+7+", and an empty list
            // becomes an empty string.
            s += id + "+";
        }
        Single<DataMgr>.Instance.SaveCacheData_String("player_haddati_ids", s);
        Single<DataMgr>.Instance.SaveCacheData_Int("lianxi_suc", lianxuSuccessCount);
        Single<DataMgr>.Instance.SaveCacheData_Int("lianxi_fai", lianxuFailCount);
        //金币模式当前关卡是否完成
        foreach(GuanQiaData data in GameMgr.instance.guanqiaDic[EmFightType.EmSceneType_BeiKao])
        {
            // One key per BeiKao level id, 1 for finished and -1 otherwise; the keys depend on the
            // ids in guanqiaDic staying the same.
            Single<DataMgr>.Instance.SaveCacheData_Int("level_firstCoin_"+data.id, data.isFinished ? 1 : -1);
        }
    }
    //读取玩家数据
    public void LoadPlayerData() {
        player_Self.name = Single<DataMgr>.Instance.GetCacheData_String("player_name", DataMgr.PLAYER_DEF_NAME);
        player_Self.duanWeiType = (EmDuanWeiType)Single<DataMgr>.Instance.GetCacheData_Int("player_duanwei",(int)EmDuanWeiType.EmDuanWeiType_XueQianBan_0);
        player_Self.duanWei_da_Type = (EmDuanWeiType)Single<DataMgr>.Instance.GetCacheData_Int("player_duanwei_da",(int)EmDuanWeiType.EmDuanWeiType_Stage_1);
        player_Self.touxiangid =Single<DataMgr>.Instance.GetCacheData_Int("player_headIcon",2);
        player_Self.kaPaiId = Single<DataMgr>.Instance.GetCacheData_Int("player_KapaiIcon",11);
        // Unlike InitPlayer, this passes true with the loaded amount.
        player_Self.AddCoins(Single<DataMgr>.Instance.GetCacheData_Int("player_coins",0),true);
        player_Self.curDuanweiLevelUpNum = Single<DataMgr>.Instance.GetCacheData_Int("player_curDuanWeiLevelUpNum",0);
        player_Self.roleId = Single<DataMgr>.Instance.GetCacheData_Int("player_role_id",2);
        DataMgr.curBeiKaoLevel = Single<DataMgr>.Instance.GetCacheData_Int("player_beikao_levels",1);
        //音乐和音效值
        Single<AudioSoundMgr>.Instance.CurMusicValue = Single<DataMgr>.Instance.GetCacheData_Float("music_value",1);
        Single<AudioSoundMgr>.Instance.CurSoundvalue = Single<DataMgr>.Instance.GetCacheData_Float("sound_value",1);
        //新手引导
        Guide.isGuide = Single<DataMgr>.Instance.GetCacheData_Int("guide",1) == 1;
        //背胶已经打出来的题目
        string s = Single<DataMgr>.Instance.GetCacheData_String("player_haddati_ids","-1");
        // "-1" means the key was never saved, so nothing is parsed.
        if (s != "-1")
        {
            string[] ids = s.Split('+');
            for (int i = 0; i < ids.Length; i ++)
            {
                // Skips the empty piece left after the trailing '+'. Example: "3+7+" splits into
                // "3", "7" and "", which adds 3 and 7.
                if (!string.IsNullOrWhiteSpace(ids[i]))
                {
                    player_Self.beikaoDaChuLaiList.Add(int.Parse(ids[i]));
                }
            }
        }

        lianxuFailCount = Single<DataMgr>.Instance.GetCacheData_Int("lianxi_fai",0);
        lianxuSuccessCount = Single<DataMgr>.Instance.GetCacheData_Int("lianxi_suc",0);
        //金币模式当前关卡是否完成
        foreach(GuanQiaData data in GameMgr.instance.guanqiaDic[EmFightType.EmSceneType_BeiKao])
        {
            data.isFinished = Single<DataMgr>.Instance.GetCacheData_Int("level_firstCoin_"+data.id, -1) == 1;
        }
        //测试
        if (DebugConfig.OpenDebug) {
            // With debug switched on, the loaded BeiKao level is always overridden.
            DataMgr.curBeiKaoLevel = 33;
        }
    }

    //获取一个局外 AI
    public void GetOneAi() {
        // An AI is chosen once and then reused; later calls only reset and rename it.
        if (AI_Data == null) {
            //AI的段位为当前玩家的前一段的等级至玩家后一段的等级
            int duanweiType = UnityEngine.Random.Range(player_Self.duanWeiType == EmDuanWeiType.EmDuanWeiType_XueQianBan_0 ? (int)EmDuanWeiType.EmDuanWeiType_XueQianBan_0 : (int)player_Self.duanWeiType - 1,
                player_Self.duanWeiType == EmDuanWeiType.EmDuanWeiType_BoShiShen_4 ? 22 :(int)player_Self.duanWeiType + 1 + 1 );
            foreach (KeyValuePair< int, PlayerData> kv in GameMgr.instance.playerDataDic) {
                // Takes the first entry whose stageId matches, in the order the dictionary
                // enumerates.
                if (kv.Value.AiData.stageId == duanweiType) 
                {
                    AI_Data = kv.Value;
                    break;
                }
            }
        }
        AI_Data.ReSet();
        AI_Data.name = GameMgr.instance.GetOneName();
        List<ItemData> list;
        //头像类型
        if (GameMgr.instance.GetItemDataByType(EmItemType.EmItemType_HeadIcon, out list)) {
            // The head icon id is drawn between the first and the last id of the HeadIcon items.
            AI_Data.touxiangid = UnityEngine.Random.Range(list[0].id,list[list.Count -1].id);
        }
    
        AI_Data.AiData.Init();
    }
    //添加金币
    public  void AddPlayerCoin(int coins,bool isSaveLast = false)
    {
        player_Self.AddCoins(coins, isSaveLast);
    }
}
