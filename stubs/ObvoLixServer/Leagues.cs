/*
 * Imitates the league endpoints in memory. Leagues are loaded from leagues.json, while joins and
 * synced league data are kept in LeaguePlayers, keyed by league id and player id. A league's
 * period is judged from its dates against the local clock. Rank comes from sorting joined players
 * by their synced "score", and a reward applies when that rank falls within its startPos–endPos
 * range. Claims are recorded per player, so each reward id is granted once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace ObvoLixServer
{
    /// <summary>A player in a league: when they joined, their synced league data and the rewards they claimed.</summary>
    public class LeaguePlayer
    {
        public DateTime Joined;
        public Dictionary<string, string> Data = new Dictionary<string, string>();
        public HashSet<string> Claimed = new HashSet<string>();
    }

    public partial class State
    {
        /// <summary>The leagues of leagues.json, shipped beside the server.</summary>
        public readonly JsonArray Leagues = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "leagues.json"))).AsArray();
        public readonly Dictionary<(string League, string Pid), LeaguePlayer> LeaguePlayers = new Dictionary<(string, string), LeaguePlayer>();

        public JsonNode League(string id) => Leagues.FirstOrDefault(l => (string)l["id"] == id);

        /// <summary>"ended", "active" or "commingSoon", by the league's dates against the clock.</summary>
        public static string Period(JsonNode league)
        {
            DateTime At(string day, string time) => DateTime.Parse((string)league[day] + " " + (string)league[time], CultureInfo.InvariantCulture);
            return DateTime.Now > At("endDate", "endTime") ? "ended" : DateTime.Now < At("startDate", "startTime") ? "commingSoon" : "active";
        }

        /// <summary>The league's players by score, highest first.</summary>
        public List<(string Pid, string Score)> Rows(string league) => LeaguePlayers
            .Where(e => e.Key.League == league)
            .Select(e => (e.Key.Pid, Score: e.Value.Data.GetValueOrDefault("score", "0")))
            .OrderByDescending(e => double.TryParse(e.Score, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0)
            .ToList();

        /// <summary>The league's rewards whose positions hold the player's rank.</summary>
        public List<JsonNode> RewardsOf(JsonNode league, string pid)
        {
            int rank = Rows((string)league["id"]).FindIndex(e => e.Pid == pid) + 1;
            return league["Rewards"].AsArray()
                .Where(w => rank > 0 && int.Parse((string)w["startPos"]) <= rank && rank <= int.Parse((string)w["endPos"]))
                .ToList();
        }
    }

    public static partial class Endpoints
    {
        static void MapLeagues(Dictionary<string, Func<Request, string>> map, State s)
        {
            map["GetLeagueData"] = r =>
            {
                var answer = new JsonObject { ["result"] = "ok", ["active"] = new JsonArray(), ["ended"] = new JsonArray(), ["commingSoon"] = new JsonArray() };
                foreach (var league in s.Leagues)
                {
                    var l = league.DeepClone();
                    var joins = s.LeaguePlayers.Where(e => e.Key.League == (string)league["id"]).ToList();
                    l["playerJoinCount"] = joins.Count.ToString();
                    l["join"] = new JsonArray(joins.Where(e => e.Key.Pid == r["playerId"])
                        .Select(e => (JsonNode)new JsonObject { ["id"] = e.Key.Pid, ["joinDate"] = e.Value.Joined.ToString("yyyy-MM-dd"), ["joinTime"] = e.Value.Joined.ToString("HH:mm:ss") })
                        .ToArray());
                    answer[State.Period(league)].AsArray().Add(l);
                }
                return E(Json(answer));
            };
            map["GetJoinLeagueData"] = r =>
            {
                var league = s.League(r["lId"]);
                if (league == null) return E("fail NoLeagueFound");
                if (State.Period(league) == "ended") return E("fail Expired");
                if (s.LeaguePlayers.ContainsKey((r["lId"], r["playerId"]))) return E("fail Already");
                s.LeaguePlayers[(r["lId"], r["playerId"])] = new LeaguePlayer { Joined = DateTime.Now };
                return E("ok");
            };
            map["SyncWebDataLeague"] = r =>
            {
                var league = s.League(r["lId"]);
                if (league != null && State.Period(league) == "ended") return "-2";
                if (league == null || !s.LeaguePlayers.TryGetValue((r["lId"], r["playerId"]), out var player)) return "-1";
                foreach (var pair in D(r["data"]).Split("_htg_", StringSplitOptions.RemoveEmptyEntries))
                {
                    var nv = pair.Split("_dot_");
                    if (nv.Length == 2) player.Data[nv[0]] = nv[1];
                }
                return "1";
            };
            map["GetLeagueSavedData"] = r =>
            {
                if (!s.LeaguePlayers.TryGetValue((r["lId"], r["playerId"]), out var player) || player.Data.Count == 0) return E("fail NoDataFound");
                var row = new Dictionary<string, string> { ["id"] = r["lId"], ["playerId"] = r["playerId"], ["score"] = player.Data.GetValueOrDefault("score", "0") };
                foreach (var d in player.Data) row.TryAdd(d.Key, d.Value);
                return E(Json(row));
            };
            map["GetWebDataLeaderLeague"] = r =>
            {
                if (s.League(r["leagueId"]) == null) return "-1";
                return E(Json(s.Rows(r["leagueId"]).Select(e => new { playerId = e.Pid, name = s.Find(e.Pid)?.Name ?? "", score = e.Score })));
            };
            map["GetWebDataReward"] = r =>
            {
                var league = s.League(r["leagueId"]);
                if (league == null) return "-1";
                return E(Json(new JsonObject { ["result"] = new JsonArray(s.RewardsOf(league, r["playerId"]).Select(w => w.DeepClone()).ToArray()) }));
            };
            map["SetWebDataReward"] = r =>
            {
                var league = s.League(r["leagueId"]);
                if (league == null || !s.LeaguePlayers.TryGetValue((r["leagueId"], r["playerId"]), out var player)) return "-1";
                if (player.Claimed.Contains(r["rewardId"])) return "-2";
                if (!s.RewardsOf(league, r["playerId"]).Any(w => (string)w["id"] == r["rewardId"])) return "-1";
                player.Claimed.Add(r["rewardId"]);
                return "1";
            };
        }
    }
}
