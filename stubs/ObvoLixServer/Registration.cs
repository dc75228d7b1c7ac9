/*
 * Answers the phone, mail and password account endpoints from the in-memory State. CheckPhone and
 * CheckMail send a fresh code and return it. RegisterUser sets a username, password and security
 * answer, or attaches a phone or mail. LoginUser finds a player by either, and getCodeTaied sends
 * a code to a given phone or mail. Failures carry a negative cTaied.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoLixServer
{
    public static partial class Endpoints
    {
        static void MapRegistration(Dictionary<string, Func<Request, string>> map, State s)
        {
            // The player who has this phone, or this mail.
            Player Owner(string to, bool mail) => s.Players.FirstOrDefault(p => (mail ? p.Mail : p.Phone) == to);
            string SendCode(string to)
            {
                string code = s.NewCode();
                s.Send(to, "ObvoLix verification code: " + code);
                return code;
            }
            string Failed(Request r, string code) => E(Json(new { pid = r["playerId"], cTaied = code }));
            string Account(Player p) => E(Json(new { pid = p.Pid, plname = p.Name, plemail = p.Mail, plphone = p.Phone, cTaied = "1", username = p.Username, code = p.Code }));

            // Sends a new code to the phone or mail, which the client itself then checks: on registering
            // the phone or mail must not be another player's (-2), on login it must be someone's (-3).
            string Check(Request r, bool mail)
            {
                string to = D(r["data"]);
                var owner = Owner(to, mail);
                if (r["l"] == "1" ? owner == null : owner != null && owner.Pid != r["playerId"])
                    return Failed(r, r["l"] == "1" ? "-3" : "-2");
                return E(Json(new { pid = r["playerId"], cTaied = SendCode(to) }));
            }
            map["CheckPhone"] = r => Check(r, false);
            map["CheckMail"] = r => Check(r, true);

            map["RegisterUser"] = r =>
            {
                string data = D(r["data"]);
                var p = s.Find(r["playerId"]);
                if (r["withPass"] == "1")
                {
                    var f = data.Split(':');
                    if (f.Length != 4 || p == null) return Failed(r, "-4");
                    if (s.Players.Any(o => o.Username == f[0] && o != p)) return Failed(r, "-2");
                    p.Username = f[0];
                    p.Password = f[1];
                    p.Question = f[2];
                    p.Answer = f[3];
                    return Account(p);
                }
                bool mail = r["withMail"] == "1";
                p = Owner(data, mail) ?? p;
                if (p == null) return Failed(r, "-4");
                if (mail) p.Mail = data; else p.Phone = data;
                return Account(p);
            };

            map["LoginUser"] = r =>
            {
                string data = D(r["data"]);
                if (r["withPass"] == "1")
                {
                    int i = data.IndexOf(':');
                    var p = i < 0 ? null : s.Players.FirstOrDefault(o => o.Username == data.Substring(0, i));
                    if (p == null) return "none";
                    if (p.Password != data.Substring(i + 1)) return E(Json(new { pid = "", plname = "", cTaied = "-3" }));
                    return E(Json(new { plname = p.Name, plusername = p.Username, pid = p.Pid, plemail = p.Mail, plphone = p.Phone, cTaied = "1", code = p.Code }));
                }
                var owner = Owner(data, r["withMail"] == "1");
                return owner == null ? Failed(r, "-3") : Account(owner);
            };

            map["getCodeTaied"] = r =>
            {
                string to = r["withMail"] == "1" ? r["email"] : r["phone"];
                return to == "" ? E("none") : E(Json(new { cTaied = SendCode(to) }));
            };
        }
    }
}
