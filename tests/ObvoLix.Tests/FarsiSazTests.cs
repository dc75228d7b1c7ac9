using System.Linq;
using Xunit;

public class FarsiSazTests
{
    [Fact]
    public void MakeMePersianJoinsTheLetterFormsAndReversesThem()
    {
        // س initial, ل medial, ا final; ا does not join forward, so م stands alone.
        Assert.Equal(" \u0645\uFE8E\uFEE0\uFEB3 ", FarsiSaz.MakeMePersian("سلام"));
    }

    [Fact]
    public void MakeMePersianKeepsEveryTrailingMark()
    {
        Assert.Equal(" !!\u0645\uFE8E\uFEE0\uFEB3 ", FarsiSaz.MakeMePersian("سلام!!"));
    }

    [Fact]
    public void MakeMePersianBreaksTheJoinAtAZeroWidthNonJoiner()
    {
        // The letter after the non-joiner takes its initial form: خ is \uFEA7, not the medial \uFEA8.
        Assert.Equal(" \uFEE2\uFEEB\uFE8D\uFEEE\uFEA7\u200C\uFEF4\uFEE3 ", FarsiSaz.MakeMePersian("می\u200Cخواهم"));
    }

    [Fact]
    public void MakeMePersianMatnWrapsBeforeTheCountIsReached()
    {
        Play.NewGame();
        string[] lines = FarsiSaz.MakeMePersianMatn("abc defgh ij", 10).Split('\n');

        Assert.Equal(new[] { "abc", "ij defgh", "" }, lines.Select(l => l.Trim()).ToArray());
    }
}
