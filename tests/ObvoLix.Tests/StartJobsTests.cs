/*
 * Tests the start-up jobs: guest registration and its stored id and names, the device id, the
 * server's date and time, the check for a second device, the force-update answer, and ClearData
 * starting over with a new guest.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartJobsTests
{
    [Fact]
    public void StartRegistersAGuestPlayerAtTheServer()
    {
        var game = Play.NewGame();
        string pid = Play.Registered(game);

        // A guest's username is "player_" plus its id, and the id is stored in the pid file.
        Assert.Equal("player_" + pid, Play.Server.Find(pid).Username);
        Assert.Equal(pid, Play.Func.readFile("dt", "pid15.arp"));
        Assert.Equal("1.6.1", game.GetObvoLixVersion());
    }

    [Fact]
    public void TheGuestsNamesPhoneAndDeviceIdAreKnown()
    {
        var game = Play.NewGame();
        string pid = Play.Registered(game);
        game.GetUserName();

        // Each call asks the server again until the name is stored, so the test waits for the file.
        Assert.True(Play.Until(() => Play.Func.readFile("dt", "un15.arp") != ""));
        Assert.Equal("player_" + pid, game.GetUserName());
        Assert.Equal("player_" + pid, game.GetNickName());
        Assert.Equal("none", game.GetPhoneNo());
        // Decrypting the device id gives these five SystemInfo values joined together in this
        // order.
        Assert.Equal(CryptoHelperClSln.CryptoHelper.Decrypt(game.GetDeviceUniqueId()),
            SystemInfo.deviceUniqueIdentifier + SystemInfo.deviceName + SystemInfo.deviceModel + SystemInfo.graphicsDeviceID + SystemInfo.deviceType);
        Assert.False(game.CheckLogin());
    }

    [Fact]
    public void GetDateAndGetTimeGiveTheServersClock()
    {
        var game = Play.NewGame();
        ElteTia.GetDateResults date = ElteTia.GetDateResults.none;
        ElteTia.GetTimeResults time = ElteTia.GetTimeResults.none;
        game.OnGetDateEvent += r => date = r;
        game.OnGetTimeEvent += r => time = r;
        game.GetDate();
        game.GetTime();

        Assert.True(Play.Until(() => date == ElteTia.GetDateResults.success && time == ElteTia.GetTimeResults.success));
        // curDate is in yyyy-MM-dd form and must equal today's local date.
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), game.curDate);
        Assert.True(TimeSpan.TryParse(game.curTime, out _));
    }

    [Fact]
    public void CheckMultiUserSeesASecondDeviceOfTheSamePlayer()
    {
        var game = Play.NewGame();
        Play.Registered(game);
        // The result starts at NotInitialized, so the wait needs a real ok.
        ElteTia.MultiUserResult result = ElteTia.MultiUserResult.NotInitialized;
        game.OnMultiUserEvent += r => result = r;
        game.CheckMultiUser();
        Assert.True(Play.Until(() => result == ElteTia.MultiUserResult.ok));

        string first = SystemInfo.deviceUniqueIdentifier;
        // A different device id makes the same player look like a second device; finally puts the
        // real id back so other tests are not affected.
        SystemInfo.deviceUniqueIdentifier = "second-device";
        try
        {
            game.CheckMultiUser();
            Assert.True(Play.Until(() => result == ElteTia.MultiUserResult.anotherOne));
        }
        finally
        {
            SystemInfo.deviceUniqueIdentifier = first;
        }
    }

    [Fact]
    public void ForceUpdateGivesTheServersLatestVersionAndLink()
    {
        var game = Play.NewGame();
        ElteTia.ForceUpdateResult result = ElteTia.ForceUpdateResult.none;
        game.OnForceUpdateEvent += r => result = r;
        game.ForceUpdate();

        Assert.True(Play.Until(() => result == ElteTia.ForceUpdateResult.success));
        // Both values must equal the ones set in the server's settings.
        Assert.Equal(Play.Server.Settings["ForceUpdate:Version"], game.GetServerLastVersion());
        Assert.Equal(Play.Server.Settings["ForceUpdate:Link"], game.GetDownloadLink());
    }

    [Fact]
    public void ClearDataRemovesThePlayersDataAndRegistersANewGuest()
    {
        var game = Play.NewGame();
        string pid = Play.Registered(game);
        game.SetData("coins", "5", ElteTia.SyncType.Sync);
        // ClearData removes the local value and its upload mark, then a new guest is registered.
        game.ClearData();

        Assert.Equal("none", game.GetData("coins"));
        Assert.DoesNotContain("coins", Play.Func.readFile(Play.Func.FolderPathMe, "dtN1515.arp"));
        // The wait needs a non-empty id that differs from the old one, which shows a new guest was
        // registered.
        Assert.True(Play.Until(() => game.GetUserId() != "" && game.GetUserId() != pid));
    }
}
