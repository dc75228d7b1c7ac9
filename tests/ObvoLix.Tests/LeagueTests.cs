/*
 * Tests the league jobs, both on ElteTia directly and through the demo's EachLeaguePlace script,
 * whose buttons write their outcome into txtResult. JoinedFirst joins the active league and syncs
 * the current tick count as the score. Each later call therefore scores higher, and the last
 * player to join ranks first. Place builds the script with its UI parts and runs a frame before
 * the test presses anything.
 */
using System;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeagueTests
{
    // leagues.json: league 1 is active, 2 ended, 3 coming. League 1 gives rewards 11 (place 1),
    // 12 (places 2-10) and 13 (places 1-10).
    private const string Active = "1";

    /// <summary>Joins the active league and syncs a score above every earlier one, so the player ranks first.</summary>
    private static string JoinedFirst(ElteTia game)
    {
        string pid = Play.Registered(game);
        var joined = ElteTia.GetJoinLeagueResult.none;
        game.OnGetJoinLeagues += r => joined = r;
        game.JoinLeagues(Active);
        Assert.True(Play.Until(() => joined == ElteTia.GetJoinLeagueResult.success));
        var synced = ElteTia.SyncLeagueResults.none;
        game.OnSyncLeagueEvent += r => synced = r;
        // Ticks grow with time, so this score is larger than any score synced before it in the
        // run.
        game.SetDataLeague("score", DateTime.Now.Ticks.ToString(), Active, true);
        Assert.True(Play.Until(() => synced == ElteTia.SyncLeagueResults.success));
        return pid;
    }

    /// <summary>The demo's league place, with an inactive reward button template.</summary>
    private static EachLeaguePlace Place(ElteTia game, string leagueId = Active)
    {
        // The demo script goes on the game's object, with its fields wired by hand the way a scene
        // would set them.
        var place = Play.Add<EachLeaguePlace>(game);
        place.obvolix = game;
        place.leagueId = leagueId;
        place.txtResult = new GameObject().AddComponent<Text>();
        place.refRewardBtn = new GameObject("reward");
        place.refRewardBtn.AddComponent<EachRewardBtn>().txtName = place.refRewardBtn.AddComponent<Text>();
        // The reward button template stays inactive; GetReward builds RewardBtns from it, and the
        // last reward test checks that the template stays hidden.
        place.refRewardBtn.SetActive(false);
        // One frame lets the script run its start-up before the test uses it.
        Application.RunFrame();
        return place;
    }

    [Fact]
    public void GetLeaguesSortsTheLeaguesByTheirDates()
    {
        var game = Play.NewGame();
        Play.Registered(game);
        var result = ElteTia.GetLeagueResult.none;
        game.OnGetLeaguesEvent += r => result = r;
        game.GetLeagues("0");

        Assert.True(Play.Until(() => result == ElteTia.GetLeagueResult.success));
        Assert.Equal(new[] { "1" }, game.MyLeagues.active.Select(l => l.id));
        Assert.Equal(new[] { "2" }, game.MyLeagues.ended.Select(l => l.id));
        Assert.Equal(new[] { "3" }, game.MyLeagues.commingSoon.Select(l => l.id));
        // Rewards keep the file's order (11, 12, 13), so the start places read 1, 2, 1 and are not
        // sorted.
        Assert.Equal(new[] { "1", "2", "1" }, game.MyLeagues.active[0].Rewards.Select(w => w.startPos));
    }

    [Fact]
    public void JoinButtonJoinsOnceAndRefusesEndedAndUnknownLeagues()
    {
        var game = Play.NewGame();
        Play.Registered(game);
        var place = Place(game);

        place.Join();
        // Join writes the result's name to txtResult; a second join of the same league answers
        // AlreadyJoined.
        Assert.True(Play.Until(() => place.txtResult.text == "success"));
        place.Join();
        Assert.True(Play.Until(() => place.txtResult.text == "AlreadyJoined"));
        // League 2 has ended, and no league 99 exists.
        place.leagueId = "2";
        place.Join();
        Assert.True(Play.Until(() => place.txtResult.text == "LeagueExpired"));
        place.leagueId = "99";
        place.Join();
        Assert.True(Play.Until(() => place.txtResult.text == "noLeagueFound"));
    }

    [Fact]
    public void SetDataButtonSyncsTheScoreToTheServer()
    {
        var game = Play.NewGame();
        string pid = Play.Registered(game);
        var place = Place(game);
        place.Join();
        Assert.True(Play.Until(() => place.txtResult.text == "success"));
        // A stored name that holds "score" does not keep "score" out of the sync.
        game.SetDataLeague("bestscore", "5", Active, false);

        place.SetData();
        Assert.True(Play.Until(() => place.txtResult.text == "SyncLeagueResults: success"));
        // The server's stored score for this league and player must equal the local score that
        // SetData sent.
        Assert.Equal(Play.Func.GetDataLeague("score", Active), Play.Server.LeaguePlayers[(Active, pid)].Data["score"]);
    }

    [Fact]
    public void GetDataButtonBringsBackTheSavedScore()
    {
        var game = Play.NewGame();
        string pid = JoinedFirst(game);
        string score = Play.Server.LeaguePlayers[(Active, pid)].Data["score"];
        // The local score is set to 0, so the later match with the server's score shows that
        // GetData brought it back.
        game.SetDataLeague("score", "0", Active, false);
        var place = Place(game);
        var result = ElteTia.GetSavedLeagueDataResult.none;
        game.OnGetSavedLeagueDatas += r => result = r;

        place.GetData();
        Assert.True(Play.Until(() => result == ElteTia.GetSavedLeagueDataResult.success));
        Assert.Equal(score, Play.Func.GetDataLeague("score", Active));
        // txtResult shows the returned JSON, which must hold this player's row.
        Assert.Contains("\"playerId\":\"" + pid + "\"", place.txtResult.text);
    }

    [Fact]
    public void GetLeaderButtonListsTheLeaguesPlayersByScore()
    {
        // The first player joined earlier with a smaller tick score, so second ranks above first.
        string first = JoinedFirst(Play.NewGame());
        var game = Play.NewGame();
        string second = JoinedFirst(game);
        var place = Place(game);

        place.GetLeader();
        Assert.True(Play.Until(() => place.txtResult.text.StartsWith("LeaderResults: success")));
        var rows = JsonDocument.Parse(game.LeaderLeagueJsonString).RootElement.EnumerateArray().ToList();
        Assert.Equal(new[] { second, first }, rows.Take(2).Select(r => r.GetProperty("playerId").GetString()));
        // Scores are parsed as double because tick counts are far beyond the range of int.
        var scores = rows.Select(r => double.Parse(r.GetProperty("score").GetString())).ToList();
        Assert.Equal(scores.OrderByDescending(s => s), scores);
    }

    [Fact]
    public void GetRewardButtonMakesAButtonForEachRewardOfThePlayersRank()
    {
        var game = Play.NewGame();
        JoinedFirst(game);
        var place = Place(game);

        place.GetReward();
        Assert.True(Play.Until(() => place.txtResult.text.StartsWith("RewardResults: success")));
        // Rank 1 earns reward 11 (place 1) and 13 (places 1-10), but not 12 (places 2-10).
        Assert.Equal(new[] { "11", "13" }, game.rewardsJson.result.Select(w => w.id));
        var buttons = place.RewardBtns.Select(g => g.GetComponent<EachRewardBtn>()).ToList();
        Assert.Equal(new[] { "Gold", "Badge" }, buttons.Select(b => b.txtName.text));
        Assert.All(place.RewardBtns, g => Assert.True(g.activeSelf));
        Assert.False(place.refRewardBtn.activeSelf);
    }

    [Fact]
    public void RewardButtonAddsTheRewardOnceAfterAFailedTryAndThenGivesGetBefore()
    {
        var game = Play.NewGame();
        JoinedFirst(game);
        // Coins start at 3 locally; the gold reward must bring them to 103 exactly once.
        game.SetData("coins", "3", ElteTia.SyncType.Local);
        var place = Place(game);
        place.GetReward();
        Assert.True(Play.Until(() => place.RewardBtns.Count == 2));
        var gold = place.RewardBtns[0].GetComponent<EachRewardBtn>();

        // While offline the press answers Fail and adds nothing, so the later press still gives
        // the reward.
        Play.Offline(() =>
        {
            gold.SetReward();
            Assert.True(Play.Until(() => place.txtResult.text == "SetRewardResults: Fail"));
        });
        gold.SetReward();
        Assert.True(Play.Until(() => place.txtResult.text == "SetRewardResults: success"));
        Assert.Equal("103", game.GetData("coins"));
        // A third press answers GetBefore and leaves the coins at 103.
        gold.SetReward();
        Assert.True(Play.Until(() => place.txtResult.text == "SetRewardResults: GetBefore"));
        Assert.Equal("103", game.GetData("coins"));
    }

    [Fact]
    public void LeagueJobsFailWhenTheServerIsOutOfReach()
    {
        var game = Play.NewGame();
        Play.Registered(game);
        var leagues = ElteTia.GetLeagueResult.none;
        var join = ElteTia.GetJoinLeagueResult.none;
        var saved = ElteTia.GetSavedLeagueDataResult.none;
        game.OnGetLeaguesEvent += r => leagues = r;
        game.OnGetJoinLeagues += r => join = r;
        game.OnGetSavedLeagueDatas += r => saved = r;

        // All three requests go out while the server is out of reach, and each must report Fail.
        Play.Offline(() =>
        {
            game.GetLeagues("0");
            game.JoinLeagues(Active);
            game.GetLeagueDatas(Active, "0");
            Assert.True(Play.Until(() => leagues == ElteTia.GetLeagueResult.Fail
                && join == ElteTia.GetJoinLeagueResult.Fail && saved == ElteTia.GetSavedLeagueDataResult.Fail));
        });
    }
}
