/*
 * Tests jobs that work on the device alone, with no player registered: keeping Local and Sync
 * values, stepping through the security questions, and CheckLogin on a new game.
 */
using System.Linq;
using Xunit;

public class LocalJobsTests
{
    [Fact]
    public void SetDataKeepsLocalAndSyncValuesAndMarksOnlySyncForUpload()
    {
        var game = Play.NewGame();
        game.SetData("coins", "12", ElteTia.SyncType.Local);
        game.SetData("score", "7", ElteTia.SyncType.Sync);

        Assert.Equal("12", game.GetData("coins"));
        Assert.Equal("7", game.GetData("score"));
        Assert.Equal("none", game.GetData("missing"));
        // Sync values are recorded in "dtN1515.arp" under FolderPathMe for upload; Local values
        // never appear there.
        string marked = Play.Func.readFile(Play.Func.FolderPathMe, "dtN1515.arp");
        Assert.Contains(":scoreh", marked);
        Assert.DoesNotContain("coins", marked);
    }

    [Fact]
    public void GetSecurityQuestionStepsThroughFiveQuestionsAndWraps()
    {
        var game = Play.NewGame();
        // Six calls: the first five must differ, and the sixth wraps back to the first.
        var asked = Enumerable.Range(0, 6).Select(i => game.getSecurityQuestion()).ToList();

        Assert.Equal(5, asked.Take(5).Distinct().Count());
        Assert.Equal(asked[0], asked[5]);
        // The index of the last question given is kept under "sqqi"; after the wrap it is back at
        // 0.
        Assert.Equal("0", game.GetData("sqqi"));
    }

    [Fact]
    public void CheckLoginIsFalseForANewPlayer()
    {
        var game = Play.NewGame();
        Assert.False(game.CheckLogin());
    }
}
