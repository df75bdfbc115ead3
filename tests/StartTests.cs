using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsWithTheLevelBuiltAndTheHud()
    {
        using var game = new GameRun();
        game.Run("wait 3", "tap");
        Assert.Contains("Suns: \"3/3\" (shown)", game.Run("text Suns"));
        Assert.Contains("FlagProgression: \"0\" (shown)", game.Run("text FlagProgression"));
        Assert.Empty(game.Errors);
    }
}
