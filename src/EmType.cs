/// <summary>
/// 战斗模式
/// </summary>
public enum EmFightType
{
    EmSceneType_BeiKao,//备考 关卡模式
    EmSceneType_ShenXue,//神学 对战模式
    EmSceneType_Max,
}

/// <summary>
/// 战斗场景状态
/// </summary>
public enum EmGameStateType
{
    EmGameStateType_Start,
    EmGameStateType_Playing,
    EmGameStateType_Pause,
    EmGameStateType_Over,
    EmGameStateType_Max,
}

/// <summary>
/// 玩家答题状态
/// </summary>
public enum EmPlayerGameStateType
{
    EmPlayerGameStateType_Success,
    EmPlayerGameStateType_Fail,
    EmPlayerGameStateType_Finished,
    EmPlayerGameStateType_JingXinIng,//答题进行中
    /// <summary>
    /// PlayerData starts both of its state fields at EmPlayerGameStateType_Max and ReSet puts them
    /// back there, so this value marks a round with no result yet.
    /// </summary>
    EmPlayerGameStateType_Max,
}

/// <summary>
/// 字母类型 声母 韵母 声调
/// </summary>
public enum EmZiMuType
{
    /// <summary>
    /// Numbering starts at 1, so a field left at its default of 0 matches no named letter type.
    /// </summary>
    EmType_Shen = 1,
    EmType_Yun = 2,
    EmType_Diao = 3,
}

/// <summary>
/// 声调 0为轻声 Max为非声调
/// </summary>
public enum EmDiaoType
{
    /// <summary>
    /// Each member equals its tone number, which makes EmDiaoType_Max come out as 5; ZiMuData uses
    /// that as the default for diaoType.
    /// </summary>
    EmDiaoType_NoNe = 0,
    EmDiaoType_One = 1,
    EmDiaoType_Two = 2,
    EmDiaoType_Three = 3,
    EmDiaoType_Four = 4,
    EmDiaoType_Max,
}

/// <summary>
/// 段位 1-21 题目难度阶段 1001起
/// </summary>
public enum EmDuanWeiType
{
    /// <summary>
    /// Declaration order sets the numbers: XiaoXueSheng_0 is 2, ZhongXueSheng_0 is 7, DaXueSheng_0
    /// is 12 and BoShiShen_4 is 21. PlayerData.TryLevelUpDuanWei moves ranks with ++ and --, so
    /// this order is the promotion order, and PlayerData.CanBuyItem compares the int value with an
    /// item's stageId.
    /// </summary>
    EmDuanWeiType_XueQianBan_0 = 1,
    EmDuanWeiType_XiaoXueSheng_0, EmDuanWeiType_XiaoXueSheng_1, EmDuanWeiType_XiaoXueSheng_2, EmDuanWeiType_XiaoXueSheng_3, EmDuanWeiType_XiaoXueSheng_4,
    EmDuanWeiType_ZhongXueSheng_0, EmDuanWeiType_ZhongXueSheng_1, EmDuanWeiType_ZhongXueSheng_2, EmDuanWeiType_ZhongXueSheng_3, EmDuanWeiType_ZhongXueSheng_4,
    EmDuanWeiType_DaXueSheng_0, EmDuanWeiType_DaXueSheng_1, EmDuanWeiType_DaXueSheng_2, EmDuanWeiType_DaXueSheng_3, EmDuanWeiType_DaXueSheng_4,
    EmDuanWeiType_BoShiShen_0, EmDuanWeiType_BoShiShen_1, EmDuanWeiType_BoShiShen_2, EmDuanWeiType_BoShiShen_3, EmDuanWeiType_BoShiShen_4,

    /// <summary>
    /// Starting at 1001 keeps the stage numbers clear of the rank numbers 1 to 21;
    /// PlayerData.duanWei_da_Type holds these values.
    /// </summary>
    EmDuanWeiType_Stage_1 = 1001,
    EmDuanWeiType_Stage_2,
    EmDuanWeiType_Stage_3,
}

/// <summary>
/// 段位分档 低于世界级 世界级到帝王级 高于帝王级
/// </summary>
public static class EmDuanWeiLevel
{
    /// <summary>
    /// These are 7 and 16, typed as the enum, so they can be compared directly with a player's
    /// duanWeiType.
    /// </summary>
    public const EmDuanWeiType EmDuanWeiShiJie = EmDuanWeiType.EmDuanWeiType_ZhongXueSheng_0;
    public const EmDuanWeiType EmDuanWeiDiWang = EmDuanWeiType.EmDuanWeiType_DaXueSheng_4;
}

/// <summary>
/// 道具类型
/// </summary>
public enum EmItemType
{
    /// <summary>
    /// The numbers are explicit because ItemData casts the integer "type" column straight to this
    /// enum.
    /// </summary>
    EmItemType_HeadIcon = 1,//头像 角色
    EmItemType_KaPai = 2,//卡牌皮肤
}

public enum EmAudioType
{
    EmAudioType_Music,
    EmAudioType_Sound,
}

/// <summary>
/// MusicSoundPlay.PlaySound loads "Sound/" plus the member name, so each name has to match a clip
/// file under Resources/Sound, and renaming a member changes the path it loads.
/// </summary>
public enum ClipName
{
    ClipName_UIanniu,
    ClipName_Victory,
    ClipNmae_Defeat,
    ClipName_guanQia,
    ClipName_huadong,
    ClipName_moshi,
    ClipName_off,
    ClipName_shop,
}

/// <summary>
/// 输入方式
/// </summary>
public enum EmOptMode
{
    EmOptMode_Mouse,
    EmOptMode_Touch,
}

/// <summary>
/// 连线判断状态
/// </summary>
public enum EmPanDuan
{
    EmPanDuan_NoOneLine,
    EmPanDuan_OneLine,
    EmPanDuan_TwoLine,
    EMPanDuan_Error,
    /// <summary>
    /// The Max entries sit last, so each one's value equals the count of real members before it
    /// (EmSceneType_Max is 2, EmGameStateType_Max is 4).
    /// </summary>
    EmPanDuan_Max,
}

/// <summary>
/// 广告类型 发给安卓端
/// </summary>
public enum ADTYPE
{
    BANNER,
    REWARD,
    INTER,
}
