/*
 * Drives the game through Game to check the tips popover, the rank board for a saved player, and a
 * game's end with its score upload. The last two tests run without --offline, so ranks come from
 * the leancloud.json store inside the data directory.
 */
using System.IO;
using Xunit;

// Jobs 14 to 17: tips, the rank board, game over and the score upload.
public class BoardTests
{
    [Fact]
    public void TipsShowEachNAsALineBreak()
    {
        using var game = Game.Offline();
        // The expected text holds a backslash and an n, as two characters, between the two tips.
        Assert.Contains("PopoverText: 点击齿轮查看详情\\n点击左上角切换奋斗者模式", game.Do("click Tips"));
        Assert.DoesNotContain("PopoverText", game.Do("click Close"));
    }

    [Fact]
    public void ASavedPlayerLogsInAndTheBoardShowsTheTopAndTheirOwnRankAndScrolls()
    {
        var data = Directory.CreateTempSubdirectory("gears").FullName;
        // Seven players are on the board, p1 highest at 700; p3 is also a registered user.
        File.WriteAllText(Path.Combine(data, "leancloud.json"), """
            {"Users":{"p3":"12345"},"Statistics":{"playerWealth":{"p1":700,"p2":600,"p3":500,"p4":400,"p5":300,"p6":200,"p7":100}}}
            """);
        File.WriteAllText(Path.Combine(data, "prefs.json"), """{"userName":"p3"}""");
        using var game = new Game(data);
        // The saved userName logs p3 in, so no sign-up form shows.
        Assert.DoesNotContain("Confirm", game.Screen);
        game.Do("click Rank");
        Assert.Contains("NameMy: p3\nRankMy: 3\nScoreMy: 500", game.Screen);
        Assert.Contains("Name1: p1\nRank1: 1\nScore1: 700", game.Screen);
        Assert.Contains("Name5: p5", game.Screen);
        // The board shows five rows, and one swipe up moves them by one place.
        Assert.Contains("Name1: p2", game.Do("swipe up"));
        Assert.Contains("Name1: p1", game.Do("swipe down"));
    }

    [Fact]
    public void WealthBelowZeroAtAMonthsEndEndsTheGameAndUploadsTheBestScore()
    {
        using var game = new Game();
        game.Do("type Name bob");
        game.Do("click Confirm");
        game.Do("click NewGame");
        game.Do("wait 10");
        game.Do("tap Gear1");
        game.Do("click LevelUp");
        for (int i = 0; i < 5; i++)
        {
            game.Do("click LevelUp");
            game.Do("click Ads");
        }
        // Free levels raise Gear1's monthly cost until wealth falls below zero at a month's end;
        // the start screen's NewGame comes back within 40 seconds.
        game.WaitFor("NewGame", 40);
        Assert.DoesNotContain("Wealth", game.Screen);
        float best = game.Number("BestScore");
        Assert.True(best > 100);
        Assert.Contains("PopoverText: 没有存档", game.Do("click Continue"));
        game.Do("click Close");
        game.Do("click Rank");
        // bob is the only player in this store, so he ranks first with his best score.
        Assert.Contains($"NameMy: bob\nRankMy: 1\nScoreMy: {best}", game.Screen);
        Assert.DoesNotContain("Name2", game.Screen);
    }
}
