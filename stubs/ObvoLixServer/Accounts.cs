/*
 * Imitates the server's account endpoints over the in-memory State: each handler reads form fields
 * from the Request, changes the matching player and returns a reply wrapped by E, mostly a result
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoLixServer
{
    public partial class State
    {
        /// <summary>The phone each player was last sent a code for by SetPhoneNo, by pid.</summary>
        public readonly Dictionary<string, string> PhoneToSet = new Dictionary<string, string>();
        /// <summary>Usernames whose security answer ForgetPassAuth accepted, each for one SetPass.</summary>
        public readonly HashSet<string> PassResetAllowed = new HashSet<string>();
    }

    public static partial class Endpoints
    {
        static void MapAccounts(Dictionary<string, Func<Request, string>> map, State s)
        {
            map["ChangePass"] = r =>
            {
                var d = D(r["data"]).Split(':');
                var p = d.Length == 3 ? s.Find(d[2]) : null;
                if (p == null) return E(Json(new { result = "-3" }));
                if (p.Password != d[0]) return E(Json(new { result = "-2" }));
                p.Password = d[1];
                return E(Json(new { result = "1" }));
            };
            map["ChangeNickName"] = r =>
            {
                string d = D(r["data"]);
                int at = d.LastIndexOf(':');
                var p = s.Find(d.Substring(at + 1));
                if (p == null) return E(Json(new { result = "-3" }));
                p.Name = d.Substring(0, at);
                return E(Json(new { result = "1" }));
            };
            map["ChangeUsername"] = r =>
            {
                var p = s.Find(r["playerId"]);
                if (p == null) return E("-1");
                if (s.Players.Any(o => o != p && o.Username == r["username"])) return E("-2");
                p.Username = r["username"];
                return E("1");
            };
            map["SetPhoneNo"] = r =>
            {
                var p = s.Find(r["playerId"]);
                if (p == null) return E(Json(new { pid = r["playerId"], cTaied = "-3" }));
                if (s.Players.Any(o => o != p && o.Phone == r["phoneno"])) return E(Json(new { pid = p.Pid, cTaied = "-2" }));
                string code = s.NewCode();
                s.PhoneToSet[p.Pid] = r["phoneno"];
                s.Send(r["phoneno"], "ObvoLix verification code: " + code);
                return E(Json(new { pid = p.Pid, cTaied = code }));
            };
            map["SetPhoneNoUser"] = r =>
            {
                var p = s.Find(r["playerId"]);
                if (p == null || !s.PhoneToSet.TryGetValue(p.Pid, out var phone) || phone != r["phoneno"])
                    return E(Json(new { pid = r["playerId"], plphone = "none", cTaied = "-3" }));
                s.PhoneToSet.Remove(p.Pid);
                p.Phone = phone;
                return E(Json(new { pid = p.Pid, plphone = p.Phone, cTaied = "1" }));
            };
            map["ForgetPassAuth"] = r =>
            {
                var p = s.Players.FirstOrDefault(o => o.Username == r["username"]);
                if (p == null || p.Question != r["q"] || p.Answer != r["answer"]) return E("-1");
                s.PassResetAllowed.Add(p.Username);
                return E("1");
            };
            map["SetPass"] = r =>
            {
                var p = s.Players.FirstOrDefault(o => o.Username == r["username"]);
                if (p == null || !s.PassResetAllowed.Remove(p.Username)) return E("-1");
                p.Password = r["pass"];
                return E("1");
            };
            map["GetPassWithPhone"] = r =>
            {
                var p = s.Players.FirstOrDefault(o => o.Phone == r["phoneno"]);
                if (p == null) return E("-1");
                s.Send(p.Phone, "ObvoLix password: " + p.Password);
                return E("1");
            };
            map["GetPassWithMail"] = r =>
            {
                var p = s.Players.FirstOrDefault(o => o.Mail == r["email"]);
                if (p == null) return E("-1");
                s.Send(p.Mail, "ObvoLix password: " + p.Password);
                return E("1");
            };
            map["LogOut"] = r =>
            {
                var p = s.NewGuest();
                return E(Json(new { pid = p.Pid, plname = p.Name, plemail = p.Mail, plphone = p.Phone }));
            };
        }
    }
}
