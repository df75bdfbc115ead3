/*
 * Starts a game run, closes the intro with a tap, then checks that the sun and flag counters are
 * shown and that a block lies more than one unit ahead of the sun, with no errors logged.
 */
using System.Globalization;
using System.Text.RegularExpressions;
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

        // blocks are placed ahead of the sun
        float sunX = game.Component("CircleSun", "Sun").transform.position.x;
        Match hit = Regex.Match(game.Run("hit Block"), @"hit Block\(Clone\) at \(([-\d.]+),");
        Assert.True(hit.Success);
        // The invariant culture makes the captured x parse with a dot separator under any system
        // locale.
        Assert.True(float.Parse(hit.Groups[1].Value, CultureInfo.InvariantCulture) > sunX + 1);
        Assert.Empty(game.Errors);
    }
}
