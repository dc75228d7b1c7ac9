/*
 * Tests the game object's data jobs against the test server: Sync values going up, values coming
 * down to a second device, leaderboard pages and the player's own row, and referral codes and
 * counts. Each test makes fresh players with Play.NewGame and Play.Registered and makes a call. It
 * then needs Play.Until to report that the matching result event arrived before it reads
 * Play.Server's records or the game's fields. Synced, SecondDevice and Refer wrap the common
 * paths, and leaderboard tests use NewName so that rows from other tests never mix in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Xunit;

public class DataTests
{
    /// <summary>A data name that no other test uses, so that a leaderboard holds only this test's players.</summary>
    private static string NewName() => "d" + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>A new player who syncs the given values through SetData and SyncNow.</summary>
    private static ElteTia Synced(params (string Name, string Value)[] values)
    {
        var game = Play.NewGame();
        Play.Registered(game);
        // Every value goes in as SyncType.Sync, the type that LocalJobsTests shows being marked
        // for upload, so SyncNow has these values to send.
        foreach (var v in values) game.SetData(v.Name, v.Value, ElteTia.SyncType.Sync);
        // The handler is attached before SyncNow so that a quick answer is not missed, and result
        // starts at none so only a success from this sync passes the wait.
        var result = ElteTia.SyncResults.none;
        game.OnSyncEvent += r => result = r;
        game.SyncNow();
        Assert.True(Play.Until(() => result == ElteTia.SyncResults.success));
        return game;
    }

    /// <summary>A new game on a second device of the given player.</summary>
    private static ElteTia SecondDevice(string pid)
    {
        var game = Play.NewGame();
        Play.Registered(game);
        // Written after Registered, the given id replaces the new guest's id in the stored pid
        // file (StartJobsTests reads the registered id back from it), so this game then acts as
        // that player.
        Play.Func.writeFile("dt", "pid15.arp", pid);
        return game;
    }

    /// <summary>
    /// EnumerateArray throws if the root is not a JSON array, so a non-array answer fails the test
    /// here.
    /// </summary>
    private static JsonElement[] Rows(string json) => JsonDocument.Parse(json).RootElement.EnumerateArray().ToArray();

    [Fact]
    public void SyncNowSendsTheSyncedValuesToTheServer()
    {
        var game = Synced(("score", "42"), ("level", "3"));

        var data = Play.Server.Find(game.GetUserId()).Data;
        Assert.Equal("42", data["score"].Value);
        Assert.Equal("3", data["level"].Value);
        // The server stamps each value with the time it arrived, and that stamp must be within a
        // minute of now.
        Assert.True(DateTime.Now - data["score"].At < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void SyncNowWithoutAnIdReportsNotRegisteredOnceAndALaterSyncNowRuns()
    {
        // A registered player on another game gives a real id that the offline game takes over
        // later.
        string pid = Play.Registered(Play.NewGame());
        ElteTia game = null;
        var results = new List<ElteTia.SyncResults>();
        // Inside Play.Offline the new game never gets an id, so SyncNow answers NotRegistered;
        // Play.Frames gives half a second for any further events, and the assert needs exactly
        // one.
        Play.Offline(() =>
        {
            game = Play.NewGame();
            game.OnSyncEvent += r => results.Add(r);
            game.SetData("score", "9", ElteTia.SyncType.Sync);
            game.SyncNow();
            Play.Frames(0.5);
        });
        Assert.Equal(new[] { ElteTia.SyncResults.NotRegistered }, results);

        // Once the pid file holds an id, a second SyncNow runs and uploads the "9" that was set
        // while offline.
        Play.Func.writeFile("dt", "pid15.arp", pid);
        game.SyncNow();
        // results already holds NotRegistered, so Last never sees an empty list.
        Assert.True(Play.Until(() => results.Last() == ElteTia.SyncResults.success));
        Assert.Equal("9", Play.Server.Find(pid).Data["score"].Value);
    }

    [Fact]
    public void UpdateDataFromServerBringsThePlayersValuesToASecondDevice()
    {
        string pid = Synced(("score", "77"), ("level", "4")).GetUserId();
        var game = SecondDevice(pid);
        // GetData answers "none" for a name with no local value, so the second device starts
        // empty.
        Assert.Equal("none", game.GetData("score"));
        var result = ElteTia.SyncResults.none;
        game.OnSyncGetEvent += r => result = r;
        game.UpdateDataFromServer();

        Assert.True(Play.Until(() => result == ElteTia.SyncResults.success));
        Assert.Equal("77", game.GetData("score"));
        Assert.Equal("4", game.GetData("level"));
    }

    [Fact]
    public void GetLeaderBoardRanksByTheNamedValuesWithinThePeriodInTheServersPages()
    {
        string score = NewName(), time = NewName();
        string a = Synced((score, "50"), (time, "5")).GetUserId();
        string b = Synced((score, "70"), (time, "1")).GetUserId();
        string c = Synced((score, "50"), (time, "9")).GetUserId();
        string d = Synced((score, "8")).GetUserId();
        var game = Synced((score, "100"));
        string e = game.GetUserId();
        // Backdating e's value by two days keeps it in the "all" period but drops it from "day".
        // The change is made while holding the lock on Play.Server.
        lock (Play.Server) Play.Server.Find(e).Data[score] = ("100", DateTime.Now.AddDays(-2));
        var result = ElteTia.LeaderResults.none;
        game.OnLeaderEvent += r => result = r;
        // Page resets result before each call, so a success left over from the previous page
        // cannot satisfy the wait.
        void Page(Action call)
        {
            result = ElteTia.LeaderResults.none;
            call();
            Assert.True(Play.Until(() => result == ElteTia.LeaderResults.success));
        }
        string[] Ids() => Rows(game.leaderResultString).Select(x => x.GetProperty("playerId").GetString()).ToArray();
        // Expected order: e (100), then b (70), then c and a, both at 50. The tie goes to the
        // higher second value, so c (9) comes before a (5). d has no second value and comes last
        // with 8.
        var all = new[] { e, b, c, a, d };
        // The page size comes from the server's settings, so the asserts hold for any size.
        int size = int.Parse(Play.Server.Settings["Leaderboard:PageSize"]);

        Page(() => game.GetLeaderBoard(ElteTia.TimePeriod.all, score, time));
        Assert.Equal(all.Take(size), Ids());
        // Ceiling division: with 5 rows and a page size of 2, (5 + 2 - 1) / 2 gives 3 pages.
        Assert.Equal((all.Length + size - 1) / size, game.maxPageCount);
        var top = Rows(game.leaderResultString)[0];
        Assert.Equal(1, top.GetProperty("rank").GetInt32());
        // "player_" plus the id is the name a guest gets at registration.
        Assert.Equal("player_" + e, top.GetProperty("name").GetString());
        Assert.Equal("100", top.GetProperty(score).GetString());

        Page(game.GetLeaderBoardNextPage);
        Assert.Equal(all.Skip(size).Take(size), Ids());
        // Ranks carry on across pages: with a page size of 2, the first row of the second page has
        // rank 3.
        Assert.Equal(size + 1, Rows(game.leaderResultString)[0].GetProperty("rank").GetInt32());
        Page(game.GetLeaderBoardPrePage);
        Assert.Equal(all.Take(size), Ids());
        // Pages are counted from 0, so the last index is one less than maxPageCount.
        int last = game.maxPageCount - 1;
        Page(() => game.GetLeaderBoardExactPage(last));
        // With 5 rows and a page size of 2, last is 2 and Skip(4) leaves only d.
        Assert.Equal(all.Skip(last * size), Ids());

        // On the last page NextPage sends nothing and keeps the page: PrePage then gives the page before it.
        result = ElteTia.LeaderResults.none;
        game.GetLeaderBoardNextPage();
        // Half a second of frames gives any answer time to come back, and a result still at none
        // shows that no request was sent.
        Play.Frames(0.5);
        Assert.Equal(ElteTia.LeaderResults.none, result);
        Page(game.GetLeaderBoardPrePage);
        // With a page size of 2, the page before the last is index 1, so the rows are c and a.
        Assert.Equal(all.Skip((last - 1) * size).Take(size), Ids());

        // The day period leaves out e, whose value is two days old; the other four keep their
        // order.
        Page(() => game.GetLeaderBoard(ElteTia.TimePeriod.day, score, time));
        Assert.Equal(new[] { b, c, a, d }.Take(size), Ids());
    }

    [Fact]
    public void GetMyLeaderBoardGivesThePlayersOwnRowWithItsRank()
    {
        string score = NewName();
        // Values of 10, 30 and 20 put the third player second, behind 30.
        Synced((score, "10"));
        Synced((score, "30"));
        var game = Synced((score, "20"));
        var result = ElteTia.LeaderResults.none;
        game.OnMyLeaderEvent += r => result = r;
        game.GetMyLeaderBoard(ElteTia.TimePeriod.all, score);

        Assert.True(Play.Until(() => result == ElteTia.LeaderResults.success));
        // Assert.Single requires exactly one row: the player's own.
        var row = Assert.Single(Rows(game.MyleaderResultString));
        Assert.Equal(2, row.GetProperty("rank").GetInt32());
        Assert.Equal(game.GetUserId(), row.GetProperty("playerId").GetString());
        Assert.Equal("20", row.GetProperty(score).GetString());
    }

    [Fact]
    public void GetCodeMoarefGivesThePlayersOwnCode()
    {
        var game = Play.NewGame();
        string pid = Play.Registered(game);
        game.GetCodeMoaref();

        // The first call returns before the server answers; the code lands in "codem15.arp", and
        // the second call at the next line returns it from there.
        Assert.True(Play.Until(() => Play.Func.readFile("dt", "codem15.arp") != ""));
        Assert.Equal(Play.Server.Find(pid).Code, game.GetCodeMoaref());
    }

    /// <summary>A new player who enters the code, and the game.</summary>
    private static ElteTia Refer(string code, ElteTia.CodeMoarefResult expected = ElteTia.CodeMoarefResult.success)
    {
        var game = Play.NewGame();
        Play.Registered(game);
        var result = ElteTia.CodeMoarefResult.none;
        game.OnCodeMoarefEvent += r => result = r;
        game.SetCodeMoaref(code);
        // The wait is for the expected result, success unless the caller asks for a refusal.
        Assert.True(Play.Until(() => result == expected));
        return game;
    }

    [Fact]
    public void SetCodeMoarefRecordsTheReferrerOnceAndRefusesAnUnknownCode()
    {
        var referrer = Play.Server.Find(Play.Registered(Play.NewGame()));
        // "nobody" matches no player's code, so the server refuses it; the player stays unreferred
        // and can still enter a real code.
        var game = Refer("nobody", ElteTia.CodeMoarefResult.MoarefNotExist);
        var result = ElteTia.CodeMoarefResult.none;
        game.OnCodeMoarefEvent += r => result = r;

        game.SetCodeMoaref(referrer.Code);
        Assert.True(Play.Until(() => result == ElteTia.CodeMoarefResult.success));
        Assert.Equal(referrer.Pid, Play.Server.Find(game.GetUserId()).ReferredBy);
        // Entering the same code again answers RegisteredBefore, so a player is referred only
        // once.
        game.SetCodeMoaref(referrer.Code);
        Assert.True(Play.Until(() => result == ElteTia.CodeMoarefResult.RegisteredBefore));
    }

    [Fact]
    public void MoarefiCountsCountTheReferredPlayersAndSetRewardClaimsTheUnrewarded()
    {
        var referrer = Play.Server.Find(Play.Registered(Play.NewGame()));
        Refer(referrer.Code);
        Refer(referrer.Code);
        // Two players have entered the referrer's code, and SecondDevice gives a game acting as
        // the referrer.
        var game = SecondDevice(referrer.Pid);
        var count = ElteTia.MoarefiCountResult.none;
        var countAll = ElteTia.MoarefiCountResult.none;
        var reward = ElteTia.MoarefiCountResult.none;
        game.OnMoarefiCountEvent += r => count = r;
        game.OnMoarefiCountAllEvent += r => countAll = r;
        game.OnMoarefiSetRewardEvent += r => reward = r;

        game.GetMoarefiCount();
        Assert.True(Play.Until(() => count == ElteTia.MoarefiCountResult.success));
        Assert.Equal(2, game.GetMoarefiCountVal());
        // Neither share count has anything, so their sum is 0.
        Assert.Equal(0, game.GetMoarefiCountAppShareVal() + game.GetMoarefiCountVideoShareVal());

        game.GetMoarefiSetReward();
        Assert.True(Play.Until(() => reward == ElteTia.MoarefiCountResult.success));
        // SetReward claims both referrals that had no reward yet.
        Assert.Equal(2, game.GetMoarefiSetRewardCount());

        // count is reset so that the next wait needs a fresh answer and not the earlier success.
        count = ElteTia.MoarefiCountResult.none;
        game.GetMoarefiCount();
        game.GetMoarefiCountAll();
        Assert.True(Play.Until(() => count == ElteTia.MoarefiCountResult.success && countAll == ElteTia.MoarefiCountResult.success));
        // After the claim, the unrewarded count drops to 0 while the all-time count stays at 2.
        Assert.Equal(0, game.GetMoarefiCountVal());
        Assert.Equal(2, game.GetMoarefiCountValAll());
    }
}
