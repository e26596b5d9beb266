/*
 * The app's first screen is the main menu with its tickets text and ten buttons, still unchanged
 * after a second, and nothing written to the output contains Exception.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheStartShowsTheMainMenuWithItsButtons()
    {
        string menu = "[MenuView]\n  txtTickets = \n  buttons: btnPlay btnMore btnExit btnRate btnShare btnRank btnLevel btnSet btnGetFree btnGame1\n";
        // Carriage returns are removed so the comparison only sees \n line ends.
        Assert.Equal(menu, Screen().Replace("\r", ""));
        Run("wait 1");
        Assert.Equal(menu, Screen().Replace("\r", ""));
        Assert.DoesNotContain("Exception", output.ToString());
    }
}
