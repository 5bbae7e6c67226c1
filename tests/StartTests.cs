using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMainMenuAndEscapeAsksToQuit()
    {
        GameRun game = new GameRun();
        string screen = game.Screen();
        Assert.Contains("header/credits: $0", screen);
        Assert.Matches("teamName: ROOKIE\\d{4}", screen);
        Assert.Contains("pointsLabel: 0 PTS", screen);
        Assert.DoesNotContain("QUIT", screen);

        game.Do("key Escape", "wait 1");
        Assert.Contains("DO YOU WANT TO QUIT THE GAME?", game.Screen());
    }
}
