using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ObvoLixServer
{
    public static partial class Endpoints
    {
        static void MapData(Dictionary<string, Func<Request, string>> map, State s)
        {
            map["SyncWebData"] = r =>
            {
                var p = s.Find(r["playerId"]);
                if (p == null) return "-2";
                foreach (var pair in D(r["data"]).Split("_htg_"))
                {
                    var nv = pair.Split("_dot_");
                    if (nv.Length == 2) p.Data[nv[0]] = (nv[1], DateTime.Now);
                }
                return "1";
            };
            map["GetWebData"] = r =>
            {
                var p = s.Find(r["playerId"]);
                if (p == null) return "-1";
                return E(string.Concat(p.Data.Select(d => d.Key + "_dot_" + d.Value.Value + "_htg_")));
            };
            map["GetWebDataLeader"] = r =>
            {
                var rows = Ranked(s, r);
                int size = int.Parse(s.Settings["Leaderboard:PageSize"]);
                return E((rows.Count + size - 1) / size + "_htg_" + Json(rows.Skip(int.Parse(r["page"]) * size).Take(size)));
            };
            map["GetWebMyDataLeader"] = r =>
            {
                var row = Ranked(s, r).FirstOrDefault(x => (string)x["playerId"] == r["playerId"]);
                return row == null ? "-1" : E(Json(new[] { row }));
            };

            map["CodeMoarefUser"] = r =>
            {
                var p = s.Find(r["playerId"]);
                if (p == null) return E("-1");
                if (p.ReferredBy != null) return E("-2");
                var referrer = s.Players.FirstOrDefault(x => x.Code == r["code"]);
                if (referrer == null) return E("-3");
                p.ReferredBy = referrer.Pid;
                return E("1");
            };
            map["getCodeMoaref"] = r => s.Find(r["playerId"])?.Code ?? "-1";
            map["getMoarefiCount"] = r => Referrals(s, r, false, false);
            map["getMoarefiCountAll"] = r => Referrals(s, r, true, false);
            map["MoarefiSetReward"] = r => Referrals(s, r, false, true);
        }

        /// <summary>
        /// A leaderboard's rows for the request's period (per) and names (data): the players who synced the first
        /// name within the period, by the names' values as numbers, highest first. A row holds rank (from 1),
        /// playerId, name (the nickname) and each named value as synced ("0" where the player has none).
        /// </summary>
        static List<Dictionary<string, object>> Ranked(State s, Request r)
        {
            var names = D(r["data"]).Split("_dot_", StringSplitOptions.RemoveEmptyEntries);
            var since = r["per"] switch { "1" => DateTime.Now.AddDays(-1), "2" => DateTime.Now.AddDays(-7), "3" => DateTime.Now.AddMonths(-1), _ => DateTime.MinValue };
            string Value(Player p, string n) => p.Data.TryGetValue(n, out var d) ? d.Value : "0";
            double Number(Player p, string n) => double.TryParse(Value(p, n), NumberStyles.Float, CultureInfo.InvariantCulture, out var x) ? x : 0;
            var ordered = s.Players.Where(p => p.Data.TryGetValue(names[0], out var d) && d.At >= since).OrderByDescending(p => Number(p, names[0]));
            foreach (var n in names.Skip(1)) ordered = ordered.ThenByDescending(p => Number(p, n));
            return ordered.Select((p, i) =>
            {
                var row = new Dictionary<string, object> { ["rank"] = i + 1, ["playerId"] = p.Pid, ["name"] = p.Name };
                foreach (var n in names) row[n] = Value(p, n);
                return row;
            }).ToList();
        }

        /// <summary>
        /// The players who entered the caller's code: all of them, or those not yet rewarded (which reward marks
        /// rewarded). Nothing the client sends names the channel a referral came through, so all arrive through
        /// the code: app and video are always 0.
        /// </summary>
        static string Referrals(State s, Request r, bool all, bool reward)
        {
            var p = s.Find(r["playerId"]);
            if (p == null) return E("-1");
            var referred = s.Players.Where(x => x.ReferredBy == p.Pid && (all || !x.ReferralRewarded)).ToList();
            if (reward) referred.ForEach(x => x.ReferralRewarded = true);
            return E(Json(new { code = referred.Count, app = 0, video = 0 }));
        }
    }
}
