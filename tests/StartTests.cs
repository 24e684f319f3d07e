/*
 * Runs two starts on one fresh prefs file. The first must create a player, and the second must
 * load that save after it has been edited.
 */
using System.IO;
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheFirstStartMakesAPlayerAndTheSecondLoadsIt()
    {
        string prefs = GameProcess.NewPrefs();
        string first = GameProcess.Run(prefs, "show", "wait 5", "show");
        string[] names = File.ReadAllLines("Resources/Txt/PlayerName.txt");
        // Substring(26) drops the 26-character "Canvas/MainUI/playerName: " prefix, leaving a name
        // that must come from PlayerName.txt.
        string name = first.Split('\n').First(l => l.StartsWith("Canvas/MainUI/playerName: ")).Substring(26).Trim();
        Assert.Contains(name, names);
        Assert.Contains("Canvas/MainUI/coinTxt: 0", first);
        Assert.Contains("Canvas/MainUI/duanweiText: 学前班", first);
        // The loading tip shows at start and is gone after five seconds, so it appears in exactly
        // one of the two dumps.
        Assert.Equal(1, first.Split("Canvas/Loading/tip").Length - 1);
        Assert.Contains("\"player_name\"", File.ReadAllText(prefs));

        // Changing the saved coins shows that the second start reads the save instead of making a
        // new player.
        File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("\"player_coins\":0", "\"player_coins\":250"));
        string second = GameProcess.Run(prefs, "show");
        Assert.Contains("Canvas/MainUI/playerName: " + name, second);
        Assert.Contains("Canvas/MainUI/coinTxt: 250", second);
    }
}
