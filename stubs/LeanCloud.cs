// Stand-in for the LeanCloud SDK (LeanCloud, LeanCloud.Storage), the game's backend for sign-up and the leaderboard:
// not the SDK and no server. It keeps users and statistics in leancloud.json in the data folder, in process;
// as a server's would, its replies come later, when the player loop next runs what was posted to it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using LeanCloud.Storage;

namespace LeanCloud
{
    public enum LCLogLevel { Debug, Warn, Error }

    public static class LCLogger
    {
        /// <summary>
        /// Never called in this stub, whereas the SDK hands its log messages to it.
        /// </summary>
        public static Action<LCLogLevel, string> LogDelegate;
    }

    public static class LCApplication
    {
        public static string AppId, AppKey, Server;

        /// <summary>
        /// Only records the three strings and ignores masterKey, whereas the SDK sends its requests
        /// to that server with these keys.
        /// </summary>
        public static void Initialize(string appId, string appKey, string server, object masterKey)
        {
            AppId = appId;
            AppKey = appKey;
            Server = server;
        }
    }

    public class LCException : Exception
    {
        public int Code;
        public LCException(int code, string message) : base(message) { Code = code; }
    }

    // What the backend holds: each user's password, and each statistic's values by user name.
    public class LCStore
    {
        public Dictionary<string, string> Users { get; set; } = new();
        public Dictionary<string, Dictionary<string, double>> Statistics { get; set; } = new();

        internal static async Task<T> Use<T>(Func<LCStore, T> work)
        {
            await Task.Yield();
            var file = Path.Combine(UnityEngine.Application.persistentDataPath, "leancloud.json");
            var store = File.Exists(file) ? JsonSerializer.Deserialize<LCStore>(File.ReadAllText(file)) : new LCStore();
            var result = work(store);
            File.WriteAllText(file, JsonSerializer.Serialize(store));
            return result;
        }
    }
}

namespace LeanCloud.Storage
{
    public class LCUser
    {
        public string Username;
        public string Password;
        readonly Dictionary<string, object> fields = new();

        public object this[string key]
        {
            get => fields.GetValueOrDefault(key);
            set => fields[key] = value;
        }

        public Task<LCUser> SignUp() => LCStore.Use(store =>
        {
            if (string.IsNullOrEmpty(Username)) throw new LCException(200, "Username is missing or empty.");
            if (!store.Users.TryAdd(Username, Password)) throw new LCException(202, "Username has already been taken.");
            return this;
        });

        public static Task<LCUser> Login(string username, string password) => LCStore.Use(store =>
        {
            if (!store.Users.TryGetValue(username, out var saved)) throw new LCException(211, "Could not find user.");
            if (saved != password) throw new LCException(210, "The username and password mismatch.");
            return new LCUser { Username = username, Password = password };
        });
    }

    public class LCRanking
    {
        public LCUser User;
        public int Rank;
        public double Value;
    }

    public class LCLeaderboard
    {
        public string StatisticName;
        public string MemberType;

        public static LCLeaderboard CreateWithoutData(string statisticName, string memberType) =>
            new() { StatisticName = statisticName, MemberType = memberType };

        // Keeps the higher value, unless told to overwrite.
        public static Task<bool> UpdateStatistics(LCUser user, Dictionary<string, double> statistics, bool overwrite) => LCStore.Use(store =>
        {
            foreach (var (name, value) in statistics)
            {
                var values = store.Statistics.TryGetValue(name, out var v) ? v : store.Statistics[name] = new();
                if (overwrite || !values.TryGetValue(user.Username, out var old) || value > old) values[user.Username] = value;
            }
            return true;
        });

        // The ranking, highest value first.
        public Task<ReadOnlyCollection<LCRanking>> GetResults(int version, int skip, int limit,
            List<string> selectUserKeys, List<string> includeStatistics, List<string> includeUserKeys) =>
            Rankings(ranking => true, skip, limit);

        // That user's own ranking.
        public Task<ReadOnlyCollection<LCRanking>> GetResults(LCUser aroundUser, int version, int skip, int limit,
            List<string> selectUserKeys, List<string> includeStatistics, List<string> includeUserKeys) =>
            Rankings(ranking => ranking.User.Username == aroundUser?.Username, skip, limit);

        Task<ReadOnlyCollection<LCRanking>> Rankings(Func<LCRanking, bool> which, int skip, int limit) => LCStore.Use(store =>
            store.Statistics.GetValueOrDefault(StatisticName, new()).OrderByDescending(p => p.Value)
                .Select((p, i) => new LCRanking { User = new LCUser { Username = p.Key }, Rank = i, Value = p.Value })
                .Where(which).Skip(skip).Take(limit).ToList().AsReadOnly());
    }
}
