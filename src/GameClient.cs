/*
 * Read-only queries a game client implementation answers: language and its filter, ad, purchase,
 * leaderboard and stats switches, publisher identifiers, social links, life restore timing,
 * second-tier life limits, bundle mappings, a promo code and an upgrade check.
 */
using System.Collections;

public interface GameClient {
	string GetLanguage();
	bool GetAndroidGp();
	string[] GetLbItems(string key);
	string GetBundleMapping(string key);
	Hashtable GetBundleMappings();
	string GetAdsPublisherId();
	bool GetAdsEnabledCheckpoint();
	bool GetAdsEnabledLives();
	bool GetAdsEnabledRestoreSingleLife();
	bool GetAdsRewardRestoresMaxLives();
	bool GetIAPEnabled();
	bool GetLeaderboardEnabled();
	bool GetStatsBouncesEnabled();
	string GetSocialLinkIos();
	string GetSocialLinkAndroid();
	string GetAndroidPublisherId();
	string GetIosPublisherId();
	float GetLifeRestoreTime();
	sbyte GetMaxLivesLevel2();
	int GetMaxLivesLevel2LevelId();
	bool UpgradeCheck();
	string FilterLanguage(string lang);
	string GetPromoBundleCode();
}
