/*
 * Configures the default client with leaderboard identifier pairs, a life restore time of 600 and
 * the upgrade check on. Ads for lives and single-life restore are on but checkpoint ads are off,
 * and purchases, leaderboards and bounce stats are on. Language, social links and purchase
 * mappings keep the base defaults, so GetLanguage returns "en" and each bundle key maps to itself.
 * The explicit GameClient members forward to the inherited getters.
 */
using System.Collections;
using UnityEngine;

public class GenericClient : ClientBase, GameClient {

    public GenericClient() {
        lbItems["topBouncers"] = new string[] {"YOUR_LEADERBOARD_ID_TOP_BOUNCERS", "topBouncersSunpolis"};
        lbItems["topFlags"] = new string[] {"YOUR_LEADERBOARD_ID_TOP_FLAGS", "topFlagsSunpolis"};

        maxLivesLevel2 = 3;
        maxLivesLevel2LevelId = 3;
        lifeRestoreTime = 600f;

        androidGP = true;

        // Checkpoint ads stay off here while the life-related ads are on.
        adsEnabledCheckpoint = false;
        adsEnabledLives = true;
        adsEnabledRestoreSingleLife = true;
        adsRewardRestoresMaxLives = false;

        iapEnabled = true;
        leaderboardEnabled = true;
        statsBouncesEnabled = true;

        adsPublisherId = "YOUR_ADS_PUBLISHER_ID";
        
        iosPublisherId = "YOUR_IOS_APP_ID";
        androidPublisherId = "com.altano.sunpolis";

        upgradeCheck = true;
    }

    /// <summary>
    /// Queries the Android device manufacturer through JNI. The Sony branch and the fallback both
    /// return an empty string, so the result is empty whenever the query succeeds.
    /// </summary>
    public string GetPromoBundleCode() {
        string str = Helpers.GetManufacturer();

        if (str == "sony" || str == "Sony") {
            return string.Empty;
        }
        return string.Empty;
    }

    string GameClient.GetLanguage() { return this.GetLanguage(); }
    bool GameClient.GetAndroidGp() { return this.GetAndroidGp(); }
    string[] GameClient.GetLbItems(string key) { return this.GetLbItems(key); }
    string GameClient.GetBundleMapping(string key) { return this.GetBundleMapping(key); }
    string GameClient.GetAdsPublisherId() { return this.GetAdsPublisherId(); }
    bool GameClient.GetAdsEnabledCheckpoint() { return this.GetAdsEnabledCheckpoint(); }
    bool GameClient.GetAdsEnabledLives() { return this.GetAdsEnabledLives(); }
    bool GameClient.GetAdsEnabledRestoreSingleLife() { return this.GetAdsEnabledRestoreSingleLife(); }
    bool GameClient.GetIAPEnabled() { return this.GetIAPEnabled(); }
    bool GameClient.GetLeaderboardEnabled() { return this.GetLeaderboardEnabled(); }
    bool GameClient.GetStatsBouncesEnabled() { return this.GetStatsBouncesEnabled(); }
    string GameClient.GetSocialLinkIos() { return this.GetSocialLinkIos(); }
    string GameClient.GetSocialLinkAndroid() { return this.GetSocialLinkAndroid(); }
    /// <summary>
    /// Unlike the other client, this forwards to the base filter, which returns the language
    /// unchanged.
    /// </summary>
    string GameClient.FilterLanguage(string lang) { return this.FilterLanguage(lang); }
    string GameClient.GetAndroidPublisherId() { return this.GetAndroidPublisherId(); }
    string GameClient.GetIosPublisherId() { return this.GetIosPublisherId(); }
    float GameClient.GetLifeRestoreTime() { return this.GetLifeRestoreTime(); }
    sbyte GameClient.GetMaxLivesLevel2() { return this.GetMaxLivesLevel2(); }
    int GameClient.GetMaxLivesLevel2LevelId() { return this.GetMaxLivesLevel2LevelId(); }
    bool GameClient.GetAdsRewardRestoresMaxLives() { return this.GetAdsRewardRestoresMaxLives(); }
    bool GameClient.UpgradeCheck() { return this.UpgradeCheck(); }
    Hashtable GameClient.GetBundleMappings() { return this.GetBundleMappings();}
}
