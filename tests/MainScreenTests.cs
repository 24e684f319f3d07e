/*
 * Tests the main screen through two drivers. StartedGame.Run sends commands to the one game shared
 * by the "started game" collection, so tests here must leave it on the main screen. GameProcess
 * runs a game on its own prefs file, which can be quit, read back through Saved, and started again
 * from the same prefs to check what persists. Commands name a UI, then a method or field, then a
 * value. Show and Value read "path: value" lines from the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("started game")]
public class MainScreenTests
{
    static MainUI Main => UIMgr.Instance.mainUI;

    [Fact]
    public void TheDailyVideoPaysOnceADay()
    {
        // The shared game must still offer today's reward. The end of this test offers it again,
        // which keeps this true for later runs.
        Assert.True(Main.doubleCoinBut.activeSelf);
        int coins = PlayerMgr.player_Self.GetCoins();
        string shown = StartedGame.Run("call MainUI OnClickGetCoinBut", "show");
        Assert.Contains("Canvas/MainUI/coinTxt: " + (coins + 100), shown);
        Assert.Contains("Canvas/Tips(Clone)/text: 获得金币+100", shown);
        // The reward is written to PlayerPrefs at once, not only shown on screen.
        Assert.Equal(coins + 100, PlayerPrefs.GetInt("player_coins", 0));
        Assert.False(Main.doubleCoinBut.activeSelf);
        // Refresh works out the button again from the stored claim day, so on the same day it
        // stays hidden.
        Main.Refresh();
        Assert.False(Main.doubleCoinBut.activeSelf);
        // Taken on a day since past (6: a Saturday, as older saves held it), it is offered again.
        PlayerPrefs.SetInt("GetCoinsEveryDay_Time", 6);
        Main.Refresh();
        Assert.True(Main.doubleCoinBut.activeSelf);
    }

    [Fact]
    public void AVolumeSetsEverySourceOfItsKind()
    {
        StartedGame.Run("call MainUI OnClickSetBut", "set SetUI music 0.2", "set SetUI sound 0.3");
        Assert.Equal(0.2f, Main.transform.parent.GetComponent<AudioSource>().volume);
        // The sound volume reaches the AudioSource on each of the beikao, shenxue and shezhi
        // buttons, while music goes only to the source on the main UI's parent.
        Assert.All(new[] { Main.beikao, Main.shenxue, Main.shezhi }, b => Assert.Equal(0.3f, b.GetComponent<AudioSource>().volume));
        // Closes SetUI so the shared game is back on the main screen for the next test.
        StartedGame.Run("call SetUI OnClickClose");
    }

    [Fact]
    public void VolumesComeBackOnTheNextStart()
    {
        var game = new GameProcess().Send("call MainUI OnClickSetBut");
        // A fresh save starts with music at full volume.
        Assert.Equal("1", game.Value("Canvas/SetUI/music"));
        game.Send("set SetUI music 0.2", "set SetUI sound 0.3", "call SetUI OnClickClose");
        game.Quit();
        // Quitting writes the volumes into the prefs file as music_value and its sound
        // counterpart.
        Assert.Contains("\"music_value\":0.2", game.Saved);
        // A new start on the same prefs file must bring back both slider values.
        string next = GameProcess.Run(game.prefs, "call MainUI OnClickSetBut", "show");
        Assert.Contains("Canvas/SetUI/music: 0.2", next);
        Assert.Contains("Canvas/SetUI/sound: 0.3", next);
    }

    [Fact]
    public void ARenameIsRefusedUnlessTheNameIsGood()
    {
        var game = new GameProcess().Send("call MainUI OnClickSetBut", "call SetUI OnClickGaiMing");
        string old = game.Value("Canvas/InputName/input");
        // Each bad name is paired with the tip it must raise: a refused word, an empty name, the
        // current name again, and eight characters against a seven-character limit.
        foreach (var (name, tip) in new[] { ("大笨蛋", "输入不符合规范!"), ("", "输入名称为空!"), (old, "名称已存在!"), ("一二三四五六七八", "名称最多七个字!") })
        {
            var shown = game.Send("set InputName input " + name, "call InputName OnClickOk").Show();
            Assert.Contains("Canvas/Tips(Clone)/text: " + tip, shown);
            // After each refusal the field goes back to the old name.
            Assert.Contains("Canvas/InputName/input: " + old, shown);
            game.Send("wait 2.1");
        }
        game.Send("set InputName input 小诗人", "call InputName OnClickOk");
        Assert.Equal("小诗人", game.Value("Canvas/MainUI/playerName"));
        game.Quit();
        // The new name survives a restart.
        Assert.Contains("Canvas/MainUI/playerName: 小诗人", GameProcess.Run(game.prefs, "show"));
    }

    [Fact]
    public void TheRankPanelShowsProgressAndRewards()
    {
        // Prefs are seeded with JSON fields. Rank 7 with 2 level-ups shows as progress 2/3.
        var shown = new GameProcess(GameProcess.Prefs("\"player_duanwei\":7,\"player_curDuanWeiLevelUpNum\":2")).Send("call MainUI OnClickDuanWeiBut").Show();
        Assert.Contains("Canvas/DuanWeiUI/curDuanWei_Txt: 中学生一段", shown);
        Assert.Contains("Canvas/DuanWeiUI/nextDuanWei_Txt: 中学生二段", shown);
        Assert.Contains("Canvas/DuanWeiUI/slider_txt: 2/3", shown);
        // The slider holds 2/3 as a float, 0.6666667.
        Assert.Contains("Canvas/DuanWeiUI/duanwei_slider: 0.6666667", shown);
        Assert.Contains("Canvas/DuanWeiUI/duanwei_reward_iconList0/root/Text: 30%", shown);
    }

    [Fact]
    public void TheShopSellsAndTheWornCardSkinSurvivesARestart()
    {
        var game = new GameProcess(GameProcess.Prefs("\"player_coins\":150")).Send("call MainUI OnClickShopBut");
        // The shop lists eight items, counted by their price lines.
        Assert.Equal(8, game.Show().Count(l => l.Contains("ShopItem(Clone)/prices:")));
        // Item 7 is refused with 150 coins. Item 6 is then bought for 100, leaving 50.
        game.Send("call ShopItemUI:7 OnClickBut");
        Assert.Equal("金币或段位不足!", game.Value("Canvas/TiShiUI2/text"));
        // The refusal dialog is closed before the purchase, and BuyOkUI confirms it.
        game.Send("call TiShiUI Close", "call ShopItemUI:6 OnClickBut", "call BuyOkUI OnClickOkBut");
        Assert.Equal("50", game.Value("Canvas/MainUI/coinTxt"));
        // Clicking the owned item again wears it, which saves player_KapaiIcon as 12.
        game.Send("call ShopItemUI:6 OnClickBut");
        game.Quit();
        Assert.Contains("\"player_KapaiIcon\":12", game.Saved);
        game = new GameProcess(game.prefs);
        // A second start and quit must keep the worn skin rather than reset it.
        game.Quit();
        Assert.Contains("\"player_KapaiIcon\":12", game.Saved);
        Assert.Contains("\"player_items\":\"2\\u002B11\\u002B12\\u002B\"", game.Saved);
    }

    [Fact]
    public void TheContestIsLockedBelowTheUnlockLevel()
    {
        // A fresh save is below the unlock level, so the button only raises the lock tip.
        var game = new GameProcess().Send("call MainUI OnClickShenXueBut");
        Assert.Equal("通过第4关后开放书写模式", game.Value("Canvas/TiShiUI/text"));
        game.Quit();
    }

    [Fact]
    public void PractisedReadingsRiseInBubbles()
    {
        // A fresh save has no practised readings, so no bubble appears even after 2 seconds.
        Assert.DoesNotContain("QiPao", GameProcess.Run(GameProcess.NewPrefs(), "wait 2", "show"));
        // With one practised id, a bubble appears within 1.6 seconds showing a colour-highlighted
        // character and its reading.
        string shown = GameProcess.Run(GameProcess.Prefs("\"player_haddati_ids\":\"6+\""), "wait 1.6", "show");
        Assert.Contains("QiPao(Clone)/body/t: <color=#FFD900FF>长</color>短 cháng", shown);
    }

    [Fact]
    public void EscapeEndsTheGameAndSaves()
    {
        string prefs = GameProcess.NewPrefs();
        // Escape ends the game before "show" runs, so nothing comes back. The music change, never
        // confirmed through OnClickClose, is still written to prefs.
        Assert.Equal("", GameProcess.Run(prefs, "call MainUI OnClickSetBut", "set SetUI music 0.4", "key Escape", "show"));
        Assert.Contains("\"music_value\":0.4", System.IO.File.ReadAllText(prefs));
    }
}
