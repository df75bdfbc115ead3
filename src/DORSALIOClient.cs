/*
 * Configures the client for one publisher build in its constructor, on top of the base defaults.
 * It permutes the purchase identifiers, sets leaderboard identifier pairs, a default language of
 * "zh-CN" and a life restore time of 600. Ads, purchases, leaderboards and bounce stats are turned
 * on, and the upgrade check is turned off. The explicit GameClient members simply forward to the
 * inherited getters.
 */
using System;
using System.Collections;
using UnityEngine;

public class DORSALIOClient : ClientBase, GameClient {
    public DORSALIOClient() {
        // Permutes the five item identifiers, so a request for iap.item3 resolves to iap.item2 and
        // iap.item1 to iap.item4. iap.levelbundleall keeps its identity mapping.
        bundleMappings["iap.item1"] = "iap.item4";
        bundleMappings["iap.item2"] = "iap.item5";
        bundleMappings["iap.item3"] = "iap.item2";
        bundleMappings["iap.item4"] = "iap.item1";
        bundleMappings["iap.item5"] = "iap.item3";

        lbItems["topBouncers"] = new string[] {"YOUR_LEADERBOARD_ID_TOP_BOUNCERS", "topBouncersSunpolis"};
        lbItems["topFlags"] = new string[] {"YOUR_LEADERBOARD_ID_TOP_FLAGS", "topFlagsSunpolis"};

        defaultLanguage = "zh-CN";

        maxLivesLevel2 = 3;
        maxLivesLevel2LevelId = 3;
        lifeRestoreTime = 600f;

        androidGP = true;

        adsEnabledCheckpoint = true;
        adsEnabledLives = true;
        adsEnabledRestoreSingleLife = true;
        adsRewardRestoresMaxLives = false;

        iapEnabled = true;
        leaderboardEnabled = true;
        statsBouncesEnabled = true;

        adsPublisherId = "YOUR_ADS_PUBLISHER_ID";
        socialLinkIos = "https://store.example/developer/id1000000001";
        // Explicitly kept empty, matching the base default.
        socialLinkAndroid = string.Empty;

        iosPublisherId = "YOUR_IOS_APP_ID";
        androidPublisherId = "com.dorsalio.sunpolis";

        upgradeCheck = false;
    }

    /// <summary>
    /// Implements GameClient.FilterLanguage by hiding the base method. The comparison ignores case,
    /// but an accepted code comes back in its original casing: "ZH-CHT" stays "ZH-CHT", while "fr",
    /// and even this client's own default "zh-CN", becomes "zh-CHS". A null argument throws on
    /// ToLower.
    /// </summary>
    public string FilterLanguage(string lang) {
        string loweredLang = lang.ToLower();
        
        if (loweredLang == "zh-cht" || loweredLang == "zh-chs" || loweredLang == "en") {
            return lang;
        }
        return "zh-CHS";
    }

    /// <summary>
    /// Always returns an empty string for this client.
    /// </summary>
    public string GetPromoBundleCode() {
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
    string GameClient.GetAndroidPublisherId() { return this.GetAndroidPublisherId(); }
    string GameClient.GetIosPublisherId() { return this.GetIosPublisherId(); }
    float GameClient.GetLifeRestoreTime() { return this.GetLifeRestoreTime(); }
    sbyte GameClient.GetMaxLivesLevel2() { return this.GetMaxLivesLevel2(); }
    int GameClient.GetMaxLivesLevel2LevelId() { return this.GetMaxLivesLevel2LevelId(); }
    bool GameClient.GetAdsRewardRestoresMaxLives() { return this.GetAdsRewardRestoresMaxLives(); }
    bool GameClient.UpgradeCheck() { return this.UpgradeCheck(); }
    Hashtable GameClient.GetBundleMappings() { return this.GetBundleMappings();}
}
