/*
 * Checks the tables the running game has loaded and the rules in PlayerData, calling game classes
 * directly instead of sending commands. Table tests read the shared GameMgr.instance. The rank
 * tests overwrite PlayerMgr.Instance.AI_Data, so they share that state with anything else that
 * reads it. The class is in the xUnit collection "started game", so its tests never run in
 * parallel with other tests in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("started game")]
public class DataTests
{
    /// <summary>
    /// Every table assertion reads through this one shared instance, so the expected counts are
    /// those of the shipped data files.
    /// </summary>
    static GameMgr Mgr => GameMgr.instance;

    [Fact]
    public void EveryTableLoadsThroughGameMgr()
    {
        Assert.Equal(20, Mgr.duoYingZiDic_key_id.Count);
        // Readings are listed per character id in table order; character id 1 is 和, as checked
        // further down.
        Assert.Equal(new[] { "和平", "附和", "和面", "和药", "和牌" }, Mgr.GetDuoYingZiListByZiBaseId(1).Select(d => d.ci));
        // A reading's correct answer is its initial, final and tone mark, in that order.
        Assert.Equal(new[] { "h", "uo", "ˋ" }, Mgr.GetDuoYingZiById(4).zhengqueList);
        Assert.Equal(8, DataMgr.LEVEL_COUNT);
        Assert.Equal(1, Mgr.GetGuanQiaData(EmFightType.EmSceneType_BeiKao, 1).ziId);
        Assert.Equal(EmFightType.EmSceneType_ShenXue, Mgr.GetGuanQiaData(EmFightType.EmSceneType_ShenXue, 9).type);
        Assert.Equal("学前班", Mgr.GetDuanWeiData(EmDuanWeiType.EmDuanWeiType_XueQianBan_0).name);
        Assert.Equal(21, Mgr.duanWeiDic.Count);
        Assert.Equal(21, Mgr.playerDataDic.Count);
        Mgr.GetItemDataByType(EmItemType.EmItemType_HeadIcon, out List<ItemData> icons);
        Assert.Equal(new[] { 1, 2, 3, 4 }, icons.Select(i => i.id));
        Assert.Equal("和", Mgr.GetZiBaseInfoById(1).zi);
        Assert.Equal(new[] { "g", "k", "f" }, Mgr.GetZiMuDataByZiMu(EmZiMuType.EmType_Shen, "h").hunxiaoList);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Mgr.zimuDic[EmZiMuType.EmType_Diao].Select(z => (int)z.diaoType));
        // Each tone entry must list exactly four distinct confusable tones, none of them its own
        // tone.
        Assert.All(Mgr.zimuDic[EmZiMuType.EmType_Diao], z => Assert.Equal(4, z.hunxiaoDiaoList.Distinct().Count(d => d != z.diaoType)));
        Assert.Equal(10, Mgr.playerNameDic.Count);
        Assert.True(Mgr.IsMingGanCi("大笨蛋"));
        Assert.False(Mgr.IsMingGanCi("小书童"));
    }

    [Fact]
    public void AQuestionRowWithAMissingFieldIsSkippedAndTheRestLoad()
    {
        // The temporary folder name is a new Guid, so parallel runs never share files.
        string root = Resources.root, dir = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "Json"));
        // Every "[" in the file gets a row holding only id 99 in front of it, so the list of
        // questions starts with a row that has no other fields.
        File.WriteAllText(Path.Combine(dir, "Json/Question.json"), File.ReadAllText(Path.Combine(root, "Json/Question.json")).Replace("[", "[{\"id\": 99},"));
        var mgr = new GameMgr();
        // The root is swapped only for the private load call and is put back in finally, so other
        // tests keep loading the real data even if the load throws.
        Resources.root = dir;
        // Reflection reaches the private loader on a fresh GameMgr. An exception from it comes out
        // wrapped in TargetInvocationException and fails the test.
        try { typeof(GameMgr).GetMethod("LoadDuoYinZiJson", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mgr, null); }
        finally { Resources.root = root; }
        // Matching keys with the shared manager shows that the broken row was skipped and that no
        // real row was lost.
        Assert.Equal(Mgr.duoYingZiDic_key_id.Keys, mgr.duoYingZiDic_key_id.Keys);
    }

    [Fact]
    public void ALevelsBalloonsHoldEveryLetterItsReadingsNeed()
    {
        for (int level = 1; level <= DataMgr.LEVEL_COUNT; level++)
        {
            GuanQiaData data = Mgr.GetGuanQiaData(EmFightType.EmSceneType_BeiKao, level);
            List<QiQiuData> balloons = data.GetQiQiuDataList_BeiKao();
            // 13 balloons: 4 initials, then 4 finals, then 5 tones.
            Assert.Equal(13, balloons.Count);
            for (int group = 0; group < 2; group++)
            {
                var letters = balloons.Skip(group * 4).Take(4).Select(q => q.Zimu).ToList();
                Assert.Equal(4, letters.Distinct().Count());
                // Every reading of the level must find its initial in the first group and its
                // final in the second.
                Assert.All(data.GetBeiKaoList(), d => Assert.Contains(d.zhengqueList[group], letters));
            }
            // The last five balloons are the tones 0 to 4, in that order.
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, balloons.Skip(8).Select(q => (int)q.diaoType));
        }
    }

    [Fact]
    public void LevelsAboveTheProgressAreLocked()
    {
        GuanQiaData level2 = Mgr.GetGuanQiaData(EmFightType.EmSceneType_BeiKao, 2);
        // The argument is the player's progress: level 2 is locked at progress 1 and open at
        // progress 2.
        Assert.True(level2.IsLocked(1));
        Assert.False(level2.IsLocked(2));
    }

    [Fact]
    public void AReadingCountsOnceARound()
    {
        var player = new PlayerData();
        // True on the first hit of reading 3, false on a repeat; ReSet clears the record, so the
        // reading counts again.
        Assert.True(player.AddcurDaChudyz(3));
        Assert.False(player.AddcurDaChudyz(3));
        player.ReSet();
        Assert.True(player.AddcurDaChudyz(3));
    }

    /// <summary>
    /// The opponent always scores 50, so the player wins with 60 and loses with 40. The result is
    /// what TryLevelUpDuanWei returns: 1 for a rank up, -1 for a rank down, 0 otherwise, as the
    /// tests below expect.
    /// </summary>
    static int Match(PlayerData player, bool win)
    {
        PlayerMgr.Instance.AI_Data = new PlayerData { score = 50 };
        player.score = win ? 60 : 40;
        return player.TryLevelUpDuanWei();
    }

    [Fact]
    public void RanksRiseOnTheCountAndFallOnALossAtZero()
    {
        var player = new PlayerData { duanWeiType = EmDuanWeiType.EmDuanWeiType_ZhongXueSheng_0, curDuanweiLevelUpNum = 1 };
        // Starting from count 1, the first win returns 0 and the second moves the rank up, leaving
        // the count at 1 and the stage at 2.
        Assert.Equal(0, Match(player, true));
        Assert.Equal(1, Match(player, true));
        Assert.Equal(EmDuanWeiType.EmDuanWeiType_ZhongXueSheng_1, player.duanWeiType);
        Assert.Equal(EmDuanWeiType.EmDuanWeiType_Stage_2, player.duanWei_da_Type);
        Assert.Equal(1, player.curDuanweiLevelUpNum);
        // The first loss only lowers the count; the loss at zero drops back to ZhongXueSheng_0 and
        // stage 1 and sets the count to 2.
        Assert.Equal(0, Match(player, false));
        Assert.Equal(-1, Match(player, false));
        Assert.Equal(EmDuanWeiType.EmDuanWeiType_ZhongXueSheng_0, player.duanWeiType);
        Assert.Equal(EmDuanWeiType.EmDuanWeiType_Stage_1, player.duanWei_da_Type);
        Assert.Equal(2, player.curDuanweiLevelUpNum);
    }

    [Fact]
    public void TheBottomAndTopRanksHold()
    {
        var bottom = new PlayerData();
        // A loss at the bottom rank returns 0 and keeps the rank.
        Assert.Equal(0, Match(bottom, false));
        Assert.Equal(EmDuanWeiType.EmDuanWeiType_XueQianBan_0, bottom.duanWeiType);
        var top = new PlayerData { duanWeiType = EmDuanWeiType.EmDuanWeiType_BoShiShen_4, curDuanweiLevelUpNum = 4 };
        // At the top rank a win returns 0 and keeps the rank, but the count still goes from 4 to
        // 5.
        Assert.Equal(0, Match(top, true));
        Assert.Equal(EmDuanWeiType.EmDuanWeiType_BoShiShen_4, top.duanWeiType);
        Assert.Equal(5, top.curDuanweiLevelUpNum);
    }

    [Fact]
    public void AnItemNeedsCoinsAndRank()
    {
        var player = new PlayerData();
        // The false argument is passed to both coin calls. 99 coins are one short of item 12, and
        // 100 are enough.
        player.AddCoins(99, false);
        Assert.False(player.CanBuyItem(12));
        player.AddCoins(1, false);
        Assert.True(player.CanBuyItem(12));
        // Item 14 also needs a rank; at DaXueSheng_0 the same 100 coins buy it.
        Assert.False(player.CanBuyItem(14));
        player.duanWeiType = EmDuanWeiType.EmDuanWeiType_DaXueSheng_0;
        Assert.True(player.CanBuyItem(14));
    }
}
