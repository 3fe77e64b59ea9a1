/*
 * Initializes LeanCloud once in Awake and routes its logs to the Unity console with a level
 * prefix. LCManager holds the LCUser that SignUp or LogIn fills. UpLoad then sends that user's
 * wealth as the playerWealth statistic that RankBoard reads.
 */
using LeanCloud;
using LeanCloud.Storage;
using System.Collections.Generic;
using UnityEngine;
public class LCPlayer : MonoBehaviour
{
   public static LCManager player;
    private void Awake(){
      player = new LCManager();
      player.Init();
    }
}

public class LCManager
{
    public LCUser user;
    public void Init(){
       
         LCApplication.Initialize("YOUR_APP_ID", "YOUR_APP_KEY", "https://leancloud-server.example", null);  

            LCLogger.LogDelegate = (level, info) => {
                switch (level)
                {
                    case LCLogLevel.Debug:
                        Debug.Log("[DEBUG]  " + info + "\n");
                        break;
                    case LCLogLevel.Warn:
                        Debug.Log("[WARNING] " + info + "\n");
                        break;
                    case LCLogLevel.Error:
                        Debug.Log("[ERROR] " + info + "\n");
                        break;
                    default:
                        Debug.Log(info);
                        break;
                }
            };
      }
    /// <summary>
    /// Reports through UIManager.errorCode: 1 after success, otherwise the LeanCloud error code.
    /// Only the generated password is stored in PlayerPrefs.
    /// </summary>
    public async void SignUp(string userName)
    {   
        try
        {  user = new LCUser();
            user.Username = userName;

            user.Password = System.Guid.NewGuid().ToString("N"); // 设置密码：每个账号各自的随机密码

            user["gender"] = "secret";  // 其他字段

            // 执行注册操作
            await user.SignUp();
            PlayerPrefs.SetString("password", user.Password);
            UIManager.errorCode = 1;
        }
        catch (LCException e)
        {
            UIManager.errorCode = e.Code;
            // 注册失败（可能是因为用户名已被使用）
        }
    }
    /// <summary>
    /// Reads both credentials from PlayerPrefs, falling back to a default password. A failed login
    /// only logs the code and leaves user as it was.
    /// </summary>
    public async void LogIn(){
        try{
            Debug.Log(PlayerPrefs.GetString("userName"));
            // 早先注册的账号用的是固定密码 12345
            user = await LCUser.Login(PlayerPrefs.GetString("userName"), PlayerPrefs.GetString("password", "12345"));
        }
        catch (LCException e)
        {
            Debug.Log(e.Code);
        }
    }

   
   
    
    /// <summary>
    /// Needs user from a prior sign-up or login. The float score is widened to double for the
    /// statistics map.
    /// </summary>
    public async void UpLoad(float score)
    {
        Debug.Log("upLoaded");
        var statistics = new Dictionary<string, double> {
            {"playerWealth", score}
        };
        await LCLeaderboard.UpdateStatistics(user, statistics, false);
    }
}
