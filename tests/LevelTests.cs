/*
 * Plays the level mode end to end through text commands to the game process, from the level list
 * through answering, hints and the end panels. Level opens the level list, clicks one entry and
 * waits 0.5 s for the level screen, so every later command acts inside that level. Progress is
 * read as "answered/total" from progressTxt. Save state moves between runs through Saved and
 * prefs, which is how the tutorial and first-clear rules are checked once.
 */
using System.Linq;
using Xunit;

public class LevelTests
{
    const string Progress = "FightUIRoot/BeiKaoUI/progressTxt";

    static GameProcess Level(string prefs, int item) =>
        new GameProcess(prefs).Send("call MainUI OnClickBeiKaoBut", "call LevelItemUI:" + item + " OnClickLevelBut", "wait 0.5");

    [Fact]
    public void OpenLevelsStartTheNextOpensAfterAVideoTheRestAreLocked()
    {
        var game = new GameProcess().Send("call MainUI OnClickBeiKaoBut");
        // Fresh prefs show only level 1 as open.
        Assert.Equal(new[] { "1" }, game.Show().Where(l => l.Contains("LevelItem(Clone)/level")).Select(l => l.Split(": ")[1]));
        // Clicking locked level 3 does nothing, while clicking level 2 opens it after a video and
        // saves the progress as 2.
        game.Send("call LevelItemUI:3 OnClickLevelBut", "call LevelItemUI:2 OnClickLevelBut");
        Assert.Equal(new[] { "1", "2" }, game.Show().Where(l => l.Contains("LevelItem(Clone)/level")).Select(l => l.Split(": ")[1]));
        Assert.Contains("\"player_beikao_levels\":2", game.Saved);
        game.Send("call LevelItemUI:2 OnClickLevelBut", "wait 0.5");
        Assert.Equal("第2关", game.Value("FightUIRoot/BeiKaoUI/levelTxt"));
        game.Quit();
    }

    [Fact]
    public void TheTutorialLeadsThroughTheFirstReadingOnce()
    {
        // During the tutorial only the guided reading counts: h e ˋ leaves 0/5, and h e ˊ then
        // gives 1/5.
        var game = Level(GameProcess.NewPrefs(), 1).Send("drag h e ˋ", "wait 1.2");
        Assert.Equal("0/5", game.Value(Progress));
        game.Send("drag h e ˊ", "wait 0.1");
        Assert.Equal("1/5", game.Value(Progress));
        Assert.Equal("还有4个读音，加油哟!", game.Send("wait 2").Value("FightUIRoot/Tips(Clone)/text"));
        game.Quit();
        // Finishing the tutorial saves guide -1. The next run, started from the same prefs, counts
        // h uo ˋ at once.
        Assert.Contains("\"guide\":-1", game.Saved);
        game = Level(game.prefs, 1).Send("drag h uo ˋ", "wait 0.1");
        Assert.Equal("1/5", game.Value(Progress));
        game.Quit();
    }

    [Fact]
    public void RightWrongRepeatedClearedAndHintedReadings()
    {
        var game = Level(GameProcess.Prefs("\"guide\":-1"), 1).Send("drag h uo ˊ", "wait 0.1");
        var shown = game.Show();
        Assert.Contains(Progress + ": 1/5", shown);
        Assert.Contains("FightUIRoot/BeiKaoUI/miaoshuTxt: 和面 huó：在面粉里加水揉搓", shown);
        // Dragging the same right reading again leaves 1/5, and a reading not in the level shows
        // the wrong-reading tip.
        game.Send("wait 1.2", "drag h uo ˊ", "wait 1.2", "drag h o ˊ", "wait 0.1");
        shown = game.Show();
        Assert.Contains(Progress + ": 1/5", shown);
        Assert.Contains("FightUIRoot/BeiKaoUI/tishiTxt: 读音不对哟!", shown);
        // The part dragged before Space does not combine with the drag after it, so the reading is
        // not counted.
        game.Send("wait 1.2", "drag h e", "key Space", "drag uo ˊ", "wait 0.1");
        Assert.Equal("1/5", game.Value(Progress));
        // Below level 4 the hint answers one reading without a video, which is why Quit's output
        // must not contain playVideoAd.
        game.Send("call BeiKaoUI OnClickTiShiBut", "wait 0.1");
        Assert.Equal("2/5", game.Value(Progress));
        Assert.DoesNotContain("playVideoAd", game.Quit());
    }

    [Fact]
    public void FromLevelFourTheHintNeedsAVideo()
    {
        var game = Level(GameProcess.Prefs("\"guide\":-1,\"player_beikao_levels\":4"), 4).Send("call BeiKaoUI OnClickTiShiBut", "wait 0.1");
        // Level 4 has two readings; the hint still counts one of them and asks the SDK for a
        // video.
        Assert.Equal("1/2", game.Value(Progress));
        Assert.Contains("SDK playVideoAd -3", game.Quit());
    }

    /// <summary>
    /// All five readings of level 1, each as its initial, final and tone mark.
    /// </summary>
    static readonly string[] Level1 = { "drag h e ˊ", "drag h e ˋ", "drag h uo ˊ", "drag h uo ˋ", "drag h u ˊ" };

    [Fact]
    public void WinningOpensTheNextLevelAndPaysTheFirstClearOnlyAndTheClockLoses()
    {
        var game = Level(GameProcess.Prefs("\"guide\":-1"), 1);
        foreach (string drag in Level1) game.Send(drag, "wait 1.2");
        // The win panel does not appear right after the last answer; it needs another 2 s.
        Assert.DoesNotContain(game.Show(), l => l.Contains("successObj_beiKao"));
        game.Send("wait 2");
        var shown = game.Show();
        Assert.Contains(shown, l => l.StartsWith("FightUIRoot/GameOverUI/successObj_beiKao/miaoshu_suc0: "));
        Assert.Contains("\"player_beikao_levels\":2", game.Saved);
        Assert.Contains("\"player_haddati_ids\":\"1\\u002B2\\u002B3\\u002B4\\u002B5\\u002B\"", game.Saved);
        Assert.Contains("\"level_firstCoin_1\":1", game.Saved);
        // The first clear pays 50 coins, and the double-coin button then makes the main screen
        // show 100.
        Assert.Contains("\"player_coins\":50", game.Saved);
        game.Send("call GameOverUI OnClickDoubleCoin 1", "call GameOverUI OnClickGetQuanDaAn");
        shown = game.Show();
        Assert.Equal(new[] { "hé", "hè", "huó", "huò", "hú" }, shown.Where(l => l.Contains("quanbudaanList")).Select(l => l.Split(": ")[1]));
        game.Send("call GameOverUI OnClickBack", "wait 0.1");
        shown = game.Show();
        Assert.Contains(shown, l => l.Contains("GuanQiaSelectUI"));
        string coins = game.Value("Canvas/MainUI/coinTxt");
        Assert.Equal("100", coins);
        game.Send("call LevelItemUI:1 OnClickLevelBut", "wait 0.5");
        foreach (string drag in Level1) game.Send(drag, "wait 1.2");
        shown = game.Send("wait 2").Show();
        Assert.Contains(shown, l => l.StartsWith("FightUIRoot/GameOverUI/successObj_beiKao/miaoshu_suc0: "));
        // A second clear of the same level shows no coin reward, and the coin count stays the
        // same.
        Assert.DoesNotContain(shown, l => l.Contains("coinLabList0"));
        game.Send("call GameOverUI OnClickBack", "wait 0.1");
        Assert.Equal(coins, game.Value("Canvas/MainUI/coinTxt"));
        // The 90 s wait runs the clock out, which ends the level in the fail panel.
        game.Send("call LevelItemUI:1 OnClickLevelBut", "wait 0.5", "wait 90");
        Assert.Contains(game.Show(), l => l.StartsWith("FightUIRoot/GameOverUI/failObj_beikao/miaoshu_fail0: "));
        // From the fail panel, "next level" still opens level 2, since the earlier win unlocked
        // it.
        game.Send("call GameOverUI OnClickNextLevel", "wait 0.5");
        Assert.Equal("第2关", game.Value("FightUIRoot/BeiKaoUI/levelTxt"));
        Assert.DoesNotContain("Exception", game.Quit());
    }
}
