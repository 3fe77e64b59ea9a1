/*
 * Runs the factory while the static canProdure is set: each fixed step advances angle, the market
 * countdown and two TimeVal timers. Whenever produceVal ends, it restarts, and unless the gears'
 * data levels sum to 0, a copy of the cargo template with that sum as its level goes onto
 * Belt.goods at the belt's position. Whenever GameVal ends and its ValTime() exceeds 30, EndMonth
 * charges the gears' costs, then either saves or ends the game. Account is the sales side: it adds
 * a sold cargo's level to wealth and to the month's income.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameData
{
    public int MarketLevel = 1;
    /// <summary>
    /// 游戏时间（月）
    /// </summary>
    public int gameTime;
}

/// <summary>
/// 工厂：生产、结算、月份与市场
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    /// <summary>
    /// Belt reads it too: while it is false, nothing here or on the belt advances.
    /// </summary>
    public static bool canProdure;

    public float wealth;
    public float startWealth;
    public GameData gameData = new GameData();
    public bool GameMode;
    public float angle;
    public GearData EmptyGear = new GearData("空位", EGearKind.Empty, 0, 0);
    public List<Gear> gameGears;
    public List<GearData> marketGears = new List<GearData>();
    public float marketTime;
    /// <summary>
    /// Seconds until the next market refresh; it drops by 0.02 each step with no floor, and
    /// UpdateMarket sets it back to marketTime.
    /// </summary>
    public float MarketUpdateTime;
    public TimeVal GameVal;
    public float IncomeTrue;

    [SerializeField] private int marketSize;
    [SerializeField] private float dayTime;
    [SerializeField] private float produceTime;
    [SerializeField] private GameObject cargo;
    [SerializeField] private Belt belt;
    [SerializeField] private DataView dataView;
    private TimeVal produceVal;
    private float monthIncome;
    private static readonly string[] names = { "设计师", "程序员", "销售" };

    public List<Cargo> Cargos => Belt.goods;

    /// <summary>
    /// 本月开销
    /// </summary>
    public float _outcome
    {
        get
        {
            float cost = 0;
            foreach (var gear in gameGears)
                cost += gear.data.gearCost;
            return cost;
        }
    }

    /// <summary>
    /// 本月生产的预计收入
    /// </summary>
    public float _income => 30 * dayTime / produceVal.endTime * Level();

    private void Awake()
    {
        // A destroyed manager compares equal to null, so after a scene reload the new one takes
        // over instance.
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
        GameVal = new TimeVal(dayTime);
        produceVal = new TimeVal(produceTime);
    }

    private void FixedUpdate()
    {
        if (!canProdure)
            return;
        angle += GameMode ? 2 : 1;
        MarketUpdateTime -= Time.fixedDeltaTime;
        // Set on every step, so a mode switch applies to the running timer at once.
        produceVal.endTime = GameMode ? produceTime / 2 : produceTime;
        if (produceVal.End())
        {
            produceVal.Restart();
            int level = Level();
            // With every slot empty, the sum is 0 and no cargo is made.
            if (level > 0)
            {
                Cargo newCargo = Instantiate(cargo).GetComponent<Cargo>();
                newCargo.transform.position = belt.transform.position;
                newCargo.level = level;
                Belt.goods.Add(newCargo);
            }
        }
        if (GameVal.End())
        {
            GameVal.Restart();
            if (GameVal.ValTime() > 30)
                EndMonth();
        }
    }

    private int Level()
    {
        int level = 0;
        foreach (var gear in gameGears)
            level += gear.data.gearLevel;
        return level;
    }

    private void EndMonth()
    {
        GameVal.ReSetTime();
        gameData.gameTime += 1;
        float cost = _outcome;
        wealth -= cost;
        foreach (var gear in gameGears)
            gear.gearCost += gear.data.gearCost;
        dataView.HudDisplay("wealth", cost, TextKind.down);
        IncomeTrue = monthIncome;
        monthIncome = 0;
        // A wealth of exactly 0 still saves; GameOver deletes the save and reloads the scene.
        if (wealth < 0)
            SaveManager.GameOver();
        else
            SaveManager.Save();
    }

    /// <summary>
    /// 货物售出
    /// </summary>
    public void Account(int level)
    {
        wealth += level;
        monthIncome += level;
        foreach (var gear in gameGears)
            gear.gearValue += gear.GetValue(level);
        // GetFloat gives 0 for a missing key, so the first positive wealth becomes the best score.
        if (wealth > PlayerPrefs.GetFloat("BestScore"))
            PlayerPrefs.SetFloat("BestScore", wealth);
        dataView.HudDisplay("wealth", level, TextKind.up);
    }

    /// <summary>
    /// 左上角按钮：奋斗模式 / 摸鱼模式
    /// </summary>
    public void ChangeMode()
    {
        MusicManager.instance.Play("点击");
        GameMode = !GameMode;
    }

    public void UpdateMarket()
    {
        marketGears = new List<GearData>();
        for (int i = 0; i < marketSize; i++)
        {
            // Range's upper bound is exclusive, so kind is 0 to 2: an offer is never Empty, and
            // names[(int)kind] stays in range.
            var kind = (EGearKind)Random.Range(0, 3);
            // At MarketLevel 1, offers get level 1 or 2 and pass 10 or 20 as the fourth argument;
            // name suffixes run from 1 to 99.
            int level = gameData.MarketLevel + Random.Range(0, 2);
            marketGears.Add(new GearData(names[(int)kind] + Random.Range(1, 100), kind, level, 10 * level));
        }
        MarketUpdateTime = marketTime;
    }

    public void UpLoadScore()
    {
        if (LCPlayer.player.user != null)
            LCPlayer.player.UpLoad(PlayerPrefs.GetFloat("BestScore"));
    }

    /// <summary>
    /// At level 3: LevelUpCost gives 150, RetainCost and CostUpdateWhenUpdate give 30, and
    /// MarketLevelUp gives 300.
    /// </summary>
    public static float LevelUpCost(int level)
    {
        return 50 * level;
    }

    public static float RetainCost(int level)
    {
        return 10 * level;
    }

    public static float CostUpdateWhenUpdate(int level)
    {
        return 10 * level;
    }

    public static float MarketLevelUp(int level)
    {
        return 100 * level;
    }

    /// <summary>
    /// 数字简写；time 为真时格式化为 分:秒
    /// </summary>
    public static string FormatNumber(float number, bool time)
    {
        if (time)
            return ((int)number / 60).ToString("00") + ":" + ((int)number % 60).ToString("00");
        // 1500 gives 1.5K and 2500000 gives 2.5M; 999.96 stays under 1000 and prints as 1000, with
        // no suffix.
        if (System.Math.Abs(number) >= 1e6f)
            return (number / 1e6f).ToString("0.#") + "M";
        if (System.Math.Abs(number) >= 1e3f)
            return (number / 1e3f).ToString("0.#") + "K";
        return number.ToString("0.#");
    }
}
