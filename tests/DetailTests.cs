/*
 * Opens a fresh offline game for each test and checks the gear detail panel, maintenance, level up
 * with its ad alternative, and the market's purchase, refresh and level up. Paid measures a charge
 * as the drop in wealth, allowing for sales that land meanwhile.
 */
using System.Text.RegularExpressions;
using Xunit;

// Jobs 9 to 13: a gear's detail, maintenance, level up, the market.
public class DetailTests
{
    static Game NewGame()
    {
        var game = Game.Offline();
        game.Do("click NewGame");
        return game;
    }

    // A sale of a few may land in the same frame.
    static void Paid(float cost, float before, float after) => Assert.InRange(after - before + cost, 0, 5);

    [Fact]
    public void ATapShowsTheGearTheBackgroundClosesItAndAPopoverBlocksIt()
    {
        using var game = NewGame();
        game.Do("tap Gear1");
        Assert.Contains("GearName: 设计师", game.Screen);
        Assert.Contains("Ability: 能力：设计 1级", game.Screen);
        Assert.Contains("sound: 齿轮声", game.Screen);
        Assert.DoesNotContain("GearName", game.Do("tap Background"));
        game.Do("click Data");
        Assert.DoesNotContain("GearName", game.Do("tap Gear1"));
    }

    [Fact]
    public void MaintenanceGivesATipWhenUnwornElsePaysAndLowersTheWear()
    {
        using var game = NewGame();
        game.Do("tap Gear1");
        // A new gear has no wear, so maintenance only shows a tip.
        Assert.Contains("PopoverText: 已为最佳状态", game.Do("click Retain"));
        game.Do("click Close");
        // Striver mode wears the gears; switching it off again stops further wear before the
        // charge is measured.
        game.Do("click Mode");
        game.WaitFor("齿轮磨损：1", 60);
        game.Do("click Mode");
        float wealth = game.Number("Wealth");
        game.Do("click Retain");
        Assert.Contains("Ero: 齿轮磨损：0", game.Screen);
        Paid(10, wealth, game.Number("Wealth"));
    }

    [Fact]
    public void LevelUpPaysOrTheAdDoesItFree()
    {
        using var game = NewGame();
        game.Do("tap Gear1");
        game.Do("click LevelUp");
        Assert.Contains("Ability: 能力：设计 2级", game.Screen);
        Assert.Contains("Cost: 月开销：20", game.Screen);
        // Level 1 to 2 costs 50 of the starting 100, before any sale has landed.
        Assert.Equal(50, game.Number("Wealth"));
        // With only 50 left, the next level up is not paid and the ad offer appears instead.
        Assert.Contains("Ads: 免除花费", game.Do("click LevelUp"));
        game.Do("click Ads");
        Assert.Contains("Ability: 能力：设计 3级", game.Screen);
        Assert.Contains("Cost: 月开销：40", game.Screen);
        Assert.Equal(50, game.Number("Wealth"));
    }

    [Fact]
    public void TheMarketFillsASlotAndItsAdBuysWhenMoneyIsShort()
    {
        using var game = NewGame();
        // Gear4 is an empty slot, so the market adds a gear rather than replacing one.
        game.Do("tap Gear4");
        for (int good = 1; good <= 3; good++)
        {
            game.Do("click Replace");
            if (good > 1) Assert.Contains($"Good{good - 1}: 售罄", game.Screen);
            game.Do("click Good" + good);
            if (good == 1) Assert.Contains("Replace: 添加", game.Screen);
            // LevelUpCost is read while the chosen good is shown, so it is that good's price.
            float wealth = game.Number("Wealth"), cost = game.Number("LevelUpCost");
            string name = Regex.Match(game.Screen, "GearName: (.*)").Groups[1].Value;
            game.Do("click Replace");
            // Buys each good in turn until one costs more than the wealth; that purchase goes
            // through the ad, which charges nothing and marks the good sold out.
            if (wealth >= cost)
            {
                Paid(cost, wealth, game.Number("Wealth"));
                Assert.Contains("GearName: " + name, game.Screen);
                continue;
            }
            Assert.Contains("Ads: 免除花费", game.Screen);
            game.Do("click Ads");
            Assert.Contains($"Good{good}: 售罄", game.Screen);
            Paid(0, wealth, game.Number("Wealth"));
            Assert.Contains("GearName: " + name, game.Do("tap Gear4"));
            return;
        }
        Assert.Fail("money never ran short");
    }

    [Fact]
    public void TheMarketRefreshesOnItsTimerOrByAdAndItsLevelUpBringsBetterGoods()
    {
        using var game = NewGame();
        game.Do("tap Gear4");
        game.Do("click Replace");
        Assert.Contains("Timer: 00:59", game.Screen);
        // The timer counts down from a minute; up to 70 one-second waits let it become
        // refreshable.
        game.WaitFor("Timer: 可刷新", 70);
        game.Do("click Refresh");
        Assert.Contains("Timer: 00:59", game.Screen);
        float wealth = game.Number("Wealth");
        game.Do("click LevelUp");
        Paid(100, wealth, game.Number("Wealth"));
        game.Do("click AdRefresh");
        Assert.Contains("Ads: 观看", game.Screen);
        game.Do("click Ads");
        // After the ad refresh, no good shown is at level 1.
        Assert.DoesNotContain(" 1级", game.Screen);
    }
}
