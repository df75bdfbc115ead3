/*
 * Plays single scenarios through the host's commands and checks what results: shown texts, saved
 * prefs, static stats and component state read dynamically from the run's own load context. Each
 * test starts from a saved checkpoint and ends by asserting that the engine logged no errors.
 * Clones and FlagText are shared with LevelRulesTests, to find the laid level objects and read a
 * flag's label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>Launch, bounces, levels, checkpoints, powers and death, each played through the host's commands.</summary>
public class PlayTests
{
    /// <summary>The live objects the level generator took out of the pool under this type.</summary>
    internal static List<dynamic> Clones(GameRun game, string type = "") =>
        ((IEnumerable<object>)game.Static("UnityEngine.Engine", "Objects")).Cast<dynamic>()
            .Where(g => g.activeInHierarchy && ((string)g.name).EndsWith(type + "(Clone)")).ToList();

    /// <summary>
    /// The label is the Text found by following first children twice. It is looked up by the run's
    /// own Text type, because the test's UnityEngine.UI.Text comes from another load context.
    /// </summary>
    internal static string FlagText(GameRun game, dynamic flag) =>
        flag.transform.GetChild(0).GetChild(0).gameObject.GetComponent(game.Type("UnityEngine.UI.Text")).text;

    [Fact]
    public void TapLaunchesTheSunButNotWhileTheMenuIsOpen()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 1", "i TargetLevel 1"));
        // FlagButton opens the menu first, so the tap that follows must not launch.
        game.Run("wait 3", "click FlagButton", "tap");
        var gc = game.Component("GameController", "GameController");
        var sun = game.Component("CircleSun", "Sun");
        Assert.False(gc.gameon);
        // A kinematic rigidbody means the sun is still held at its start.
        Assert.True(sun.rb.isKinematic);

        // Continu closes the menu; only then does a tap start the game and free the sun.
        game.Run("click /Canvas/DeleteProgression/Continu", "tap");
        Assert.True(gc.gameon);
        Assert.False(sun.rb.isKinematic);
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void BouncesAreCountedBlocksReactAndGhostsArePoints()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 1", "i TargetLevel 1"));
        game.Run("wait 3", "tap", "hit Block", "hit Bank"); // the first Block ahead is black, with a ghost

        Assert.Contains("Points: \"1\" (shown)", game.Run("text Points"));
        // Both hits count as bounces, while the ghost on the black block gives the single point.
        Assert.Contains("Bounces: \"2\" (shown)", game.Run("text Bounces"));
        // The static stat counts the same two touches as the shown text.
        Assert.Equal(2, (int)game.Static("Stats", "blockTouchCount"));
        // At least one bank clone's drawing animator must be in its "Bank" state after the hit.
        Assert.Contains(Clones(game, "Bank"), b =>
            (string)b.transform.Find("Drawings").gameObject.GetComponent(game.Type("UnityEngine.Animator")).currentState == "Bank");
        game.Run("wait 0.1"); // the camera keeps up with the sun, without overshooting it
        // The camera must stay within one unit of the sun either way.
        Assert.InRange((float)game.Component("MainCamera", "MainCamera").transform.position.x - (float)game.Component("CircleSun", "Sun").transform.position.x, -1f, 1f);
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void LevelsAreLaidAheadWithAFlagAndRecycledBehind()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 2", "i TargetLevel 2"));
        game.Run("wait 3", "tap");
        var bm = game.Component("BlockMachine", "BlockMachine");
        var ambiance = game.Component("GameController", "AmbianceController");

        // level 2: its sky, its death floor (top at 0.8), its blocks up to the window's end, a flag "3"
        Assert.Equal(ambiance.overMistColors[2].TopColor1, game.Component("SkyOver", "UnityEngine.SpriteRenderer").material.GetColor("_Color1"));
        Assert.Equal(-1.2f, (float)game.Component("/StarDust/Floor", "DeathFloor").transform.position.y, 3);
        Assert.NotEmpty(Clones(game, "Dome"));
        // A clone within 10 units of the window's end shows that the generator has filled ahead.
        Assert.Contains(Clones(game), b => (float)b.transform.position.x > (float)bm.blockEndUpdate.x - 10);
        Assert.Contains(Clones(game, "Flag"), f => FlagText(game, f) == "3");

        for (int i = 0; i < 5; i++)
            game.Run("hit Flag", "wait 0.1"); // no ghost caught: the flags don't count, the sun goes on
        // After five flags the window's start is past x 100, no active clone is more than 10 units
        // behind it, and clones still reach the end, so the ones behind were deactivated.
        Assert.True((float)bm.blockStartUpdate.x > 100f);
        Assert.DoesNotContain(Clones(game), b => (float)b.transform.position.x < (float)bm.blockStartUpdate.x - 10);
        Assert.Contains(Clones(game), b => (float)b.transform.position.x > (float)bm.blockEndUpdate.x - 10);
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void ACheckpointIsSavedCountedAndTheNextLevelComes()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 1", "i TargetLevel 1"));
        game.Run("wait 3", "tap", "hit Block");
        // The checkpoint event reports level 2, reached from checkpoint 1 after the block's ghost.
        Assert.Contains("Analytics event ActivateCheckpoint: Level number=2", game.Run("hit Flag", "wait 6"));

        // A new checkpoint past the highest raises both FlagCount and TargetLevel, and the
        // progression then shows one number instead of "target/count".
        Assert.Equal(2, game.PrefInt("FlagCount"));
        Assert.Equal(2, game.PrefInt("TargetLevel"));
        Assert.Contains("FlagProgression: \"2\" (shown)", game.Run("text FlagProgression"));
        var gc = game.Component("GameController", "GameController");
        Assert.Equal(2, (int)gc.currentLevel);
        // The six-second wait covered the move to the next level, so hardPause must be off and the
        // death floor back at its level 2 height.
        Assert.False(gc.hardPause);
        Assert.Equal(-1.2f, (float)game.Component("/StarDust/Floor", "DeathFloor").transform.position.y, 3);
        Assert.Contains(Clones(game, "Flag"), f => FlagText(game, f) == "3");
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void PowersShowOnTheSunTheirButtonsAndSounds()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 5", "i TargetLevel 5")); // feathers, backs and light cubes
        game.Run("wait 3", "tap", "hit Feather");
        var sun = game.Component("CircleSun", "Sun");
        var sounds = game.Component("AudioPlayer", "AudioManage");
        Assert.True(sun.FeatherOn);
        // The feather sets its flag on the sun and starts its own sound.
        Assert.True(sounds.FeatherAS.isPlaying);

        game.Run("hit Back", "hit Back", "wait 5.1"); // the second back waits for the first to end
        // After 5.1 s the feather has worn off.
        Assert.False(sun.FeatherOn);
        // The second back went to the reserve, so its button leaves x -2000; clicking it uses the
        // reserve and plays the back sound.
        Assert.True(sun.BackReserveOn);
        Assert.NotEqual(-2000f, (float)game.Component("/Canvas/BackButton", "BackButton").transform.localPosition.x);
        game.Run("click /Canvas/BackButton");
        Assert.True(sun.BackOn);
        Assert.True(sounds.BackAS.isPlaying);

        game.Run("hit LightCube", "click /Canvas/ControlButton"); // one second of fuel
        Assert.True(sun.controlled);
        Assert.True(sounds.SunControlAS.isPlaying);
        game.Run("wait 1.1");
        // After 1.1 s the fuel is spent: control ends and the control button hides again.
        Assert.False(sun.controlled);
        Assert.Contains("no active object", game.Run("click /Canvas/ControlButton"));

        game.Static("UnityEngine.Engine", "SetMouseButton", true); // a held press lights the flame
        // One short wait lets the held press be read.
        game.Run("wait 0.02");
        Assert.True(sun.sunPsOn);
        Assert.True(sounds.SunFlameAS.isPlaying);
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void DyingCostsASunAndRestartsAtTheSavedCheckpoint()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 2", "i TargetLevel 2"));
        // At level 2, a block hit and then a side hit kill the sun; the ten-second wait covers the
        // restart.
        game.Run("wait 3", "tap", "hit Block", "hit Block side", "wait 10");
        var sun = game.Component("CircleSun", "Sun");

        // One sun is lost, points go back to 0, the level stays at the saved checkpoint and the
        // sun is put back at x 0, held kinematic.
        Assert.Contains("Suns: \"2/3\" (shown)", game.Run("text Suns"));
        Assert.Contains("Points: \"0\" (shown)", game.Run("text Points"));
        Assert.Equal(2, (int)game.Component("GameController", "GameController").currentLevel);
        Assert.True(sun.alive && sun.rb.isKinematic && (float)sun.transform.position.x == 0f);

        // A second death, by the floor, costs another sun: 1/3.
        game.Run("tap", "hit /StarDust/Floor", "wait 10");
        Assert.Contains("Suns: \"1/3\" (shown)", game.Run("text Suns"));
        Assert.Empty(game.Errors);
    }
}
