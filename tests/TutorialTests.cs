using Xunit;

/// <summary>The tutorial's boxes, each once, the game paused while one shows, its prefs.</summary>
public class TutorialTests
{
    static bool Shown(GameRun game, string box) => game.Run("text tutorial/" + box).Contains("(shown)");
    static float Time(GameRun game) => (float)game.Static("UnityEngine.Time", "timeScale");

    [Fact]
    public void TheTutorialShowsItsBoxesPausedAndTheFirstDeathReloads()
    {
        using var game = new GameRun();
        game.Run("wait 3");
        Assert.True(Shown(game, "Intro"));
        Assert.Equal(0f, Time(game));

        game.Run("tap");   // closes the intro and launches the sun: the controls box
        Assert.False(Shown(game, "Intro"));
        Assert.True(Shown(game, "Controls"));
        game.Run("wait 1.2", "tap");
        Assert.False(Shown(game, "Controls"));
        Assert.Equal(1f, Time(game));

        game.Run("hit Block side", "wait 2");
        Assert.True(Shown(game, "FirstDeath"));
        Assert.Equal(0f, Time(game));
        dynamic gc = game.Component("GameController", "GameController");
        Assert.True(gc.isReady);
        game.Run("wait 1.2", "tap");
        Assert.False(Shown(game, "FirstDeath"));
        Assert.False(gc.isReady);   // the reload is under way
        game.Run("wait 6");
        Assert.True(gc.isReady && gc.sun.alive && !gc.gameon);
        Assert.Contains("\"2/3\"", game.Run("text Suns"));
        Assert.Empty(game.Errors);
    }

    // After a reload the same hints do not come back: no controls box at the next launch, and the
    // second death reloads without a box.
    [Fact]
    public void EachHintShowsOnce()
    {
        using var game = new GameRun();
        game.Run("wait 3", "tap", "wait 1.2", "tap", "hit Block side", "wait 2.2", "tap", "wait 6");
        game.Run("tap");
        Assert.False(Shown(game, "Controls"));
        Assert.Equal(1f, Time(game));

        game.Run("hit Block side", "wait 2");
        Assert.False(Shown(game, "FirstDeath"));
        dynamic gc = game.Component("GameController", "GameController");
        Assert.False(gc.isReady);   // reloading on its own
        game.Run("wait 7");
        Assert.True(gc.isReady);
        Assert.Contains("\"1/3\"", game.Run("text Suns"));
    }

    // The power flame hint shows at the first conveyor and is saved as done (1); a saved 0 is not done.
    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void ThePowerFlameHintIsSavedOnceShown(int saved, bool shows)
    {
        using var game = new GameRun(GameRun.Saved("i tuto_powerFlameDone " + saved));
        game.Run("wait 3", "tap", "wait 1.2", "tap", "hit Conveyor");
        Assert.Equal(shows, Shown(game, "PowerFlame"));
        Assert.Equal(1, game.PrefInt("tuto_powerFlameDone"));
        Assert.Equal(shows ? 0f : 1f, Time(game));
    }

    // The bird's hint comes at the first fuel, after the box that is up, even though the game's
    // controls box was seen at the launch; it is saved as done and does not come again.
    [Fact]
    public void TheBirdControlHintShowsAtTheFirstFuel()
    {
        using var game = new GameRun();
        game.Run("wait 3", "tap", "wait 1.2", "tap", "hit Conveyor", "hit LightCube");
        Assert.Equal(1, game.PrefInt("tuto_birdControlDone"));
        for (int i = 0; i < 3 && !Shown(game, "BirdControl"); i++)
            game.Run("wait 1.2", "tap", "wait 1.5");   // closes the box in front
        Assert.True(Shown(game, "BirdControl"));

        game.Run("wait 1", "tap");
        Assert.False(Shown(game, "BirdControl"));
        game.Run("hit LightCube", "wait 1.5");
        Assert.False(Shown(game, "BirdControl"));
    }

    // Past checkpoint 0 the tutorial is off: the first fuel leaves the hint for a replay from 0.
    [Fact]
    public void TheBirdControlHintIsNotSpentWhileTheTutorialIsOff()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 5", "i TargetLevel 5"));
        game.Run("wait 3", "tap", "hit LightCube");
        Assert.False(game.Component("tutorial", "Tutorial").birdControlDone);
        Assert.Equal(0, game.PrefInt("tuto_birdControlDone"));
    }

    // The options menu opened over a box closes it; Continu goes back to the running game.
    [Fact]
    public void TheMenuClosesTheBoxThatIsUp()
    {
        using var game = new GameRun();
        game.Run("wait 3", "tap", "click FlagButton");
        Assert.False(Shown(game, "Controls"));
        game.Run("click /Canvas/DeleteProgression/Continu", "wait 1");
        Assert.Equal(1f, Time(game));
        Assert.False(game.Component("tutorial", "Tutorial").IsCurrentShowingSlide());
    }

    [Fact]
    public void ThePublishedVariantShowsItsOwnBoxes()
    {
        using var game = new GameRun(null, "dorsalio");
        game.Run("wait 3");
        Assert.True(Shown(game, "Client/Intro"));
        Assert.False(Shown(game, "Intro"));
    }
}
