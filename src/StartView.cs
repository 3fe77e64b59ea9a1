/*
 * Drives the start screen. On Start it hides the HUD and stops production, then either opens the
 * name input or logs in when the network is reachable. Each frame it refreshes the best-score
 * label from PlayerPrefs. Enabling the screen uploads the score, and disabling it turns the effect
 * trigger and production back on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 初始界面
/// </summary>
public class StartView : MonoBehaviour
{
    public FX fx;

    #region 初始最高分
    public Text bestScore;
    #endregion
    //初始化
    private void Start()
    {        
        //隐藏hud
        HUD.instance.gameObject.SetActive(false);
        if (SaveManager.gameOver)
        {          
            // After a game over the effect is switched off here, and OnDisable switches it back
            // on.
            fx.trigger = false;
        }
        GameManager.canProdure = false;
        
        // With no network nothing more happens, so neither the name prompt nor the login runs.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
        }
        else
        {
            if (!PlayerPrefs.HasKey("userName"))
            {
                UIManager.instance.input.SetActive(true);
            }
            else
            {
                Debug.Log("login");
                LCPlayer.player.LogIn();
            }
        }


    }
    private void Update()
    {
        BestScore();
    }

    //每次激活时
    private void OnEnable()
    {
        //保存分数到排行版
        GameManager.instance.UpLoadScore();
    }

    #region 最高分公式
    /// <summary>
    /// 最高分公式
    /// </summary>
    void BestScore()
    {
        bestScore.text = "最高财富值： " 
            + 
            GameManager.FormatNumber(PlayerPrefs.GetFloat("BestScore"),false);
    }
    #endregion

    #region 禁用时
    /// <summary>
    /// 禁用
    /// </summary>
    private void OnDisable()
    {
        fx.trigger = true;
        GameManager.canProdure = true;
    }
    #endregion

    #region 按钮
    public void NewGame()
    {
        UIManager.instance.NewGame();
    }

    public void ConTinue()
    {
        UIManager.instance.ConTinue();
    }

    public void QuitGame()
    {
        UIManager.instance.QuitGame();
    }
    #endregion
}
