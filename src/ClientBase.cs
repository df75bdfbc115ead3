/*
 * Holds default configuration for a game client as protected fields that subclass constructors
 * overwrite, and exposes each one through a plain getter. Two Hashtables map leaderboard keys to
 * per-platform identifier pairs, and purchase identifiers to the identifiers actually used. The
 * base purchase table maps each key to itself. Field initializers run before any subclass
 * constructor body, so values assigned in those constructors replace these defaults.
 */
using System.Collections;
using UnityEngine;

public class ClientBase {

    protected bool upgradeCheck = true;
    protected bool androidGP = true;

    protected string defaultLanguage = "en";
    protected string adsPublisherId = string.Empty;

    protected bool adsEnabledLives = false;
    protected bool adsEnabledRestoreSingleLife = false;
    protected bool adsEnabledCheckpoint = false;

    protected bool iapEnabled = false;

    protected bool leaderboardEnabled = false;

    protected bool statsBouncesEnabled = false;

    protected string socialLinkIos = string.Empty;
    protected string socialLinkAndroid = string.Empty;

    protected string iosPublisherId = string.Empty;
    protected string androidPublisherId = string.Empty;

    protected float lifeRestoreTime = 300f;
    protected sbyte maxLivesLevel2 = 3;
    protected int maxLivesLevel2LevelId = 3;
    protected bool adsRewardRestoresMaxLives = false;

    /// <summary>
    /// Each value is a two-element array ordered Android then iOS, as the defaults show. Subclasses
    /// replace whole arrays rather than editing them.
    /// </summary>
    protected Hashtable lbItems = new Hashtable() {
        { "topBouncers", new string[] { "android", "ios" } },
        { "topFlags", new string[] { "android", "ios" } }
    };

    /// <summary>
    /// Identity mapping by default, so GetBundleMapping returns its argument for these six keys
    /// unless a subclass reassigns entries.
    /// </summary>
    protected Hashtable bundleMappings = new Hashtable() {
        { "iap.levelbundleall", "iap.levelbundleall" },
        { "iap.item1", "iap.item1" },
        { "iap.item2", "iap.item2" },
        { "iap.item3", "iap.item3" },
        { "iap.item4", "iap.item4" },
        { "iap.item5", "iap.item5" }
    };
    
    public bool GetAndroidGp() {
        return androidGP;
    }

    public string[] GetLbItems(string key) {
        // A Hashtable indexer yields null for an absent key, so an unknown key returns null rather
        // than throwing.
        return (string[]) lbItems[key];
    }

    public Hashtable GetBundleMappings() {
        // Returns the live table, not a copy, so changes made by a caller alter later
        // GetBundleMapping results.
        return bundleMappings;
    }

    public string GetBundleMapping(string key) {
        return (string) bundleMappings[key];
    }

    public string GetLanguage() {
        return defaultLanguage;
    }

    public string GetAdsPublisherId() {
        return adsPublisherId;
    }

    public bool GetAdsEnabledCheckpoint() {
        return adsEnabledCheckpoint;
    }

    public bool GetAdsEnabledLives() {
        return adsEnabledLives;
    }

    public bool GetAdsEnabledRestoreSingleLife() {
        return adsEnabledRestoreSingleLife;
    }

    public bool GetIAPEnabled() {
        return iapEnabled;
    }

    public bool GetLeaderboardEnabled() {
        return leaderboardEnabled;
    }

    public bool GetStatsBouncesEnabled() {
        return statsBouncesEnabled;
    }

    public string GetSocialLinkAndroid() {
        return socialLinkAndroid;
    }

    public string GetSocialLinkIos() {
        return socialLinkIos;
    }

    /// <summary>
    /// Returns the input unchanged; a subclass may declare its own filter.
    /// </summary>
    public string FilterLanguage(string lang) {
        return lang;
    }

    public string GetIosPublisherId() {
        return iosPublisherId;
    }

    public string GetAndroidPublisherId() {
        return androidPublisherId;
    }

    public float GetLifeRestoreTime() {
        return lifeRestoreTime;
    }

    public sbyte GetMaxLivesLevel2() {
        return maxLivesLevel2;
    }

    public int GetMaxLivesLevel2LevelId() {
        return maxLivesLevel2LevelId;
    }

    public bool GetAdsRewardRestoresMaxLives() {
        return adsRewardRestoresMaxLives;
    }

    public bool UpgradeCheck() {
        return upgradeCheck;
    }
}
