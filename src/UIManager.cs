/*
 * Ties the screens to the game. Sign-up results arrive in the static errorCode, which Update turns
 * into either a stored user name or a popover, then clears so each result acts once. Popovers, the
 * detail panel's Animator bools and the new-game and continue paths all pass through here.
 * StartGame, shared by NewGame and a successful ConTinue, restarts the month timer and sets
 * SaveManager.start, which lets saving and ShowHUD act.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    /// <summary>
    /// 注册结果：1 成功，其余为错误码
    /// </summary>
    public static int errorCode;
    public delegate void Confirm();

    public GameObject MarketPanel;
    /// <summary>
    /// 用户名面板
    /// </summary>
    public GameObject input;
    [SerializeField] private InputField userName;
    [SerializeField] private GameObject startPanel;
    [SerializeField] private PopoverView popover;
    [SerializeField] private Detail detail;

    public bool IsTouchedUI => popover.gameObject.activeSelf || input.activeSelf || startPanel.activeSelf;

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
        // OnDestroy removes this handler, so after a scene reload FX no longer calls the destroyed
        // manager.
        FX.FXEnd += ShowHUD;
    }

    private void OnDestroy()
    {
        FX.FXEnd -= ShowHUD;
    }

    private void ShowHUD(object sender, EventArgs e)
    {
        if (SaveManager.start)
            HUD.instance.gameObject.SetActive(true);
    }

    private void Update()
    {
        // 200 and 202 are the codes the sign-up backend gives for an empty name and a taken one.
        if (errorCode == 1)
        {
            PlayerPrefs.SetString("userName", userName.text);
            input.SetActive(false);
        }
        else if (errorCode == 202)
            OpenPopoverView("该用户名已被使用", null);
        else if (errorCode == 200)
            OpenPopoverView("用户名不能为空", null);
        else if (errorCode != 0)
            OpenPopoverView("注册失败：" + errorCode, null);
        errorCode = 0;
    }

    /// <summary>
    /// 用户名面板的确定
    /// </summary>
    public void SignUp()
    {
        LCPlayer.player.SignUp(userName.text);
    }

    public void OpenPopoverView(string text, Confirm con)
    {
        ShowPopover(text, false, con);
    }

    public void OpenPopoverView(string text, string adsText, string reward, Confirm con)
    {
        popover.adsText.text = adsText;
        ShowPopover(text, true, con);
    }

    private void ShowPopover(string text, bool ads, Confirm con)
    {
        // Switched off first, so the panel's scripts get OnDisable and OnEnable again even when it
        // was already open.
        popover.gameObject.SetActive(false);
        popover.ISADS = ads;
        popover.text.text = text;
        popover.con = con;
        popover.gameObject.SetActive(true);
    }

    /// <summary>
    /// 广告按钮：看完即得奖励
    /// </summary>
    public void WatchAds()
    {
        Confirm con = popover.con;
        ClosePopover();
        con();
    }

    public void ClosePopover()
    {
        popover.gameObject.SetActive(false);
    }

    public void CheckDetail(Gear gear)
    {
        detail.currentGear = gear;
        // IsCheck is the bool by which the Detail object's Animator shows it.
        detail.GetComponent<Animator>().SetBool("IsCheck", true);
    }

    public void TouchEmpty()
    {
        detail.GetComponent<Animator>().SetBool("IsCheck", false);
        detail.GetComponent<Animator>().SetBool("Replace", false);
    }

    public void ChangeGear(GearData data)
    {
        detail.currentData = data;
    }

    public void NewGame()
    {
        var game = GameManager.instance;
        game.wealth = game.startWealth;
        game.gameData = new GameData();
        game.UpdateMarket();
        StartGame();
    }

    public void ConTinue()
    {
        if (SaveManager.Load())
            StartGame();
        else
            OpenPopoverView("没有存档", null);
    }

    private void StartGame()
    {
        MusicManager.instance.Play("点击");
        // A fresh timer of the same length restarts the month count; produceVal is left as it was.
        GameManager.instance.GameVal = new TimeVal(GameManager.instance.GameVal.endTime);
        SaveManager.start = true;
        SaveManager.gameOver = false;
        startPanel.SetActive(false);
    }

    public void QuitGame()
    {
        SaveManager.Save();
        Application.Quit();
    }
}
