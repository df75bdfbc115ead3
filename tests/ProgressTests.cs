/*
 * Checks what lasts beyond one session: suns that come back over time, the options menu, and prefs
 * read back at the next start. Several tests run two GameRun instances on one prefs file, the
 * second standing for the next launch. Time away is made by moving the saved or the controller's
 * private lastPlayTs clock back by hand. Countdown, Time and Shown read the restore countdown, the
 * time scale and the host's shown marker.
 */
using System;
using System.Globalization;
using System.Reflection;
using Xunit;

/// <summary>Progress: suns that come back, the options menu and what is kept between runs.</summary>
public class ProgressTests
{
    /// <summary>
    /// Seconds left until the next sun comes back.
    /// </summary>
    static float Countdown(GameRun game) => game.Component("GameController", "GameController").lifeRestoreTimeCurrent;
    /// <summary>
    /// 0 while the game is paused, 1 while it runs.
    /// </summary>
    static float Time(GameRun game) => (float)game.Static("UnityEngine.Time", "timeScale");
    /// <summary>
    /// The host prints "(shown)" after an active object's text and "(hidden)" otherwise.
    /// </summary>
    static bool Shown(GameRun game, string path) => game.Run("text " + path).Contains("(shown)");

    [Fact]
    public void PlayedProgressIsThereAtTheNextStart()
    {
        string prefs;
        // A fresh prefs path, as on a first install.
        using (var first = new GameRun())
        {
            prefs = first.Prefs;
            // From a fresh start these steps reach the first flag; quit ends the session before
            // FlagCount is read.
            first.Run("wait 3", "tap", "wait 1.2", "tap", "hit Block", "hit Block", "hit Flag", "wait 6", "quit");
            Assert.Equal(1, first.PrefInt("FlagCount"));
        }
        // The second run reads the same prefs file, as the next launch would.
        using var next = new GameRun(prefs);
        next.Run("wait 6");
        Assert.Contains("FlagProgression: \"1\" (shown)", next.Run("text FlagProgression"));
        Assert.Equal(1, next.Component("GameController", "GameController").currentLevel);
        // The intro tutorial must not show again once progress exists.
        Assert.False(Shown(next, "tutorial/Intro"));
        Assert.Empty(next.Errors);
    }

    [Fact]
    public void SunsComeBackWithTimeAndAreSavedAndReadBack()
    {
        // One sun, ten seconds until the next, checkpoint 0.
        using var game = new GameRun(GameRun.Saved("i lives 1", "f lifeRestoreTimeCurrent 10", "i TargetLevel 0"));
        game.Run("wait 3");
        Assert.Contains("\"1/3\"", game.Run("text Suns"));
        // Twelve seconds in all pass the ten-second countdown, so a second sun comes.
        game.Run("wait 9");
        Assert.Contains("\"2/3\"", game.Run("text Suns"));

        // The pause saves lives 2 and the new countdown. 17 s have passed in all, 7 beyond the
        // first sun, so 600 − 7 = 593, within 590 to 596.
        game.Run("wait 5", "pause");
        Assert.Equal(2, game.PrefInt("lives"));
        Assert.InRange((float)game.Static("UnityEngine.PlayerPrefs", "GetFloat", "lifeRestoreTimeCurrent", 0f), 590f, 596f);
        // lastPlayTs must be saved so that the next start can count the time away.
        Assert.NotEqual("", game.Static("UnityEngine.PlayerPrefs", "GetString", "lastPlayTs", ""));

        using var next = new GameRun(game.Prefs);
        next.Run("wait 3");
        Assert.Contains("\"2/3\"", next.Run("text Suns"));
        // The next start reads the saved countdown back, a few more seconds gone.
        Assert.InRange(Countdown(next), 588f, 596f);
        Assert.Empty(next.Errors);
    }

    // Time away from the game counts at the next start: whole restore times give suns (up to the
    // maximum), the rest shortens the countdown. 600 s a sun.
    [Theory]
    [InlineData(50, "1/3", 50f)]     // less than the countdown left: no sun
    [InlineData(1250, "3/3", 50f)]   // 100 + 600 + 550: two suns, 550 s into the next
    [InlineData(5000, "3/3", 500f)]  // many: capped at the maximum
    [InlineData(100000, "3/3", 300f)] // more restore times than a small count holds
    public void TimeAwayGivesSunsAtTheStart(int awaySeconds, string suns, float countdown)
    {
        string now;   // the game's own clock, as a session that went to the background now saved it
        // The earlier session only starts and pauses, so lastPlayTs holds the game's clock as a
        // pause saves it.
        using (var earlier = new GameRun())
        {
            earlier.Run("wait 3", "pause");
            now = (string)earlier.Static("UnityEngine.PlayerPrefs", "GetString", "lastPlayTs", "");
        }
        // "R" keeps the shifted double exact. Traces: 50 s leaves 100 − 50 = 50; 5000 is 100 + 8 ×
        // 600 + 100, capped at 3 suns with a countdown of 600 − 100 = 500; 100000 is 100 + 166 ×
        // 600 + 300, giving 300.
        using var game = new GameRun(GameRun.Saved("i lives 1", "f lifeRestoreTimeCurrent 100",
            "s lastPlayTs " + (double.Parse(now) - awaySeconds).ToString("R")));
        game.Run("wait 3");
        Assert.Contains("\"" + suns + "\"", game.Run("text Suns"));
        // The window allows for the three-second wait plus one second of slack.
        Assert.InRange(Countdown(game), countdown - 4, countdown + 1);
    }

    [Fact]
    public void TimeInTheBackgroundGivesSunsOnResume()
    {
        using var game = new GameRun(GameRun.Saved("i lives 1", "f lifeRestoreTimeCurrent 300"));
        game.Run("wait 3", "pause");
        // Read after the pause, as the base for the check after resume.
        float left = Countdown(game);
        object gc = game.Component("GameController", "GameController");
        // The running controller keeps its own clock privately, so it is moved back 700 s through
        // reflection for resume to see.
        FieldInfo lastPlay = gc.GetType().GetField("lastPlayTs", BindingFlags.NonPublic | BindingFlags.Instance);
        lastPlay.SetValue(gc, (double)lastPlay.GetValue(gc) - 700);   // the app stayed 700 s in the background

        game.Run("resume");
        Assert.Contains("\"2/3\"", game.Run("text Suns"));
        // With 700 s away, one sun comes and the countdown must end 100 s below where it stood,
        // within a second.
        Assert.InRange(Countdown(game), left - 100 - 1, left - 100 + 1);
        game.Run("resume"); // a second unpause counts the same time away once only
        Assert.Contains("\"2/3\"", game.Run("text Suns"));
    }

    [Fact]
    public void TheOptionsMenuPausesAndContinuResumes()
    {
        using var game = new GameRun();
        // From a fresh start these steps begin play before the menu opens.
        game.Run("wait 3", "tap", "wait 1.2", "tap", "wait 0.5", "click FlagButton");
        Assert.True(Shown(game, "/Canvas/DeleteProgression/Continu/Text"));
        // Opening the menu stops time.
        Assert.Equal(0f, Time(game));

        game.Run("click /Canvas/DeleteProgression/Continu");
        Assert.False(Shown(game, "/Canvas/DeleteProgression/Continu/Text"));
        Assert.Equal(1f, Time(game));
        // Play resumes with time at 1 and the progression text back in view.
        Assert.True(Shown(game, "FlagProgression"));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void TheChosenCheckpointIsSavedAndTheGameReloadsThere()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 2", "i TargetLevel 2"));
        game.Run("wait 4", "click FlagButton");
        // The choice starts at the saved target, 2.
        Assert.Contains("\"2\"", game.Run("text CheckpointNumber"));

        // One left arrow picks 1; Replay saves it and the six-second wait covers the reload.
        game.Run("click Replay/ButtonLeft", "click /Canvas/DeleteProgression/Replay", "wait 6");
        Assert.Equal(1, game.PrefInt("TargetLevel"));
        Assert.Equal(1, game.Component("GameController", "GameController").currentLevel);
        Assert.Contains("FlagProgression: \"1/2\" (shown)", game.Run("text FlagProgression"));
        Assert.Empty(game.Errors);
    }

    // The arrows stop at 0 and at FlagCount and turn gray there; a saved TargetLevel above
    // FlagCount is brought back at the start.
    [Fact]
    public void TheCheckpointChoiceStaysWithinZeroAndFlagCount()
    {
        using var game = new GameRun(GameRun.Saved("i FlagCount 2", "i TargetLevel 5"));
        game.Run("wait 4");
        Assert.Equal(2, game.PrefInt("TargetLevel"));
        // At FlagCount the right arrow can go no higher, so the number stays 2 and that arrow
        // turns gray.
        game.Run("click FlagButton", "click Replay/ButtonRight");
        dynamic gc = game.Component("GameController", "GameController");
        dynamic left = game.Component("Replay/ButtonLeft", "UnityEngine.UI.Image");
        dynamic right = game.Component("Replay/ButtonRight", "UnityEngine.UI.Image");
        Assert.Contains("\"2\"", game.Run("text CheckpointNumber"));
        Assert.True(right.color == gc.GrayArrowColor && left.color == gc.ActiveArrowColor);

        game.Run("click Replay/ButtonLeft");
        // At 1 neither limit is reached, so both arrows are active.
        Assert.True(right.color == gc.ActiveArrowColor && left.color == gc.ActiveArrowColor);

        // Two more left clicks reach 0, and the left arrow grays.
        game.Run("click Replay/ButtonLeft", "click Replay/ButtonLeft");
        Assert.Contains("\"0\"", game.Run("text CheckpointNumber"));
        Assert.True(right.color == gc.ActiveArrowColor && left.color == gc.GrayArrowColor);
    }

    [Fact]
    public void DeletingProgressionKeepsPurchasesLivesAndAudio()
    {
        // Saved progress, stats, purchases, lives and a music setting.
        using var game = new GameRun(GameRun.Saved("i FlagCount 3", "i TargetLevel 3", "i rateDone 1", "i flagTouchedCount 3",
            "i tuto_powerFlameDone 1", "i BlockTouchCount 40", "i iapPurchasedLevels 2", "i lives 2", "i MusicOff 2",
            "f lifeRestoreTimeCurrent 600"));
        game.Run("wait 4", "click FlagButton", "click DeleteProg");
        // These six progress and stats keys must be gone after the delete, not just set to zero.
        foreach (string key in new[] { "FlagCount", "TargetLevel", "rateDone", "flagTouchedCount", "tuto_powerFlameDone", "BlockTouchCount" })
            Assert.False((bool)game.Static("UnityEngine.PlayerPrefs", "HasKey", key), key);
        // Purchases, suns and the audio choice survive the delete.
        Assert.Equal(2, game.PrefInt("iapPurchasedLevels"));
        Assert.Equal(2, game.PrefInt("lives"));
        Assert.Equal(2, game.PrefInt("MusicOff"));
        Assert.Contains("\"0\"", game.Run("text FlagProgression"));

        game.Run("wait 6");   // the reload, then the intro once the scene is ready
        Assert.True(Shown(game, "tutorial/Intro"));
        // The tutorial starts again, as for a new player.
        Assert.True(game.Component("tutorial", "Tutorial").isEnabled);
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void MusicAndSoundsOffAreSavedAndAppliedAtTheNextStart()
    {
        using var game = new GameRun();
        // The menu's music and sound buttons are each clicked once, turning both off.
        game.Run("wait 3", "tap", "click FlagButton", "click Music/ButtonMusic", "click Sounds/ButtonSounds", "wait 0.5");
        AssertAudio(game, off: true);
        game.Run("quit");
        // 2 means off and 1 means on, as the second session's check shows.
        Assert.Equal(2, game.PrefInt("MusicOff"));
        Assert.Equal(2, game.PrefInt("SoundOff"));

        using var next = new GameRun(game.Prefs);
        next.Run("wait 3", "tap", "click FlagButton");
        // The next launch must start muted, with the off sprites, before anything is clicked.
        AssertAudio(next, off: true);
        next.Run("click Music/ButtonMusic", "click Sounds/ButtonSounds");
        AssertAudio(next, off: false);
        next.Run("quit");
        Assert.Equal(1, next.PrefInt("MusicOff"));
        Assert.Equal(1, next.PrefInt("SoundOff"));
        Assert.Empty(next.Errors);
    }

    /// <summary>
    /// Checks both audio flags, that the background music plays only when on, and that both menu
    /// buttons show the matching sprite.
    /// </summary>
    static void AssertAudio(GameRun game, bool off)
    {
        dynamic audio = game.Component("AudioPlayer", "AudioManage");
        Assert.Equal(off, (bool)audio.MusicOff);
        Assert.Equal(off, (bool)audio.SoundOff);
        Assert.Equal(!off, (bool)audio.MusicBG.isPlaying);
        string sprite = off ? "SoundOff" : "SoundOn";
        Assert.Equal(sprite, (string)game.Component("/Canvas/DeleteProgression/Music/ButtonMusic", "UnityEngine.UI.Image").sprite.name);
        Assert.Equal(sprite, (string)game.Component("/Canvas/DeleteProgression/Sounds/ButtonSounds", "UnityEngine.UI.Image").sprite.name);
    }
}
