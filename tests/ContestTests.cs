/*
 * Tests that drive the game as a separate process through text commands ("call", "wait", "drag",
 * "key"). Each test builds saved prefs, opens the ranked contest from the main UI and reads back
 * shown UI lines or the saved prefs. Answers are found by looking up the shown word in
 * Question.json, so the tests do not depend on which question comes up. Most tests end with Quit,
 * and some check that Quit's output has no "Exception".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiniJSON;
using Xunit;

public class ContestTests
{
    /// <summary>
    /// Hierarchy path prefix of the contest screen; it is joined to child names in Value and Show
    /// lookups.
    /// </summary>
    const string Ui = "FightUIRoot/shenxue_bg/ShenXueUI/";
    const string Lost = "FightUIRoot/GameOverUI/failObj_shenxue/dwUIList1/";
    /// <summary>
    /// Indexed by a question row's diao value, so a row with diao 2 makes Answer drag ˊ as its last
    /// part.
    /// </summary>
    static readonly string[] Marks = { "轻声", "ˉ", "ˊ", "ˇ", "ˋ" };

    /// <summary>
    /// The extra saved fields must start with a comma, because they follow the fixed
    /// player_beikao_levels field. The 2.1 s wait gets past the compare screen: the first test
    /// reads player_score as 0 only after that wait.
    /// </summary>
    static GameProcess Contest(string saved)
    {
        var game = new GameProcess(GameProcess.Prefs("\"player_beikao_levels\":4" + saved)).Send("call MainUI OnClickShenXueBut");
        return game.Send("wait 2.1");
    }

    /// <summary>The shown word's reading, from the question table.</summary>
    static string Answer(GameProcess game)
    {
        // Each ci_list_ line holds one character of the word as "path: value", so joining the
        // values in shown order gives the whole word.
        string word = string.Concat(game.Show().Where(l => l.Contains("/ci_list_")).Select(l => l.Split(": ")[1]));
        var rows = (List<object>)((Dictionary<string, object>)Json.Deserialize(File.ReadAllText("Resources/Json/Question.json")))["Question"];
        // Single throws if no row, or more than one row, has this word, which fails the test
        // instead of dragging a wrong answer.
        var row = rows.Cast<Dictionary<string, object>>().Single(r => (string)r["ci"] == word);
        // Gives a command such as "drag h uo ˊ": initial, final, then the tone mark taken from
        // Marks.
        return "drag " + row["sheng"] + " " + row["yun"] + " " + Marks[Convert.ToInt32(row["diao"])];
    }

    [Fact]
    public void TheOpponentsRankIsNearThePlayers()
    {
        // player_duanwei 7 shows as 中学生一段, and the opponent's rank must be that rank or one of the
        // two around it.
        var game = new GameProcess(GameProcess.Prefs("\"player_beikao_levels\":4,\"player_duanwei\":7")).Send("call MainUI OnClickShenXueBut");
        Assert.Contains(game.Value("Canvas/CompareUI/ai_duanwei"), new[] { "小学生五段", "中学生一段", "中学生二段" });
        Assert.Equal("中学生一段", game.Value("Canvas/CompareUI/player_duanwei"));
        game.Send("wait 2.1");
        Assert.Equal("0", game.Value(Ui + "player_score"));
        game.Quit();
    }

    [Fact]
    public void FiveAnsweredQuestionsWinAndMoveTheRankOn()
    {
        var game = Contest("");
        int score = 0;
        for (int i = 0; i < 5; i++)
        {
            game.Send(Answer(game), "wait 0.1");
            var shown = game.Show();
            int now = int.Parse(shown.Single(l => l.StartsWith(Ui + "player_score: ")).Split(": ")[1]);
            // A correct answer adds between 90 and 100, and the floating label shows that same
            // gain with a plus sign.
            Assert.InRange(now - score, 90, 100);
            Assert.Contains(Ui + "player_fenshuAnim/lab: +" + (now - score), shown);
            score = now;
            // The next question comes 2 s after the opponent has answered too.
            game.Send("wait 4");
            // Waits in 1 s steps, at most 10, until the answer text shown from the last question
            // is cleared, which means the next question is up. This is skipped after the fifth
            // question, when no next question comes.
            for (int s = 0; s < 10 && i < 4 && game.Value(Ui + "player_xianshi_sydList0/text") != ""; s++) game.Send("wait 1");
        }
        game.Send("wait 9");
        var end = game.Show();
        Assert.Contains(end, l => l.StartsWith("FightUIRoot/GameOverUI/successObj_shenxue/miaoshu_suc1: "));
        Assert.Contains(end, l => l.StartsWith("FightUIRoot/GameOverUI/successObj_shenxue/reward/coins/coinLabList1: "));
        // After five wins from a fresh start, the saved level-up count is 1, which the rank panel
        // later shows as 1/3.
        Assert.Contains("\"player_curDuanWeiLevelUpNum\":1", game.Saved);
        Assert.Contains("\"lianxi_suc\":1", game.Saved);
        game.Send("wait 4");
        Assert.Equal("1/3", game.Value("FightUIRoot/GameOverUI/successObj_shenxue/dwUIList0/slider_txt"));
        // Continuing starts a new contest straight away; the rank shown is still the bottom one,
        // because one win is not enough to move the rank up.
        game.Send("call GameOverUI OnClickContinueShenXue");
        Assert.Equal("学前班", game.Value("FightUIRoot/CompareUI/player_duanwei"));
        game.Send("wait 2.1");
        Assert.Equal("0", game.Value(Ui + "player_score"));
        game.Quit();
    }

    [Fact]
    public void UnansweredQuestionsLoseALossAtZeroDropsTheRankAndTheTopRankHolds()
    {
        // The rank starts at 2 with no answers. After 10.1 s the score is still 0, and another 52
        // s runs the contest out to a loss.
        var game = Contest(",\"player_duanwei\":2,\"player_duanwei_da\":1001").Send("wait 10.1");
        Assert.Equal("0", game.Value(Ui + "player_score"));
        game.Send("wait 52");
        Assert.Contains(game.Show(), l => l.StartsWith("FightUIRoot/GameOverUI/failObj_shenxue/reward/coins/coinLabList2: "));
        // The loss at a zero count drops the saved rank from 2 to 1 and sets the level-up count to
        // 2.
        Assert.Contains("\"player_duanwei\":1", game.Saved);
        Assert.Contains("\"player_curDuanWeiLevelUpNum\":2", game.Saved);
        Assert.Contains("\"lianxi_fai\":1", game.Saved);
        Assert.Equal("2/3", game.Send("wait 4").Value(Lost + "slider_txt"));
        game.Send("call GameOverUI OnClickBack", "wait 0.1");
        Assert.Equal("学前班", game.Value("Canvas/MainUI/duanweiText"));
        game.Quit();
        // Rank 21 is the top rank. A loss there keeps the rank name and shows the unchanged count
        // 2 of 5.
        game = Contest(",\"player_duanwei\":21,\"player_duanwei_da\":1003,\"player_curDuanWeiLevelUpNum\":2").Send("wait 62");
        Assert.Equal(new[] { "博士生五段", "2/5" }, new[] { "nextDuanWei_Txt", "slider_txt" }.Select(f => game.Value(Lost + f)));
        Assert.DoesNotContain("Exception", game.Quit());
    }

    [Fact]
    public void HintsCostCoinsAndStopAtThree()
    {
        // 400 coins pay for three hints at 100 each, leaving 100. The fourth click has no further
        // effect, as the saved 100 shows.
        var game = Contest(",\"player_coins\":400");
        string answer = Answer(game);
        game.Send("call ShenXueUI OnClickTiShiBut", "call ShenXueUI OnClickTiShiBut", "call ShenXueUI OnClickTiShiBut", "call ShenXueUI OnClickTiShiBut");
        var shown = game.Show();
        // Skip(1) drops "drag", so the three tips must match the initial, final and tone of the
        // answer in that order.
        Assert.Equal(answer.Split(' ').Skip(1), Enumerable.Range(0, 3).Select(i => shown.Single(l => l.StartsWith(Ui + "player_tishi_sydList" + i + "/text: ")).Split(": ")[1]));
        // The coins are read from Saved only after Quit, once the game has written its prefs.
        game.Send("key Escape").Quit();
        Assert.Contains("\"player_coins\":100", game.Saved);
    }

    [Fact]
    public void WithoutCoinsOneTipShowsAtATime()
    {
        // With no coins, two quick clicks still show the message only once; Assert.Single fails on
        // a duplicate.
        var game = Contest("").Send("call ShenXueUI OnClickTiShiBut", "call ShenXueUI OnClickTiShiBut");
        Assert.Single(game.Show(), l => l == Ui + "TishiTran(Clone)/text: 金币不足!");
        // After 2.1 s another click again leaves exactly one message line.
        game.Send("wait 2.1", "call ShenXueUI OnClickTiShiBut");
        Assert.Single(game.Show(), l => l == Ui + "TishiTran(Clone)/text: 金币不足!");
        game.Quit();
    }
}
