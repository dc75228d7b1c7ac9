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
    public void MakeMePersianMatnWrapsBeforeTheCountIsReached()
    {
        Play.NewGame();
        string[] lines = FarsiSaz.MakeMePersianMatn("abc defgh ij", 10).Split('\n');

        Assert.Equal(new[] { "abc", "ij defgh", "" }, lines.Select(l => l.Trim()).ToArray());
    }
}
