using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using ObvoLixServer;
using UnityEngine;

// The engine's scene and the player's folder are one per process, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host's part for a test: a scene of its own, frames, and a folder of its own.</summary>
static class Play
{
    private static State server;
    private static string serverUrl;

    /// <summary>The stand-in server, started once in this process on loopback; the client reaches it as its proxy.</summary>
    public static State Server
    {
        get
        {
            if (server == null)
            {
                var app = ObvoLixServer.Server.Create(new[] { "--urls", "http://127.0.0.1:0" }, out server);
                app.StartAsync().Wait();
                serverUrl = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
                HttpClient.DefaultProxy = new WebProxy(serverUrl);
            }
            return server;
        }
    }

    /// <summary>Runs the action with the server out of reach.</summary>
    public static void Offline(Action action)
    {
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
        try { action(); }
        finally { HttpClient.DefaultProxy = new WebProxy(serverUrl); }
    }

    /// <summary>A new scene with ElteTia started, and a folder of its own for the player's files and PlayerPrefs.</summary>
    public static ElteTia NewGame(string apiKey = "test-key")
    {
        _ = Server;
        Clear();
        string folder = Path.Combine(Path.GetTempPath(), "obvolix-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        var game = new GameObject("ElteTia").AddComponent<ElteTia>();
        game.ApiKey = apiKey;
        Application.RunFrame();
        return game;
    }

    /// <summary>Waits for the guest player that Start registers at the server, and gives its id.</summary>
    public static string Registered(ElteTia game)
    {
        Xunit.Assert.True(Until(() => game.GetUserId() != ""));
        return game.GetUserId();
    }

    public static T Add<T>(ElteTia game) where T : Component, new() => game.gameObject.AddComponent<T>();

    public static ObvolixFunc Func => (ObvolixFunc)UnityEngine.Object.FindObjectOfType(typeof(ObvolixFunc));

    /// <summary>Runs frames until done() holds, for at most the given seconds.</summary>
    public static bool Until(Func<bool> done, double seconds = 20)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.Now > end) return false;
            Application.RunFrame();
            Thread.Sleep(5);
        }
        return true;
    }

    public static void Frames(double seconds) => Until(() => false, seconds);

    private static void Clear()
    {
        UnityEngine.Object o;
        while ((o = UnityEngine.Object.FindObjectOfType(typeof(Component))) != null)
            UnityEngine.Object.Destroy(((Component)o).gameObject);
        Application.RunFrame();
    }
}
