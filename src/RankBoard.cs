/*
 * Mirrors the playerWealth leaderboard. UpdateRank runs on Start and every enable, starting two
 * async queries. One refills Rank with the top entries; the other refills PlayerRankData with the
 * current user's entry. Update copies both into the row widgets each frame, starting at
 * CriculateScrollView.index.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using LeanCloud.Storage;
using System.Collections.Generic;
public struct RankData{
    public string user;
    public double rank;
    public double score;
    public RankData(string user ,double rank,double score)
    {
        this.user = user;
        this.rank = rank;
        this.score = score;
    }
}
public class RankBoard : SerializedMonoBehaviour
{
    public static RankBoard instance;

    public static List<RankData> Rank = new List<RankData>();
    public static List<RankData> PlayerRankData = new List<RankData>();
    public RankBoardUI PlayerRank;
    public List<RankBoardUI> UI = new List<RankBoardUI>();

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        UpdateRank();
    }

    private void OnEnable()
    {
        UpdateRank();
    }

    private void Update()
    {   
    
          // Row i shows entry index + i. Rows past the end of Rank, or with an empty user name,
          // keep their previous text.
          for(int i =0;i<UI.Count;i++){
           if(CriculateScrollView.index+i < Rank.Count)
            {
                var rankdata = Rank[i+ CriculateScrollView.index];
                if(rankdata.user != ""){
                UI[i].name.text = rankdata.user;
                // The stored rank is shown plus one, so rank 0 reads as 1.
                UI[i].rank.text = (rankdata.rank+1).ToString();
                UI[i].score.text = GameManager.FormatNumber((float)rankdata.score,false);
                }
            }
          }     
        
        if(PlayerRankData.Count > 0)
        {
            PlayerRank.name.text = PlayerRankData[0].user;
            PlayerRank.rank.text = (PlayerRankData[0].rank+1).ToString();
            PlayerRank.score.text = GameManager.FormatNumber((float)PlayerRankData[0].score, false);
        }
    }

    /// <summary>
    /// Neither query is awaited, so each list is refilled whenever its own answer arrives.
    /// </summary>
    public void UpdateRank()
    {
        DownLoad_Rank();
        DownLoad_Player();
    }

  

    /// <summary>
    /// Reads LCPlayer.player.user, so a user must be signed up or logged in first.
    /// </summary>
    public async void DownLoad_Player()
    {   
 
            // 创建 Leaderboard 对象
           var leaderboard = LCLeaderboard.CreateWithoutData("playerWealth","_User");
            // 获得用户
            var user =LCPlayer.player.user;

            // 查询当前用户对应的排名
            var results = await leaderboard.GetResults(
                user,
                -1,
                0,
                1,
                new List<string> { "username" },
                null,
                null
                );
            PlayerRankData.Clear();
            foreach (var rawRanking in results)
            {   
                PlayerRankData.Add(new RankData(rawRanking.User.Username, rawRanking.Rank, rawRanking.Value));
            }
    }

    public async void DownLoad_Rank()
    {
        var leaderboard = LCLeaderboard.CreateWithoutData("playerWealth", "_User");
        // Requests up to 100 entries, each with the user's username.
        var results = await leaderboard.GetResults(
                -1,
                0,
                100,
                new List<string> { "username" },
                null,
                null
            );
        // 获得排名
        // 获得对应排名的用户的昵称
        Rank.Clear();
        foreach (var rawRanking in results)
        {
            Rank.Add(new RankData(rawRanking.User.Username, rawRanking.Rank, rawRanking.Value));
        }
        
    }
}
