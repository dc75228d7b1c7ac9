// A plain stand-in for the game's server, not the real one. It answers each endpoint the way the
// client's code reads it, by path whatever host a request names, and keeps its state in memory.
// Codes and passwords that the real server would send by SMS or mail are written to its output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using CryptoHelperClSln;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace ObvoLixServer
{
    public class Player
    {
        public string Pid, Name, Username, Password = "", Phone = "none", Mail = "none", Question = "-1", Answer = "";
        public string Code, ReferredBy, Device = "";
        public bool ReferralRewarded;
        public DateTime Seen;
        /// <summary>Synced data: each name's value and the time it was synced.</summary>
        public Dictionary<string, (string Value, DateTime At)> Data = new Dictionary<string, (string, DateTime)>();
    }

    /// <summary>What the server keeps while it runs.</summary>
    public partial class State
    {
        public readonly List<Player> Players = new List<Player>();
        /// <summary>The SMS and mail gateway's stand-in: every message sent, also written to the output.</summary>
        public readonly List<(string To, string Text)> Sent = new List<(string, string)>();
        public IConfiguration Settings;
        private int nextPid = 1000;
        private readonly Random random = new Random();

        public Player Find(string pid) => Players.FirstOrDefault(p => p.Pid == pid);

        public Player NewGuest()
        {
            var p = new Player { Pid = (++nextPid).ToString() };
            p.Name = p.Username = "player_" + p.Pid;
            p.Code = p.Pid.ToString() + random.Next(10, 100);
            Players.Add(p);
            return p;
        }

        public string NewCode() => random.Next(10000, 100000).ToString();

        public void Send(string to, string text)
        {
            Sent.Add((to, text));
            Console.WriteLine("[sms/mail to " + to + "] " + text);
        }
    }

    /// <summary>A request's form and query fields.</summary>
    public class Request
    {
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public HttpContext Context;
        public string this[string key] => Fields.TryGetValue(key, out var v) ? v : "";
    }

    public static partial class Endpoints
    {
        public static string E(string text) => CryptoHelper.Encrypt(text);
        public static string D(string text) => CryptoHelper.Decrypt(text);
        public static string Json(object value) => JsonSerializer.Serialize(value, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });

        static void MapStart(Dictionary<string, Func<Request, string>> map, State s)
        {
            map["getServer"] = r => Json(new { Server = r.Context.Connection.LocalIpAddress + ":" + r.Context.Connection.LocalPort });
            map["AddUser"] = r =>
            {
                var p = s.NewGuest();
                return Json(new { pid = p.Pid, plname = p.Name, plemail = p.Mail, plphone = p.Phone });
            };
            map["getUserName"] = r => s.Find(r["playerId"])?.Username ?? "-1";
            map["GetDate"] = r => "ok:" + DateTime.Now.ToString("yyyy-MM-dd");
            map["GetTime"] = r => "ok:" + DateTime.Now.ToString("HH:mm:ss");
            map["SetTimeInGame"] = r =>
            {
                var p = s.Find(r["playerId"]);
                if (p == null) return E(Json(new { cTaied = "-1" }));
                bool another = p.Device != "" && p.Device != r["dui"] && DateTime.Now - p.Seen < TimeSpan.FromSeconds(20);
                p.Device = r["dui"];
                p.Seen = DateTime.Now;
                return E(Json(new { cTaied = another ? "3" : "1" }));
            };
            map["forceUpdate"] = r => E(Json(new { version = s.Settings["ForceUpdate:Version"], link = s.Settings["ForceUpdate:Link"] }));
        }
    }

    public static class Server
    {
        /// <summary>Builds the server; it listens where --urls says.</summary>
        public static WebApplication Create(string[] args, out State state)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            var app = builder.Build();
            var s = state = new State { Settings = app.Configuration };
            var map = new Dictionary<string, Func<Request, string>>();
            Endpoints.Map(map, s);
            app.Run(async context =>
            {
                string name = context.Request.Path.Value ?? "";
                name = name.Substring(name.LastIndexOf('/') + 1);
                if (!name.EndsWith(".php") || !map.TryGetValue(name.Substring(0, name.Length - 4), out var endpoint))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                var r = new Request { Context = context };
                foreach (var q in context.Request.Query) r.Fields[q.Key] = q.Value.ToString();
                if (context.Request.HasFormContentType)
                    foreach (var f in await context.Request.ReadFormAsync()) r.Fields[f.Key] = f.Value.ToString();
                string answer;
                lock (s) answer = endpoint(r);
                context.Response.ContentType = "text/plain; charset=utf-8";
                await context.Response.WriteAsync(answer);
            });
            return app;
        }

        public static void Main(string[] args) => Create(args, out _).Run();
    }
}
