using System.IO;
using Xunit;

// Jobs 1 to 5: the start screen, sign-up, new game, continue, quit.
public class StartTests
{
    [Fact]
    public void StartScreenShowsBestScoreHidesTheFactoryAndStandsStill()
    {
        using var game = Game.Offline();
        Assert.Contains("BestScore: 最高财富值： 0", game.Screen);
        Assert.DoesNotContain("Confirm", game.Screen);
        Assert.DoesNotContain("Wealth", game.Screen);
        game.Do("wait 8");
        game.Do("click NewGame");
        // had the factory run, two cargos would be on the belt
        Assert.True(game.Number("Stock") <= 1);
    }

    [Fact]
    public void SignUpRegistersANewNameAndRefusesAnEmptyOrTakenOne()
    {
        string data;
        using (var game = new Game())
        {
            Assert.Contains("Confirm", game.Screen);
            Assert.Contains("PopoverText: 用户名不能为空", game.Do("click Confirm"));
            Assert.Contains("Confirm", game.Do("click Close"));
            game.Do("type Name bob");
            Assert.DoesNotContain("Confirm", game.Do("click Confirm"));
            data = game.Data;
        }
        var store = Path.Combine(data, "leancloud.json");
        File.WriteAllText(store, File.ReadAllText(store).Replace("\"Statistics\":{}", "\"Statistics\":{\"playerWealth\":{\"bob\":500}}"));
        using (var again = new Game(data))
            Assert.Contains("NameMy: bob", again.Do("click Rank"));
        // another player, on the same backend: knowing the name is not enough to log in as bob
        File.WriteAllText(Path.Combine(data, "prefs.json"), """{"userName":"bob"}""");
        using (var impostor = new Game(data))
            Assert.DoesNotContain("NameMy", impostor.Do("click Rank"));
        File.Delete(Path.Combine(data, "prefs.json"));
        using var other = new Game(data);
        other.Do("type Name bob");
        Assert.Contains("PopoverText: 该用户名已被使用", other.Do("click Confirm"));
        Assert.Contains("Confirm", other.Screen);
    }

    [Fact]
    public void NewGameClosesTheStartScreenAndRunsTheFactory()
    {
        using var game = Game.Offline();
        game.Do("click NewGame");
        Assert.DoesNotContain("NewGame", game.Screen);
        Assert.Contains("Wealth: 财富：100", game.Screen);
        Assert.Contains("Date: 1年1月1日", game.Screen);
        Assert.Contains("Mode: 摸鱼模式", game.Screen);
        Assert.Contains("sound: 点击", game.Screen);
        // the HUD shows once the FX's zoom ends: the first sale floats up at the wealth
        Assert.Contains("HUDText(Clone): 3", game.WaitFor("HUDText", 10));
    }

    [Fact]
    public void ContinueGoesOnWithTheSavedGameOrSaysThereIsNone()
    {
        float wealth;
        string data;
        using (var game = Game.Offline())
        {
            Assert.Contains("PopoverText: 没有存档", game.Do("click Continue"));
            game.Do("click Close");
            game.Do("click NewGame");
            game.Do("tap Gear1");
            game.Do("click LevelUp");
            game.Do("wait 29");
            game.WaitFor("Date: 1年2月1日", 2, 0.02f);
            wealth = game.Number("Wealth");
            data = game.Data;
        }
        using var again = new Game(data, "--offline");
        again.Do("click Continue");
        // a sale may land in the month's last frame, after the save
        Assert.InRange(wealth - again.Number("Wealth"), 0, 5);
        Assert.Contains("Date: 1年2月", again.Screen);
        Assert.Contains("Gear1: 2", again.Screen);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        using var game = Game.Offline();
        game.Do("click Quit");
        Assert.True(game.Exited);
    }
}
