using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Services: language, videos, scores, rating, shop, links and telemetry.</summary>
public class ServiceTests
{
    /// <summary>
    /// Prefs at checkpoint 1, with nothing else saved.
    /// </summary>
    static readonly string[] AtCheckpoint1 = { "i FlagCount 1", "i TargetLevel 1" };
    /// <summary>
    /// No suns left and a full ten-minute countdown, which brings up the out-of-suns video window.
    /// </summary>
    static readonly string[] OutOfSuns = { "i FlagCount 1", "i TargetLevel 1", "i lives 0", "f lifeRestoreTimeCurrent 600" };

    static float TimeScale(GameRun game) => (float)game.Static("UnityEngine.Time", "timeScale");

    [Theory]
    [InlineData("dorsalio", "zh-CN")] // the published variant on a Chinese device: no Chinese file is shipped
    [InlineData("", "fr-FR")]         // a language without a file
    [InlineData("", "en-GB")]         // the device's language has a file
    public void TextsComeFromTheLanguageFileAndAnUnknownLanguageKeepsTheDefault(string variant, string culture)
    {
        // Kept so the finally block can restore the thread's UI culture for later tests.
        var saved = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            // The variant is passed to the host's Start as its arguments.
            using var game = new GameRun(null, variant);
            // Only the variant run shows the healthy-play notice, checked before any wait.
            if (variant == "dorsalio")
                Assert.Contains("Healthy: \"Play healthy games and refuse pirated ones.", game.Run("text /Canvas/client_dorsalio/Healthy"));
            game.Run("wait 3", "tap", "click FlagButton");
            // All three cases expect the same English texts, the default for a language without a
            // file.
            Assert.Contains("Continu/Text: \"Continue\" (shown)", game.Run("text /Canvas/DeleteProgression/Continu/Text"));
            Assert.Contains("GainSun/Text: \"Watch a video: +1 sun\" (shown)", game.Run("text /Canvas/DeleteProgression/GainSun/Text"));
            Assert.Empty(game.Errors);
        }
        finally
        {
            CultureInfo.CurrentUICulture = saved;
        }
    }

    [Fact]
    public void OutOfSunsAVideoGivesASunAndClosesTheWindow()
    {
        using var game = new GameRun(GameRun.Saved(OutOfSuns));
        game.Run("wait 4"); // the fade-in over, the window pauses the game
        Assert.Contains("\"You are out of suns! Watch a short video to get +1 sun.\" (shown)", game.Run("text /Canvas/VideoPubNoChoiceIAP/Text"));
        // The window holds the game at time scale 0.
        Assert.Equal(0f, TimeScale(game));

        // Yes plays the video: the sun is granted and saved, the window closes and time runs
        // again.
        game.Run("click /Canvas/VideoPubNoChoiceIAP/Yes");
        Assert.Contains("Suns: \"1/3\"", game.Run("text Suns"));
        Assert.Contains("(hidden)", game.Run("text /Canvas/VideoPubNoChoiceIAP/Text"));
        Assert.Equal(1f, TimeScale(game));
        Assert.Equal(1, game.PrefInt("lives"));

        game.Run("click FlagButton", "click /Canvas/DeleteProgression/GainSun"); // the menu's video
        Assert.Contains("Suns: \"2/3\" (shown)", game.Run("text Suns"));
        // Null from Find shows the menu closed after its video.
        Assert.Null(game.Static("UnityEngine.GameObject", "Find", "DeleteProgression"));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void WithoutAVideoTheWindowSaysSoUntilOneIsFetched()
    {
        using var game = new GameRun(GameRun.Saved(OutOfSuns));
        game.Run("wait 3");
        // no network: the ad service has nothing to show
        dynamic fetched = game.Type("Heyzap.HZIncentivizedAd").GetField("fetched", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        fetched.Clear();
        game.Run("wait 1");
        // With nothing fetched, the window says so, hides Yes and shows Loading.
        Assert.Contains("none is available right now. Please check your internet connection.\" (shown)", game.Run("text /Canvas/VideoPubNoChoiceIAP/Text"));
        Assert.Null(game.Static("UnityEngine.GameObject", "Find", "/Canvas/VideoPubNoChoiceIAP/Yes"));
        Assert.NotNull(game.Static("UnityEngine.GameObject", "Find", "/Canvas/VideoPubNoChoiceIAP/Loading"));

        game.Run("wait 5"); // the ads manager fetches again
        Assert.Contains("Watch a short video to get +1 sun.\" (shown)", game.Run("text /Canvas/VideoPubNoChoiceIAP/Text"));
        // The video fetched again then works as in the previous test.
        game.Run("click /Canvas/VideoPubNoChoiceIAP/Yes");
        Assert.Contains("Suns: \"1/3\"", game.Run("text Suns"));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void ClosingTheShopWhileOutOfSunsBringsTheVideoWindowBack()
    {
        using var game = new GameRun(GameRun.Saved(OutOfSuns));
        // Shop hides the video window and opens the shop with its prices.
        game.Run("wait 3", "click /Canvas/VideoPubNoChoiceIAP/Shop");
        Assert.Contains("(hidden)", game.Run("text /Canvas/VideoPubNoChoiceIAP/Text"));
        Assert.Contains("TextIAP1: \"10 suns: USD $1.99\" (shown)", game.Run("text /Canvas/WorldIAP/IAP1/TextIAP1"));

        game.Run("click /Canvas/WorldIAP/Close");
        // Closing the shop while still out of suns brings the window back, and the game stays
        // paused.
        Assert.Contains("(shown)", game.Run("text /Canvas/VideoPubNoChoiceIAP/Text"));
        Assert.Equal(0f, TimeScale(game));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void ScoresAreReportedAtADeathAndShownAndStatsKept()
    {
        // Seven bounces and the 25-ghost achievement are already saved.
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1.Concat(new[] { "i BlockTouchCount 7", "i Ach25Ghost 1" }).ToArray()));
        // One more block hit, then a death by the floor reports the scores; the nine-second wait
        // covers the restart.
        game.Run("wait 3", "tap", "hit Block", "hit /StarDust/Floor", "wait 9", "click FlagButton");

        string shown = game.Run("click /Canvas/DeleteProgression/LeaderBoards");
        // 7 saved bounces plus this run's 1 gives 8; the flag score is 1.
        Assert.Contains("YOUR_LEADERBOARD_ID_TOP_BOUNCERS: 8", shown);
        Assert.Contains("YOUR_LEADERBOARD_ID_TOP_FLAGS: 1", shown);
        Assert.Equal(8, game.PrefInt("BlockTouchCount"));
        // The earlier achievement stays saved.
        Assert.Equal(1, game.PrefInt("Ach25Ghost"));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void TheTwentyFifthGhostSetsItsAchievementOnceAndItIsSaved()
    {
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1));
        game.Run("wait 3", "tap");
        // AddPoints(24) brings the run to 24 without playing, so the next ghost is the 25th.
        game.Component("GameController", "GameController").AddPoints(24);
        game.Run("hit Block", "hit Bank"); // the first Block ahead is black, with a ghost: the 25th
        Assert.Equal(1, (int)game.Static("Stats", "ach25Ghost"));
        // Only the 25 step is set, not the 50.
        Assert.Equal(0, (int)game.Static("Stats", "ach50Ghost"));

        game.Run("hit /StarDust/Floor", "wait 9");
        // The death saves the achievement to prefs.
        Assert.Equal(1, game.PrefInt("Ach25Ghost"));
        Assert.Empty(game.Errors);
    }

    [Theory]
    [InlineData(23, 0)] // the 24th house
    [InlineData(24, 1)] // the 25th
    public void OnlyTheTwentyFifthHouseSetsItsAchievement(int houses, int achieved)
    {
        // HouseCount seeds the house total, and "hit stack" touches one more.
        using var game = new GameRun(GameRun.Saved("i FlagCount 2", "i TargetLevel 2", "i HouseCount " + houses));
        game.Run("wait 3", "tap", "hit stack");
        // 23 gives 24 with no achievement; 24 gives 25 and sets it.
        Assert.Equal(houses + 1, (int)game.Static("Stats", "houseCount"));
        Assert.Equal(achieved, (int)game.Static("Stats", "ach25House"));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void TheRateWindowOpensTheMarketAndStopsTheReminders()
    {
        // Nine flags are already counted, so the flag in this run is the tenth.
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1.Append("i flagTouchedCount 9").ToArray()));
        game.Run("wait 3", "tap", "hit Block", "hit Flag", "wait 9"); // the tenth flag
        Assert.Contains("TextRate: \"Enjoying the game? Please take a moment to rate it!\" (shown)", game.Run("text /CanvasRate/Panel/TextRate"));
        Assert.Equal(0f, TimeScale(game));

        // RateButton logs the market link and saves rateDone, so no reminder follows.
        Assert.Contains("market://details?id=com.altano.sunpolis", game.Run("click /CanvasRate/Panel/RateButton"));
        Assert.Equal(1, game.PrefInt("rateDone"));

        // A tap closes the window and time runs again.
        game.Run("tap", "wait 0.5");
        Assert.Contains("(hidden)", game.Run("text /CanvasRate/Panel/TextRate"));
        Assert.Equal(1f, TimeScale(game));
        Assert.Empty(game.Errors);
    }

    [Theory]
    [InlineData("i flagTouchedCount 8", "i rateDone 0")] // the ninth flag
    [InlineData("i flagTouchedCount 9", "i rateDone 1")] // the tenth, but already rated
    public void TheRateWindowComesOnlyAtEveryTenthFlagUntilRated(string touched, string rated)
    {
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1.Append(touched).Append(rated).ToArray()));
        game.Run("wait 3", "tap", "hit Block");
        // ActivateCheckpoint shows the flag counted, yet in both cases the window stays hidden.
        Assert.Contains("ActivateCheckpoint", game.Run("hit Flag", "wait 9"));
        Assert.Contains("(hidden)", game.Run("text /CanvasRate/Panel/TextRate"));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void TheAlreadyRatedButtonTurnsTheReminderOffWithoutTheMarket()
    {
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1.Append("i flagTouchedCount 9").ToArray()));
        game.Run("wait 3", "tap", "hit Block", "hit Flag", "wait 9");
        // Already saves rateDone like RateButton but opens no market link.
        Assert.DoesNotContain("market://", game.Run("click /CanvasRate/Panel/Already"));
        Assert.Equal(1, game.PrefInt("rateDone"));
    }

    [Fact]
    public void TheShopShowsPricesAndAFailedPurchaseGrantsNothing()
    {
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1));
        // The world icon opens the shop even when suns are not used up.
        game.Run("wait 3", "click /Canvas/IapWorldIcon");
        Assert.Contains("TextIAP1: \"10 suns: USD $1.99\" (shown)", game.Run("text /Canvas/WorldIAP/IAP1/TextIAP1"));
        Assert.Contains("TextIAP5: \"Unlimited suns: USD $6.99\" (shown)", game.Run("text /Canvas/WorldIAP/IAP5/TextIAP5"));

        // The default store fails this purchase and logs the product id.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.altano.sunpolis.iap.item1'", game.Run("click /Canvas/WorldIAP/IAP1", "wait 1"));
        var gc = game.Component("GameController", "GameController");
        // A failed purchase leaves suns at 3/3 and the purchase prefs at -1, and must undo the
        // shop's pause: no overlay, input open, time scale 1.
        Assert.Contains("Suns: \"3/3\" (shown)", game.Run("text Suns"));
        Assert.Contains("(hidden)", game.Run("text /Canvas/WorldIAP/IAP1/TextIAP1"));
        Assert.Null(game.Static("UnityEngine.GameObject", "Find", "/MainCamera/FollowCamera/OverPause"));
        Assert.False(gc.IsInputBlocked());
        Assert.False(gc.hardPause);
        Assert.Equal(1f, TimeScale(game));
        Assert.Equal(-1, game.PrefInt("iapUserMaxLives"));
        Assert.Equal(-1, game.PrefInt("iapUnlimitedLives"));

        // a store that has not answered yet: the pause overlay goes away all the same
        game.Type("Purchaser").GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // With the purchaser's private static store set to null, buying fails as not initialized,
        // and input and time must still be released.
        Assert.Contains("BuyProductID FAIL. Not initialized.", game.Run("click /Canvas/IapWorldIcon", "click /Canvas/WorldIAP/IAP1", "wait 1"));
        Assert.False(gc.IsInputBlocked());
        Assert.Equal(1f, TimeScale(game));

        game.Run("tap"); // the game goes on
        Assert.True(gc.gameon);
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void OwnedItemsAreAppliedWhenTheStoreAnswers()
    {
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1));
        game.Run("wait 3");
        // Items 3 and 4 are owned; PaidStore calls OnInitialized as a store answering at the start
        // would.
        game.TestCode("PaidStore", "Open", "iap.item3 iap.item4");

        Assert.Contains("Suns: \"3/5\" (shown)", game.Run("text Suns"));
        // The owned items set 5 as the most suns and a 120 s restore time, both saved, and the
        // running countdown must already fit under 120 s.
        Assert.Equal(5, game.PrefInt("iapUserMaxLives"));
        Assert.Equal(120f, (float)game.Static("UnityEngine.PlayerPrefs", "GetFloat", "iapRestoreTime", 0f));
        Assert.True((float)game.Component("GameController", "GameController").lifeRestoreTimeCurrent <= 120f);
        game.Run("click /Canvas/IapWorldIcon");
        // Owned items can't be bought again: the host reports their buttons not interactable.
        Assert.Contains("IAP3 is not interactable", game.Run("click /Canvas/WorldIAP/IAP3"));
        Assert.Contains("IAP4 is not interactable", game.Run("click /Canvas/WorldIAP/IAP4"));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void AStoreThatOwnsNothingTakesBackSavedPurchases()
    {
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1.Concat(new[] { "i iapUserMaxLives 5", "f iapRestoreTime 120", "i iapUnlimitedLives 1" }).ToArray()));
        game.Run("wait 3"); // the billing stand-in answers: nothing owned
        // The saved purchase prefs go back to -1 and the most suns back to the base 3.
        Assert.Equal(-1, game.PrefInt("iapUserMaxLives"));
        Assert.Equal(-1f, (float)game.Static("UnityEngine.PlayerPrefs", "GetFloat", "iapRestoreTime", 0f));
        Assert.Equal(-1, game.PrefInt("iapUnlimitedLives"));
        Assert.Equal(3, (int)game.Component("GameController", "GameController").GetCurrentMaxLives());
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void PaidSunsGoOverTheCapButAVideoDoesNot()
    {
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1));
        game.Run("wait 3");
        // Nothing is owned, but PaidStore's controller accepts payments at once.
        game.TestCode("PaidStore", "Open", "");
        game.Run("click /Canvas/IapWorldIcon", "click /Canvas/WorldIAP/IAP1", "wait 1");
        // IAP1's ten suns go over the cap: 3 + 10 = 13 of 3.
        Assert.Contains("Suns: \"13/3\" (shown)", game.Run("text Suns"));
        Assert.NotNull(game.Static("UnityEngine.GameObject", "Find", "/Canvas/SunpolisPremium"));
        Assert.Contains("(hidden)", game.Run("text /Canvas/WorldIAP/IAP1/TextIAP1"));

        game.Run("click FlagButton", "click /Canvas/DeleteProgression/GainSun");
        // The video's grant is logged, yet suns stay at 13 in the text and in prefs, so a video
        // adds nothing over the cap.
        Assert.Contains("inclives: addlifeandclose", game.Output);
        Assert.Contains("Suns: \"13/3\" (shown)", game.Run("text Suns"));
        Assert.Equal(13, game.PrefInt("lives"));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void TheScreenshotIsWrittenAndQuitEndsTheProgram()
    {
        // Written to the working directory; deleted first so a file left by an earlier run cannot
        // pass the check.
        File.Delete("sunPolisScreenshot.png");
        using var game = new GameRun(GameRun.Saved(AtCheckpoint1));
        game.Run("wait 3");
        // both clients have an empty Android social link: its button stays hidden
        Assert.Contains("no active object at /Canvas/SocialDORSALIO", game.Run("click /Canvas/SocialDORSALIO"));

        game.Run("click FlagButton", "click /Canvas/DeleteProgression/Screenshot");
        Assert.True(File.Exists("sunPolisScreenshot.png"));
        File.Delete("sunPolisScreenshot.png");
        // The menu closes after the screenshot.
        Assert.Null(game.Static("UnityEngine.GameObject", "Find", "DeleteProgression"));

        string said = game.Run("click FlagButton", "click /Canvas/DeleteProgression/Quit");
        // Quit logs its analytics with the level and marks the host ended, after which commands
        // print nothing.
        Assert.Contains("Analytics event QuitGame: Level on quit=1", said);
        Assert.True((bool)game.Static("Host.GameHost", "Ended"));
        Assert.Equal("", game.Run("text Suns"));
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void TelemetryPostsItsDataOnlyWhenSwitchedOn()
    {
        // a tiny web server on 127.0.0.1, which the telemetry server's name leads to (as a proxy would)
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        var posted = new ConcurrentQueue<string>();
        // A background thread, so it does not keep the test process alive; each connection carries
        // one request.
        new Thread(() =>
        {
            try
            {
                while (true)
                    using (var client = server.AcceptTcpClient())
                    {
                        var reader = new StreamReader(client.GetStream());
                        // Reads the request line, then headers up to the blank line, then exactly
                        // Content-Length body characters. "Content-Length:" is 15 characters, so
                        // Substring(15) keeps the number with its leading space, which int.Parse
                        // accepts.
                        string request = reader.ReadLine(), line;
                        int length = 0;
                        while ((line = reader.ReadLine()) != "")
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                                length = int.Parse(line.Substring(15));
                        var body = new char[length];
                        reader.ReadBlock(body, 0, length);
                        // Stores the method, the URL and the body.
                        posted.Enqueue(request.Split(' ')[0] + " " + request.Split(' ')[1] + " " + new string(body));
                        // A fixed 200 reply with the six-character body "thanks", closing the
                        // connection.
                        client.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 6\r\nConnection: close\r\n\r\nthanks"));
                    }
            }
            catch (Exception) { } // stopped
        }) { IsBackground = true }.Start();
        var savedProxy = HttpClient.DefaultProxy;
        // An HttpClient made with default settings sends through this proxy, so the stub's posts
        // reach the loopback server.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        try
        {
            using var game = new GameRun(GameRun.Saved(AtCheckpoint1));
            game.Run("wait 3"); // the store's start sends "On initialized!", if on
            // Posts run in the background, so 300 ms gives a stray post time to arrive before
            // checking that none came while telemetry was off.
            Thread.Sleep(300);
            Assert.Empty(posted);

            // Telemetry is switched on by enabling its component by hand.
            game.Component("GameController", "NetworkHttp").enabled = true;
            game.Run("click FlagButton", "click /Canvas/DeleteProgression/DeleteProg");
            // Up to 100 rounds of 50 ms plus a game step, about five seconds, until the game logs
            // its WWW result.
            for (int i = 0; i < 100 && !game.Output.Contains("WWW "); i++)
            {
                Thread.Sleep(50);
                game.Run("wait 0.02");
            }
            // Exactly one POST; the form body is URL-encoded, with spaces as + and ! as %21.
            Assert.Equal(new[] { "POST http://altano.example/appredirect/ data=DELETE+PLAYER+PREFS%21" }, posted.ToArray());
            // The server's reply body must come back in the game's log.
            Assert.Contains("WWW Ok!: thanks", game.Output);
            Assert.Empty(game.Errors);
        }
        finally
        {
            // Restored so later tests do not route through a stopped listener.
            HttpClient.DefaultProxy = savedProxy;
            server.Stop();
        }
    }
}

/// <summary>
/// Test code that stands for a paid store, as the billing stand-in allows: at the game's start it answers with
/// receipts for some items, and it takes every payment (ProcessPurchase). Called through GameRun.TestCode, so
/// it runs beside the run's own game and engine.
/// </summary>
public static class PaidStore
{
    /// <summary>
    /// A product whose receipt is always present, so the purchaser reads it as owned.
    /// </summary>
    class Owned : Product
    {
        public Owned(string id) : base(new ProductDefinition(id), new ProductMetadata("$1.99", "USD")) { }
        public override bool hasReceipt => true;
    }

    class Paying : StandInStoreController
    {
        public Paying(IStoreListener listener, ProductCollection products) : base(listener, products) { }
        /// <summary>
        /// Hands the product straight to the listener's ProcessPurchase, so every purchase succeeds
        /// without a real store.
        /// </summary>
        public override void InitiatePurchase(Product product) => listener.ProcessPurchase(new PurchaseEventArgs(product));
    }

    /// <summary>The store answers the game's purchaser with these items owned ("iap.item3 iap.item4").</summary>
    public static void Open(string owned)
    {
        var purchaser = GameObject.Find("Purchaser").GetComponent<Purchaser>();
        // Five products, item1 to item5, with full ids; an item is owned when its short id appears
        // in the given string, so "" owns none. Each is priced $1.99 USD.
        var products = Enumerable.Range(1, 5).Select(i => "iap.item" + i).Select(item => owned.Contains(item)
            ? new Owned("com.altano.sunpolis." + item)
            : new Product(new ProductDefinition("com.altano.sunpolis." + item), new ProductMetadata("$1.99", "USD")));
        // Answers as a store would at the start; the Paying controller then serves later
        // purchases.
        purchaser.OnInitialized(new Paying(purchaser, new ProductCollection(products.ToArray())), new StandInExtensionProvider());
    }
}
