/*
 * Sets up the Play Games platform when the game client reports the leaderboard as enabled;
 * otherwise it disables this component. Awake fetches the GameController, and Start reads it
 * later. The other methods are callbacks that log the results of authentication, achievement
 * loading and score submission.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;
public class SocialManager : MonoBehaviour {

    private GameController gc;

    // Use this for initialization
    void Start()
    {

        if (!gc.gameClient.GetLeaderboardEnabled())
        {
            this.enabled = false;
        }

        if (gc.gameClient.GetLeaderboardEnabled())
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .Build();

            // Activate makes this platform the handler for Unity's Social API calls.
            PlayGamesPlatform.InitializeInstance(config);
            // recommended for debugging:
            PlayGamesPlatform.DebugLogEnabled = true;
            // Activate the Google Play Games platform
            PlayGamesPlatform.Activate();

        }

    }

    void Awake()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
    }

    /// <summary>
    /// Reports the authentication result through gc.net, so it is not only logged locally.
    /// </summary>
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            gc.net.SendData("Authenticated, checking achievements");
        }
        else
        {
            Debug.Log("Failed to authenticate");
            gc.net.SendData("FAiled to authenticate.");
        }
    }

    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        if (achievements.Length == 0)
        {
            Debug.Log("Error: no achievements found");
        }
        else {
            Debug.Log("Got " + achievements.Length + " achievements");
        }
        // The progress report runs whether or not any achievements loaded, and it marks
        // Achievement01 as fully complete.
        Social.ReportProgress("Achievement01", 100.0f, (bool result) => { //Achievement Completion
            if (result)
            {
                Debug.Log("Successfully reported achievement progress");
            }
            else
            {
                Debug.Log("Failed to report achievement");
            }
        });
    }

    /// <summary>
    /// Declared static, so it can serve as a score-report callback without an instance.
    /// </summary>
    public static void HighScoreCheck(bool result)
    {
        if (result)
        {
            Debug.Log("score submission successful");
        }
        else
        {
            Debug.Log("score submission failed");
        }
    }

}
