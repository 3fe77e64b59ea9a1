// The game's scene, built in code as Unity's loading builds it from the scene file: the objects, their components and
// serialized fields (private ones by reflection), and the buttons wired to the scripts' public methods.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Every new GameObject adds itself to Player.objects in its constructor, so each object made
    /// here is one that Load wakes and a reload destroys.
    /// </summary>
    static GameObject Go(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        return g;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Go(name, parent).AddComponent<T>();

    /// <summary>
    /// Takes name and value pairs in turn and sets instance fields of the target's own type,
    /// private ones included; a misspelled name makes GetField return null and throws a
    /// NullReferenceException, and an odd count throws an IndexOutOfRangeException.
    /// </summary>
    static void Set(object target, params object[] fieldsAndValues)
    {
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
            target.GetType().GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, fieldsAndValues[i + 1]);
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    // A button with its label on it.
    static Text Button(string name, Transform parent, Action click, string label = "")
    {
        var button = Label(name, parent, label);
        button.gameObject.AddComponent<Button>().onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// Called by Player.Load and again on each scene reload; while it runs, Load holds back Awake
    /// and OnEnable, so fields set near the end are in place before any script wakes.
    /// </summary>
    public static void Build()
    {
        // LCPlayer keeps its login across scene loads, as a DontDestroyOnLoad object does: the scene makes it once.
        if (LCPlayer.player == null) Add<LCPlayer>("LCPlayer");
        var game = Add<GameManager>("GameManager");
        Add<SaveManager>("SaveManager");
        var music = Add<MusicManager>("MusicManager");
        music.gameObject.AddComponent<AudioSource>();
        // Play looks clips up by these names; GameManager.ChangeMode and UIManager.StartGame both
        // ask for the first.
        Set(music, "clips", new[] { new AudioClip { name = "点击" }, new AudioClip { name = "齿轮声" } });
        var ui = Add<UIManager>("UIManager");

        var hud = Add<HUD>("HUD");
        var hudText = Go("HUDText");
        hudText.prefab = true;
        var clips = hudText.AddComponent<Animator>().clips;
        // Either trigger plays a one-second clip, after which Animator.Tick sends OnAnimEnd to the
        // object's scripts.
        clips["up"] = clips["down"] = (1f, "OnAnimEnd");
        Set(hudText.AddComponent<TextHUD>(), "upAndDownColor", new[] { new Color(0, 1, 0), new Color(1, 0, 0) },
            "hudtext", hudText.AddComponent<Text>(), "hudImage", hudText.AddComponent<Image>());
        Set(hud, "HUDText", hudText, "LastingParent", Go("Lasting", hud.transform).transform, "DisappearParent", Go("Disappear", hud.transform).transform);

        var colors = new[] { new Color(1, 0.6f, 0.2f), new Color(0.2f, 0.6f, 1), new Color(0.3f, 0.8f, 0.3f), new Color(0.5f, 0.5f, 0.5f) };
        var gears = new List<Gear>();
        // Slots Gear1 to Gear5 in order: three staffed, then two empty ones that hold the same
        // EmptyGear instance.
        var staff = new[] { new GearData("设计师", EGearKind.design, 1, 10), new GearData("程序员", EGearKind.develop, 1, 10), new GearData("销售", EGearKind.opeare, 1, 10), game.EmptyGear, game.EmptyGear };
        for (int i = 0; i < staff.Length; i++)
        {
            var gear = Add<Gear>("Gear" + (i + 1));
            gear.gameObject.AddComponent<SpriteRenderer>();
            gear.transform.position = new Vector3(i - 2, 2);
            gear.data = staff[i];
            // rotateDri alternates by index: true for Gear1, Gear3 and Gear5.
            Set(gear, "eroValue", 3f, "colors", colors, "rotateDri", i % 2 == 0, "TM", gear.gameObject.AddComponent<TextMesh>());
            gears.Add(gear);
        }
        Add<Empty>("Background");

        var belt = Add<Belt>("Belt");
        // Belt adds this to each cargo's x every fixed step, which is 2.5 units a second at 0.02 s
        // a step.
        Set(belt, "speed", 0.05f);
        var edge = Add<Edge>("Edge", belt.transform);
        edge.transform.position = new Vector3(2.5f, 0);
        // Centred at x 2.5, the box spans -0.5 to 5.5; a cargo made at the belt's origin overlaps
        // it at once and leaves the overlap when its centre passes 5.6, after about 112 steps or
        // 2.24 s of belt movement.
        edge.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(6, 1);
        var cargo = Go("Cargo");
        cargo.prefab = true;
        cargo.tag = "Cargo";
        cargo.AddComponent<Cargo>();
        cargo.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);

        var mouth = Add<Mouth>("Mouth");
        Set(mouth, "leftMouth", Go("LeftMouth", mouth.transform).transform, "rightMouth", Go("RightMouth", mouth.transform).transform,
            "RotatePoint", mouth.transform, "speed", 1f, "angle", 30);
        Add<FXGear>("FXGear").gearSpeed = 1;

        var fx = Add<FX>("FX");
        Set(fx, "Max", 1f, "Min", 0f);
        var start = Add<StartView>("Start");
        start.fx = fx;
        start.bestScore = Label("BestScore", start.transform);
        Button("NewGame", start.transform, start.NewGame, "新游戏");
        Button("Continue", start.transform, start.ConTinue, "继续游戏");
        Button("Quit", start.transform, start.QuitGame, "退出");
        // The lambda reads rank only when clicked, by which time the assignment further down has
        // filled it.
        RankBoard rank = null;
        Button("Rank", start.transform, () => rank.gameObject.SetActive(true), "排行榜");

        var data = Add<DataView>("DataView");
        // On screen while the Animator's bool gameOver is false or unset; Program treats it as
        // gone once that bool is true.
        data.gameObject.AddComponent<Animator>().shownBy = "!gameOver";
        var wealth = Label("Wealth", data.transform);
        var income = Label("Income", data.transform);
        var stock = Label("Stock", data.transform);
        Set(data, "wealth", wealth, "income", income, "outcome", stock, "time", Label("Date", data.transform),
            "kucong", Button("Mode", data.transform, game.ChangeMode), "wealthPos", wealth.transform, "incomePos", income.transform, "outcomePos", stock.transform);
        Button("Data", data.transform, data.Detail, "数据");

        var market = Go("Market");
        market.AddComponent<Animator>().shownBy = "Start";
        var marketView = market.AddComponent<MarketView>();
        Set(marketView, "marketGears", new List<GearData>(), "goods", new List<Transform>(), "updateTime", Label("Timer", market.transform));
        for (int i = 1; i <= 4; i++)
        {
            GoodsView good = null;
            // good is declared in the loop body, so each button's lambda reads its own GoodsView,
            // which is set just below.
            var des = Button("Good" + i, market.transform, () => good.Select());
            des.gameObject.tag = "goods";
            des.gameObject.AddComponent<Image>();
            good = des.gameObject.AddComponent<GoodsView>();
            good.MV = marketView;
            Set(good, "Des", des, "saledColor", new Color(0.3f, 0.3f, 0.3f), "oriColor", colors, "selectedColor", colors);
        }
        Button("Refresh", market.transform, marketView.UpdataMarket, "刷新");
        Button("AdRefresh", market.transform, marketView.UpdateMarketWithADS, "免费刷新");
        var detail = Add<Detail>("Detail");
        // UIManager.CheckDetail sets IsCheck true and TouchEmpty sets it false, which brings this
        // panel on screen and takes it off again.
        detail.gameObject.AddComponent<Animator>().shownBy = "IsCheck";
        var d = detail.transform;
        Set(detail, "gearName", Label("GearName", d), "ero", Label("Ero", d), "ability", Label("Ability", d), "Cost", Label("Cost", d),
            "Value", Label("Value", d), "histortCost", Label("HistoryCost", d), "levelUpCost", Label("LevelUpCost", d), "retainCost", Label("RetainCost", d),
            "replace", Button("Replace", d, detail.Replace), "levelUp", Button("LevelUp", d, detail.LevelUp), "Market", market);
        Button("Retain", d, detail.Retain, "保养");


        var popover = Add<PopoverView>("Popover");
        popover.text = Label("PopoverText", popover.transform);
        popover.adsText = Button("Ads", popover.transform, ui.WatchAds);
        popover.Ads = popover.adsText.gameObject.AddComponent<Animator>();
        popover.Ads.shownBy = "Ads";
        Button("Close", popover.transform, ui.ClosePopover, "关闭");
        // Made inactive while loading, so Load skips it, and its scripts first get Awake and
        // OnEnable when a popover is opened.
        popover.gameObject.SetActive(false);

        var namePanel = Go("NamePanel");
        var userName = Add<InputField>("Name", namePanel.transform);
        Button("Confirm", namePanel.transform, ui.SignUp, "确定");
        namePanel.SetActive(false);

        rank = Add<RankBoard>("RankBoard");
        var list = Add<CriculateScrollView>("RankList", rank.transform);
        list.dis = 100;
        // Row 0, RowMy, sits directly under RankBoard as the player's own row; rows 1 to 5 go
        // under RankList and into rank.UI.
        for (int i = 0; i <= 5; i++)
        {
            var n = i == 0 ? "My" : i.ToString();
            var row = Add<RankBoardUI>("Row" + n, i == 0 ? rank.transform : list.transform);
            // row.name is RankBoardUI's own Text field, so the object keeps the name Row plus its
            // number for Program's commands to match.
            row.name = Label("Name" + n, row.transform);
            row.rank = Label("Rank" + n, row.transform);
            row.score = Label("Score" + n, row.transform);
            if (i == 0) rank.PlayerRank = row; else rank.UI.Add(row);
        }
        Button("CloseRank", rank.transform, () => rank.gameObject.SetActive(false), "关闭");
        rank.gameObject.SetActive(false);

        Tips tips = null;
        // A top-level object, so it is on screen from the start; the lambda reads tips only when
        // clicked, after this line has assigned it.
        tips = Button("Tips", null, () => tips.trigger(), "?").gameObject.AddComponent<Tips>();
        tips.text = "点击齿轮查看详情N点击左上角切换奋斗者模式";

        // Set last, yet still before GameManager.Awake builds its timers from dayTime and
        // produceTime; with these values _income comes to 15 times Level(), or 30 times in
        // GameMode.
        Set(game, "startWealth", 100f, "marketTime", 60f, "marketSize", 4, "dayTime", 1f, "produceTime", 2f,
            "cargo", cargo, "belt", belt, "dataView", data, "gameGears", gears);
        ui.MarketPanel = market;
        ui.input = namePanel;
        Set(ui, "userName", userName, "startPanel", start.gameObject, "popover", popover, "detail", detail);
    }
}
