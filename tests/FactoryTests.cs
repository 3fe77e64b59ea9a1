/*
 * Runs offline games to check that sales raise wealth and each gear's created value, that a
 * month's end charges the gears' costs, and that striver mode breaks a gear which the ad repairs.
 */
using System.Text.RegularExpressions;
using Xunit;

// Jobs 6 to 8: production and sales, the month, striver mode and broken gears.
public class FactoryTests
{
    [Fact]
    public void SalesRaiseTheWealthAndEachGearsCreatedValue()
    {
        using var game = Game.Offline();
        game.Do("click NewGame");
        game.Do("wait 10");
        Assert.True(game.Number("Wealth") > 100);
        game.Do("tap Gear1");
        Assert.True(game.Number("Value") > 0);
        game.Do("tap Gear4");
        // Gear4 is an empty slot and creates nothing.
        Assert.Contains("Value: 创造价值：0", game.Screen);
    }

    [Fact]
    public void AMonthPaysTheGearsCostsAndShowsItsSales()
    {
        using var game = Game.Offline();
        game.Do("click NewGame");
        game.WaitFor("Date: 1年1月30日", 40);
        float before = game.Number("Wealth");
        // Steps of 0.1 seconds, at most 20, catch the month's first day just after the costs are
        // charged.
        game.WaitFor("Date: 1年2月1日", 2, 0.1f);
        // the gears' costs, 30, less at most one sale of 3
        Assert.True(game.Number("Wealth") <= before - 27);
        // The month's costs float up on the HUD as 30.
        Assert.Contains("HUDText(Clone): 30", game.Screen);
        Assert.True(game.Number("Income") > 0);
        game.Do("tap Gear1");
        Assert.Contains("HistoryCost: 历史消耗：10", game.Screen);
        Assert.Contains("PopoverText: 收入：45\\n支出：30", game.Do("click Data"));
    }

    [Fact]
    public void StriverModeWearsAGearUntilItBreaksAndTheRepairBringsItBackWhole()
    {
        using var game = Game.Offline();
        game.Do("click NewGame");
        Assert.Contains("Mode: 奋斗模式", game.Do("click Mode"));
        var broken = Regex.Match(game.WaitFor("已损坏", 200), "‘(.*)’已损坏").Groups[1].Value;
        // Maps the broken gear's name to its slot by its position among the three names, the first
        // being Gear1.
        var gear = "Gear" + (System.Array.IndexOf(new[] { "设计师", "程序员", "销售" }, broken) + 1);
        Assert.Contains(gear + ": 0", game.Screen);
        Assert.Contains("Ads: 修复零件", game.Screen);
        game.Do("click Ads");
        // Striver mode is switched off again after the repair.
        game.Do("click Mode");
        Assert.Contains(gear + ": 1", game.Screen);
        game.Do("tap " + gear);
        Assert.Contains("GearName: " + broken, game.Screen);
        Assert.Contains("Ero: 齿轮磨损：0", game.Screen);
    }
}
