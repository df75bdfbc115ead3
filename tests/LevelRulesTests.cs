/*
 * Checks the rules that level layout and the sun's survival rest on. Each test writes a prefs file
 * as a saved session would, starts a fresh game from it and drives it with host commands such as
 * wait, tap, hit and quit. It then reads live components and saved prefs back. Game objects live
 * in the run's own load context, so their members are reached through dynamic and cast to plain
 * types before comparing. Clones and FlagText come from PlayTests.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static PlayTests;

/// <summary>The rules that levels, checkpoints, contacts and powers rest on (GameStory, BlockMachine,
/// GameController's level logic, Sun).</summary>
public class LevelRulesTests
{
    [Fact]
    public void TheStoryLaysEveryPooledTypeAndOnlyThoseOneLevelPerEntry()
    {
        // The three-second wait lets the scene set up before the pool and the story are read.
        using var game = new GameRun(GameRun.Saved("i FlagCount 1", "i TargetLevel 1"));
        game.Run("wait 3");
        // The pool's keys are type names, sorted so the comparison does not depend on dictionary
        // order.
        var pooled = ((IEnumerable<string>)game.Component("BlockPool", "BlockPool").poolLinks.Keys).OrderBy(t => t);
        var story = ((object[])game.Static("GameStory", "gameStoryFull")).Cast<dynamic>().ToList();
        // Every type named by any level, in its blocks or its floating objects, with duplicates
        // removed.
        var named = story.SelectMany(l => ((IEnumerable<dynamic>)l.blocks).Concat((IEnumerable<dynamic>)l.floatings))
            .Select(r => (string)r.type).Distinct().OrderBy(t => t);

        // Both sides are sorted distinct names, so equality means no pooled type goes unused and
        // no story entry names a type the pool lacks.
        Assert.Equal(pooled, named);
        int skies = game.Component("GameController", "AmbianceController").overMistColors.Length;
        // Each story entry must have no extension and a sky index below the number of over-mist
        // colour sets.
        Assert.All(story, l => Assert.True(l.levelExtends == 0 && l.envId < skies));
    }

    [Theory]
    [InlineData(12, 12, "LastLevelStoryId", 3)]  // at the last checkpoint: the level drawn there before
    [InlineData(12, 9, "LastPlayedStoryId", 4)]  // replaying an earlier one: the level drawn for it before
    [InlineData(9, 9, "LastLevelStoryId", -1)]   // first time there: drawn, then kept
    public void PastTheStoryALevelIsDrawnOnceAndKeptForRetries(int flags, int target, string key, int saved)
    {
        // The third entry saves the story id under test; -1 means none has been drawn under that
        // key yet, as the third case's comment says.
        using var game = new GameRun(GameRun.Saved("i FlagCount " + flags, "i TargetLevel " + target, "i " + key + " " + saved));
        game.Run("wait 3", "tap");
        var gc = game.Component("GameController", "GameController");
        int story = gc.GetCurrentStory();
        // With a saved id the range collapses to it, e.g. 3 gives InRange(story, 3, 3); with -1
        // any story from 1 to 7 passes.
        Assert.InRange(story, saved < 0 ? 1 : saved, saved < 0 ? 7 : saved);

        // A side hit on a block kills the sun, the ten-second wait covers the restart, and quit
        // comes before the pref is read back.
        game.Run("hit Block side", "wait 10", "quit");
        // The retry must reuse the drawn story, and the same id must be stored under the tested
        // key.
        Assert.Equal(story, (int)gc.GetCurrentStory());
        Assert.Equal(story, game.PrefInt(key));
    }

    [Fact]
    public void AReplayedCheckpointKeepsTheFlagCountAndAFlagWithoutAGhostDoesNotCount()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 3", "i TargetLevel 1"));
        // FlagCount 3 with TargetLevel 1 replays checkpoint 1 of 3; the block's ghost makes the
        // flag count, so the target moves to 2 while FlagCount stays 3.
        game.Run("wait 3", "tap", "hit Block", "hit Flag", "wait 6");
        Assert.Equal(2, game.PrefInt("TargetLevel"));
        Assert.Equal(3, game.PrefInt("FlagCount"));
        // While replaying below the highest checkpoint, the progression reads target over count.
        Assert.Contains("FlagProgression: \"2/3\"", game.Run("text FlagProgression"));

        // No new block hit means no ghost, so this flag logs no checkpoint and the target stays at
        // 2.
        Assert.DoesNotContain("ActivateCheckpoint", game.Run("hit Flag", "wait 6")); // Points are 0 again
        Assert.Equal(2, game.PrefInt("TargetLevel"));
        Assert.Contains("FlagProgression: \"2/3\"", game.Run("text FlagProgression"));
    }

    [Fact]
    public void ACheckpointComesAfterTheLevelsOwnLength()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 2", "i TargetLevel 2")); // level 2: 8 km, level 3: 10 km
        game.Run("wait 3", "tap");
        // Min takes the nearest flag labelled "3"; it must lie between x 80 and 100.
        float first = Clones(game, "Flag").Where(f => FlagText(game, f) == "3").Min(f => (float)f.transform.position.x);
        Assert.InRange(first, 80f, 100f);

        game.Run("hit Block", "hit Flag", "wait 6");
        float next = Clones(game, "Flag").Where(f => FlagText(game, f) == "4").Min(f => (float)f.transform.position.x);
        // After the checkpoint the next flag, "4", must lie 100 to 120 beyond the first, so the
        // gap follows level 3's length, not level 2's.
        Assert.InRange(next - first, 100f, 120f);
    }

    [Fact]
    public void ASawsCircleSitsAtItsMainsHeight()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 4", "i TargetLevel 4"));
        game.Run("wait 3", "tap");
        // For every active saw clone, the Circle child's world y must equal the Main child's to
        // three decimal places.
        Assert.All(Clones(game, "SawBlock"), s => Assert.Equal((float)s.transform.Find("Main").position.y, (float)s.transform.Find("Circle").position.y, 3));
    }

    [Fact]
    public void OnlyADeadlyContactKillsAndASunIsLostOnce()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 5", "i TargetLevel 5"));
        game.Run("wait 3", "tap", "hit Block");
        Assert.True(game.Component("CircleSun", "Sun").alive); // on top of a solid block

        game.Run("hit Lava");
        // Lava kills at once, unlike the solid block just hit.
        Assert.False(game.Component("CircleSun", "Sun").alive);
        game.Run("hit /StarDust/Floor", "wait 10");
        // The sun touched both lava and the floor, yet only one sun is lost: 3 becomes 2.
        Assert.Contains("Suns: \"2/3\"", game.Run("text Suns"));
    }

    [Fact]
    public void ARestartClearsFuelAndTheWaitingBackAndControlNeedsFuel()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 5", "i TargetLevel 5"));
        // The light cube gives control fuel and the two backs fill the active slot and the
        // reserve; then the floor kills the sun and the wait covers the restart.
        game.Run("wait 3", "tap", "hit LightCube", "hit Back", "hit Back", "hit /StarDust/Floor", "wait 10");
        var sun = game.Component("CircleSun", "Sun");

        Assert.Equal(0f, (float)sun.currentControlTime);
        Assert.False(sun.BackReserveOn);
        // -2000 is where the back button sits without a reserve;
        // PowersShowOnTheSunTheirButtonsAndSounds checks the opposite.
        Assert.Equal(-2000f, (float)game.Component("/Canvas/BackButton", "BackButton").transform.localPosition.x);
        // The host answers "no active object" because the control button is hidden without fuel.
        Assert.Contains("no active object", game.Run("click /Canvas/ControlButton"));
        game.Run("tap", "click Bird");
        // After the restart, a tap and a click on the bird must not give control back.
        Assert.False(sun.controlled);
        Assert.Empty(game.Errors);
    }
}
