/*
 * Runs one scene of an endless bouncing game: it finds the scene's objects in Awake and Start,
 * stores progress, lives, audio, tutorial and purchase flags in PlayerPrefs, and drives the pause
 * overlay, HUD and popup windows. Awake loads saved lives and purchase state and applies client
 * settings such as language. Start reads the target checkpoint and calls resetScene, which resets
 * the sun, the tutorial and the block machine. Update counts down the life timer and starts a run
 * on the first tap; IncFlagCount advances the checkpoint and ReplaceBlocks moves the old level out
 * under hardPause. Lives are an sbyte capped by GetCurrentMaxLives and refilled from wall-clock
 * time in RestoreTimeAndLives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using SmartLocalization;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;


public class GameController : MonoBehaviour {

  public const int LAYER_BLOCK = 8;
  public const int LAYER_DEAD = 10;

  /// <summary>
  /// True from the launch tap in Update until the next Restart; while false, a tap starts a run
  /// instead of closing windows.
  /// </summary>
  public bool gameon;
  public Level[] gameStory;
  /// <summary>
  /// Called by OnShowBackPauseEnd with OnShowBackPauseParam, so both must be set before that call
  /// or invoking the null delegate throws.
  /// </summary>
  public ShowBackPauseEndCallback OnShowBackPause;
  public string OnShowBackPauseParam;
  public GameObject OverGO;
  public GameObject OverPause;
  private Animator animatorFlag;
  public Text flagText;
  public Text CheckpointNumber;
  public GameObject scoreBox;
  public Text scoreText;
  public GameObject sunsBox;
  public Text sunsText;
  /// <summary>
  /// Ghost points for the current run; Restart zeroes it by adding its negative, and AddPoints
  /// copies each new total into Stats.ghostCount.
  /// </summary>
  public int score;
  public GameObject BouncescoreBox;
  public Text BouncescoreText;
  /// <summary>
  /// Copy of Stats.blockTouchCount made by ShowBounces; it is also sent with the quit analytics
  /// event.
  /// </summary>
  public int TotalBounce;
  public Color GrayArrowColor;
  public Sun sun;
  public AudioClip startsong;
  private GameObject audioplayer;
  public AudioManage soundManager;
  private BlockMachine bm;
  public BlockPool blockPool;
  private LanguageManager languageManager;
  public Color ActiveArrowColor;
  public Color OverStartColor;
  public Color OverStartWhite;
  public Color OverEndColor;
  public GameObject poolPrefab;
  /// <summary>
  /// Distance added through AddTraveled since the last checkpoint; IsCheckPoint divides it by
  /// kilometerFactor.
  /// </summary>
  private float traveledDistance;
  /// <summary>
  /// Read by GetDifficulty and by GetSkipBlockDifficulty, which adds difficulty/50 to
  /// chanceSkipBlock.
  /// </summary>
  private float difficulty;
  private int currentKilometer;
  /// <summary>
  /// Index into the expanded GameStory.gameStory; GetStory returns the entry at this index when it
  /// is in range.
  /// </summary>
  public int currentLevel;
  /// <summary>
  /// -1 means use the saved TargetLevel; any other value becomes the starting checkpoint for this
  /// session in Start.
  /// </summary>
  public int ForceLevel;
  public bool forceUnlimitedLives;
  public bool forceAndroidIAPFlushHack;
  /// <summary>
  /// Checkpoint the run starts from; FixMaxUserTargetLevel keeps it at or below flagCount, and it
  /// is saved under TargetLevel.
  /// </summary>
  public int userTargetLevel;
  /// <summary>
  /// Working copy edited by ChangeTargetLevel in the options panel; only SaveTargetLevel copies it
  /// into userTargetLevel.
  /// </summary>
  private int selectUserTargetLevel;
  public Tutorial tutorial;
  private UnityEngine.UI.Image MusicBouttonImage;
  private UnityEngine.UI.Image SoundsBouttonImage;
  public Sprite OnSound;
  public Sprite OffSound;
  /// <summary>
  /// Bounces in the current run; Restart zeroes it, while Stats.blockTouchCount keeps the lifetime
  /// total.
  /// </summary>
  public int blockTouchCount;
  /// <summary>
  /// Highest checkpoint reached, saved under FlagCount; IncFlagCount raises it only when
  /// userTargetLevel passes it.
  /// </summary>
  public int flagCount;
  private GameObject DelButton;
  private GameObject videoWatchButton;
  /// <summary>
  /// Window closed by a tap during play, after a 0.3 second real-time delay in
  /// HideFocusedWindowDelay.
  /// </summary>
  private IUIBasic focusedWindow;
  public List<UIDefaultWindow> windowStack;
  private UIDefaultWindow uiAdsNoChoice;
  /// <summary>
  /// Takes the place of uiAdsNoChoice in Awake when purchases and ad-funded lives are both enabled.
  /// </summary>
  private UIAdsNoChoiceIAP uiAdsNoChoiceIAP;
  private UIIAPWorld uiIAPWorld;
  private UIAdsYesNo uiAdsYesNo;
  private UIAdsLoading uiAdsLoading;
  private GameObject socialLinkGO;
  private GameObject flagButton;
  private GameObject iapWorldIcon;
  private ControlButton controlButton;
  private GameObject controlButtonOB;
  private UnityEngine.UI.Image ButtonRight;
  private UnityEngine.UI.Image ButtonLeft;
  private UIRateGame rateWindow;
  private UIIAPLevels iapLevelsWindow;
  private UIIAPBuyTop iapBuyButton;
  private UIIAPBuySuccess iapBuySuccess;
  private UISimpleMsg iapPromo1Msg1;
  private UIIAPNoRestore iapNoRestore;
  public NetworkHttp net;
  public GameClient gameClient;
  public AmbianceController ambianceController;
  private DeathFloor deathFloor;
  /// <summary>
  /// Set by ShowBackPause and cleared by OnHideBackPause; while set, Update ignores taps and
  /// HideIAPWorld does nothing.
  /// </summary>
  private bool inputBlocked;
  public MainCamera mainCamLogic;
  public bool gameStoryEnded;
  /// <summary>
  /// Seconds left until the next life; Update lowers it by unscaled time, so it keeps running while
  /// Time.timeScale is 0.
  /// </summary>
  public float lifeRestoreTimeCurrent;
  /// <summary>
  /// Stored as an sbyte, so it holds -128 to 127; IncLives caps it at GetCurrentMaxLives unless
  /// forced, and DecLives keeps it at 0 or above.
  /// </summary>
  private sbyte currentLives;
  /// <summary>
  /// 1 once the player has chosen to rate; while 0, IncFlagCount schedules the rate window every
  /// rateShowFrequency flags.
  /// </summary>
  private int rateDone;
  /// <summary>
  /// GetTs value at the last pause or life refill; the saved copy is written as a round-trip "R"
  /// string so no precision is lost.
  /// </summary>
  private double lastPlayTs;
  private bool iapEnabled;
  /// <summary>
  /// Purchase state below uses -1 as "not bought" for max lives, restore time, unlimited lives and
  /// the starter pack.
  /// </summary>
  private int iapPurchasedLevels;
  private int iapUserMaxLives;
  private float iapRestoreTime;
  private int iapUnlimitedLives;
  private int iapStarterPack10Lives;
  /// <summary>
  /// OnSceneReady and ShowHudElements return early until OnIntroDone sets this.
  /// </summary>
  private bool introDone;
  /// <summary>
  /// When above 0, Awake writes it into flagCount and the FlagCount key before that key is read
  /// back later in Awake.
  /// </summary>
  public int hackSetFlagCount;
  public AdsManager adsManager;
  /// <summary>
  /// While true, SaveLives and SaveFlagTouchedCount skip their own PlayerPrefs.Save, so a batch of
  /// writes ends in one Save.
  /// </summary>
  private bool pPrefsBufferOn;
  /// <summary>
  /// Set during level transitions and while the back-pause overlay shows; ShouldShowIAPWorldIcon
  /// returns false while it is set.
  /// </summary>
  public bool hardPause;
  /// <summary>
  /// Set through SetModal; while true, the launch tap and the options panel are refused.
  /// </summary>
  public bool showingModalWindow;

  /// <summary>
  /// False from reloadScene until OnSceneReady; the launch tap in Update needs it to be true.
  /// </summary>
  public bool isReady = true;

  /// <summary>
  /// OnSceneReady does nothing until introDone is set, so this call finishes a scene start that was
  /// held back by the intro.
  /// </summary>
  public void OnIntroDone(){
    introDone = true;
    OnSceneReady();
  }

  /// <summary>
  /// World units per kilometer: with 10, a traveledDistance of 47 gives kilometer 4 in
  /// IsCheckPoint.
  /// </summary>
  public float kilometerFactor = 10f;
  /// <summary>
  /// Base skip chance; with difficulty 15, GetSkipBlockDifficulty gives 0.2 + 15/50 = 0.5, and the
  /// result is capped at chanceSkipBlockMax.
  /// </summary>
  public float chanceSkipBlock = 0.2f;
  public float chanceSkipBlockMax = 0.8f;
  public string forceLanguage = string.Empty;
  public Dictionary<string, string> pricesStr = new Dictionary<string, string>();

  private string publishAndroidId = "com.altano.sunpolis";
  private string publishIosId = "<le chiffre ici>";

  public string lbAndroidTopBouncers = "YOUR_LEADERBOARD_ID_TOP_BOUNCERS";
  public string lbAndroidTopFlags = "YOUR_LEADERBOARD_ID_TOP_FLAGS";

  public string lbIosTopBouncers = "topBouncersSunpolis";
  public string lbIosTopFlags = "topFlagsSunpolis";

  /// <summary>
  /// Leaderboard ids filled in Start from gameClient.GetLbItems; setBehaviorAndroid takes index 0
  /// and setBehaviorIos index 1.
  /// </summary>
  private string platformLeaderboardTopBouncers = string.Empty;
  private string platformLeaderboardTopFlags = string.Empty;

  public bool btnOptionsEnabled = true;
  public int lastRandomLevel = -1;

  /// <summary>
  /// Story index reused by GetStory for levels past the story that are not the highest reached; -1
  /// means pick a new random one.
  /// </summary>
  private int lastPlayedStoryId = -1;
  /// <summary>
  /// Story index reused when replaying the highest reached checkpoint; IncFlagCount resets it to -1
  /// when a new checkpoint is reached.
  /// </summary>
  private int lastLevelStoryId = -1;

  /// <summary>
  /// With pPrefsBufferOn set, SavePrefs only writes values, and the Save below writes them to disk
  /// once.
  /// </summary>
  private void OnApplicationQuit(){
    pPrefsBufferOn = true;
    SavePrefs();
    pPrefsBufferOn = false;
    PlayerPrefs.Save();
    QuitAnalytics();
  }

  /// <summary>
  /// Sends level, lifetime bounce count and lives; OnApplicationPause sends it too, so one session
  /// can report several times.
  /// </summary>
  private void QuitAnalytics() {
    string analyticsTitle = "QuitGame";
    var parameters = new Dictionary<string, object>();
		parameters.Add("Level on quit", userTargetLevel);
		parameters.Add("Number of bounce on quit", TotalBounce);
		parameters.Add("Number of suns on quit", currentLives);
    Analytics.CustomEvent(analyticsTitle, parameters);			//analytics custom quit
  }

  public void LevelAnalytics() {
    string analyticsTitle = "ActivateCheckpoint";
    var parameters = new Dictionary<string, object>();
		parameters.Add("Level number", userTargetLevel);
		parameters.Add("Number of suns", currentLives);
    Analytics.CustomEvent(analyticsTitle, parameters);			//analytics custom level start
  }

  /// <summary>
  /// Each part writes its own keys; SaveLives and SaveFlagTouchedCount also save to disk unless
  /// pPrefsBufferOn is set.
  /// </summary>
  private void SavePrefs(){
    SaveLives();
    SaveLastLevelStoryId();
    SaveFlagTouchedCount();
    Stats.Save();
    SaveAudioPrefs();
  }

  /// <summary>
  /// Default cap; GetCurrentMaxLives prefers a bought cap, then maxLivesLevel2 once userTargetLevel
  /// reaches maxLivesLevel2LeveId.
  /// </summary>
  public sbyte maxLives = 50;   //max life == sun in the game
  private sbyte maxLivesLevel2 = 100;
  private int maxLivesLevel2LeveId = 800;
  /// <summary>
  /// Seconds per life; Awake replaces it with the client value, then LoadIAPPrefs and
  /// BuyRestoreTimeSuccess replace it with a bought value.
  /// </summary>
  private float lifeRestoreTimeStart = 180.0f;
  /// <summary>
  /// Rate window interval in flags; with 10 it is scheduled on the 10th, 20th, 30th flag and so on.
  /// </summary>
  public int rateShowFrequency = 10;
  /// <summary>
  /// Lifetime count of flags touched; LoadRatingInfo overwrites this default with the saved value,
  /// or 0.
  /// </summary>
  private int flagTouchedCount = 15;

  /// <summary>
  /// 1 means the premium unlock, as IsPremium reports; LoadIAPPrefs replaces this default with the
  /// saved value, or 0.
  /// </summary>
  private int iapAllLevelsUnlocked = 1;

  public int fullLevelsShowFrequency = 10;
  public bool quietPurchase = true;
  /// <summary>
  /// Set only around the resetScene call in Start, so PersistStats skips score reporting for that
  /// first reset.
  /// </summary>
  private bool firstPlay = true;


 ////////////////////////////////////////////////////////////////////////
  //unity lifecycle

  private void LoadAudioPrefs(){
    // Saved 2 means off; 1 or a missing key (0) keeps the current state. The toggles flip state,
    // so this runs once, after Start has found soundManager and the button images.
    int SoundOff = PlayerPrefs.GetInt("SoundOff");

    if(SoundOff == 2) {
      ToggleSounds();
    }

    int MusicOff = PlayerPrefs.GetInt("MusicOff");
    if(MusicOff == 2) {
      ToggleMusic();
    }
  }


  /// <summary>
  /// Stores the 1 = on, 2 = off scheme that LoadAudioPrefs reads back.
  /// </summary>
  private void SaveAudioPrefs(){
    if (soundManager.SoundOff == false)
    {
      PlayerPrefs.SetInt("SoundOff",1);
    } else {
      PlayerPrefs.SetInt("SoundOff",2);
    }

    if (soundManager.MusicOff == false)
    {
      PlayerPrefs.SetInt("MusicOff",1);
    } else {
      PlayerPrefs.SetInt("MusicOff",2);
    }
  }


  /// <summary>
  /// -1 for either id means GetStory has no story to reuse and must pick one at random.
  /// </summary>
  private void LoadLastLevelStoryId() {
    lastLevelStoryId = PlayerPrefs.GetInt("LastLevelStoryId", -1);
    lastPlayedStoryId = PlayerPrefs.GetInt("LastPlayedStoryId", -1);
  }

  private void SaveLastLevelStoryId() {
    PlayerPrefs.SetInt("LastLevelStoryId", lastLevelStoryId);
    PlayerPrefs.SetInt("LastPlayedStoryId", lastPlayedStoryId);
  }


  private void LoadRatingInfo(){
    rateDone = PlayerPrefs.GetInt("rateDone", 0);
    flagTouchedCount = PlayerPrefs.GetInt("flagTouchedCount", 0);
  }

  /// <summary>
  /// Keeps the current story only while on the highest checkpoint, so replays of that checkpoint
  /// get the same level.
  /// </summary>
  public void SetLastLevelStory() {
    if (IsLastLevel()) {
      lastLevelStoryId = GetCurrentStory();
    }
    SetFlagCountText();
  }

  public void ResetLastPlayed() {
    lastPlayedStoryId = -1;
  }


  /// <summary>
  /// True when the player starts from the highest checkpoint reached.
  /// </summary>
  private bool IsLastLevel() {
    if (userTargetLevel == flagCount) {
      return true;
    } else {
      return false;
    }
  }

  /// <summary>
  /// Saved to disk right away, so the reminder stays off even if the app is killed.
  /// </summary>
  public void TurnoffRatingReminder() {
    PlayerPrefs.SetInt("rateDone", 1);
    rateDone = 1;
    PlayerPrefs.Save();
  }

  /// <summary>
  /// Writes to disk unless a buffered SavePrefs batch is running.
  /// </summary>
  public void SaveFlagTouchedCount(){
    PlayerPrefs.SetInt("flagTouchedCount", flagTouchedCount);
    if(!pPrefsBufferOn) PlayerPrefs.Save();
  }

  /// <summary>
  /// Stored as 0 or 1; a missing key means the step is not done.
  /// </summary>
  public void LoadTutorialPrefs(){
    tutorial.birdControlDone = PlayerPrefs.GetInt("tuto_birdControlDone", 0) == 1;
    tutorial.powerFlameDone = PlayerPrefs.GetInt("tuto_powerFlameDone", 0) == 1;
  }

  public void SaveTutorialPrefs() {
    int birdControlDoneInt = 0;
    if (tutorial.birdControlDone) {
      birdControlDoneInt = 1;
    }

    int powerFlameDoneInt = 0;
    if (tutorial.powerFlameDone) {
      powerFlameDoneInt = 1;
    }

    PlayerPrefs.SetInt("tuto_birdControlDone", birdControlDoneInt);
    PlayerPrefs.SetInt("tuto_powerFlameDone", powerFlameDoneInt);
    PlayerPrefs.Save();
  }


  /// <summary>
  /// Runs after Awake has set lifeRestoreTimeStart from the client, so a bought restore time, saved
  /// as anything other than -1, takes its place.
  /// </summary>
  public void LoadIAPPrefs() {
    iapPurchasedLevels = PlayerPrefs.GetInt("iapPurchasedLevels", 0);
    iapAllLevelsUnlocked = PlayerPrefs.GetInt("iapAllLevelsUnlocked", 0);
    iapUserMaxLives = PlayerPrefs.GetInt("iapUserMaxLives", -1);
    iapRestoreTime = PlayerPrefs.GetFloat("iapRestoreTime", -1.0f);
    iapUnlimitedLives = PlayerPrefs.GetInt("iapUnlimitedLives", -1);
    iapStarterPack10Lives = PlayerPrefs.GetInt("iapStarterPack10Lives", -1);

    iapEnabled = true;

    if (iapRestoreTime != -1.0f) {
      lifeRestoreTimeStart = iapRestoreTime;
    }

  }


  public void ResetPurchasedLevelsForRestore() {
    if (iapAllLevelsUnlocked == 1) {
      this.net.SendData("this is an android refund!!");
    }
  }

  /// <summary>
  /// Does nothing until LoadIAPPrefs has set iapEnabled; the total is saved to disk at once.
  /// </summary>
  public void AddPurchasedLevels(int qty) {
    if (iapEnabled) {
      iapPurchasedLevels += qty;
      PlayerPrefs.SetInt("iapPurchasedLevels", iapPurchasedLevels);
      PlayerPrefs.Save();
    }
  }


  /// <summary>
  /// Index 0 of each GetLbItems result is the Android id.
  /// </summary>
  void setBehaviorAndroid() {
    platformLeaderboardTopBouncers = gameClient.GetLbItems ("topBouncers")[0];
    platformLeaderboardTopFlags = gameClient.GetLbItems ("topFlags")[0];
  }

  /// <summary>
  /// Index 1 is the iOS id; the Restore button in the options panel is shown only when the client
  /// enables purchases.
  /// </summary>
  void setBehaviorIos() {
    platformLeaderboardTopBouncers = gameClient.GetLbItems ("topBouncers")[1];
    platformLeaderboardTopFlags = gameClient.GetLbItems ("topFlags")[1];

    if (gameClient.GetIAPEnabled ()) {
      DelButton.transform.Find ("Restore").gameObject.SetActive (true);
    } else {
      DelButton.transform.Find ("Restore").gameObject.SetActive (false);
    }
  }

  /// <summary>
  /// A saved TargetLevel of 12 with flagCount 9 becomes 9 and is saved; lower values stay as they
  /// are.
  /// </summary>
  void FixMaxUserTargetLevel() {
    if (userTargetLevel > flagCount) {
       userTargetLevel = flagCount;
       PlayerPrefs.SetInt("TargetLevel", userTargetLevel);
       PlayerPrefs.Save();
    }
  }

  /// <summary>
  /// True for a save that has FlagCount but no upgradeDone marker, meaning it predates the marker;
  /// Awake writes the marker on every launch.
  /// </summary>
  private bool IsUpgrade() {
    return (PlayerPrefs.HasKey("FlagCount") && !PlayerPrefs.HasKey("upgradeDone"));
  }
  void SetUpgradeDone() {
    PlayerPrefs.SetInt("upgradeDone", 1);
    PlayerPrefs.Save();
  }

  /// <summary>
  /// Sets purchased levels to 0, removes three purchase keys and puts their fields back to -1;
  /// iapAllLevelsUnlocked and the starter pack are left alone, and lifeRestoreTimeStart keeps its
  /// current value until the next load.
  /// </summary>
  public void FlushIAP() {
    net.SendData("Flushing IAP");

    PlayerPrefs.SetInt("iapPurchasedLevels", 0);
    PlayerPrefs.DeleteKey("iapUserMaxLives");
    PlayerPrefs.DeleteKey("iapRestoreTime");
    PlayerPrefs.DeleteKey("iapUnlimitedLives");

    iapUserMaxLives = -1;
    iapRestoreTime = -1.0f;
    iapUnlimitedLives = -1;

    PlayerPrefs.Save();
  }

  public void FlushRateSettings() {
    PlayerPrefs.DeleteKey("rateDone");
    rateDone = 0;
    PlayerPrefs.Save();
  }

  public int GetIapUnlimitedLives() {
    return iapUnlimitedLives;
  }


  /// <summary>
  /// Seconds from a fixed UTC reference; lives are computed only from the difference of two GetTs
  /// values, so the reference itself cancels out.
  /// </summary>
  double GetTs() {
    System.DateTime epoch = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
    return (System.DateTime.UtcNow - epoch).TotalSeconds;
  }


  /// <summary>
  /// A missing lastPlayTs defaults to now, so the first launch counts zero seconds away; a missing
  /// restore time of 0 lets Update add a life at once if lives are below the cap.
  /// </summary>
  void LoadLivesPrefs() {

    lastPlayTs = Convert.ToDouble(PlayerPrefs.GetString("lastPlayTs", GetTs().ToString("R")));
    currentLives = (sbyte) PlayerPrefs.GetInt("lives", maxLives);
    lifeRestoreTimeCurrent = PlayerPrefs.GetFloat("lifeRestoreTimeCurrent", 0.0f);

  }

  /// <summary>
  /// When the app goes to the background, the time is stamped and everything is saved in one batch;
  /// when it comes back, RestoreTimeAndLives credits lives for the time spent away.
  /// </summary>
  void OnApplicationPause(bool paused) {
    if(paused) {
      lastPlayTs = GetTs();

      pPrefsBufferOn = true;
      SavePrefs();
      pPrefsBufferOn = false;
      PlayerPrefs.Save();

      QuitAnalytics();

    } else {
      //when player is re-entering the game
      RestoreTimeAndLives();
    }
  }

  /// <summary>
  /// Lives and rating data load first, because IncLives and BuySuns later in Awake change
  /// currentLives and save it.
  /// </summary>
  void Awake(){
    LoadLivesPrefs();


    LoadRatingInfo();
    Stats.Load();

    if(hackSetFlagCount > 0) {
      flagCount = hackSetFlagCount;
      PlayerPrefs.SetInt("FlagCount", hackSetFlagCount);
      PlayerPrefs.Save();
    }

    net = gameObject.GetComponent<NetworkHttp>();

    // Objects are found by name or path, so renaming one in the scene makes these lookups return
    // null and the calls that follow throw.
    bm = GameObject.Find("BlockMachine").GetComponent<BlockMachine>();
    ambianceController = gameObject.GetComponent<AmbianceController>();
    deathFloor = GameObject.Find("/StarDust/Floor").GetComponent<DeathFloor>();
    deathFloor.SetFloorPosition(this.bm.defaultFloorPosition);


    windowStack = new List<UIDefaultWindow>();

    // The ad windows start hidden; ShowAdsYesNo, ShowAdsLoading and ShowAdsNoChoice show them
    // later.
    uiAdsYesNo = GameObject.Find("/Canvas/VideoPubYesNo").GetComponent<UIAdsYesNo>();
    uiAdsLoading = GameObject.Find("/Canvas/LoadingVideo").GetComponent<UIAdsLoading>();
    uiAdsYesNo.gameObject.SetActive(false);
    uiAdsLoading.gameObject.SetActive(false);

    var uiAdsNoChoiceLocal = GameObject.Find("/Canvas/VideoPubNoChoice").GetComponent<UIAdsNoChoice>();
    uiAdsNoChoiceLocal.gameObject.SetActive(false);
    this.uiAdsNoChoice = uiAdsNoChoiceLocal;


    var uiAdsNoChoiceIAPLocal = GameObject.Find("/Canvas/VideoPubNoChoiceIAP").GetComponent<UIAdsNoChoiceIAP>();
    uiAdsNoChoiceIAPLocal.gameObject.SetActive(false);
    this.uiAdsNoChoiceIAP = uiAdsNoChoiceIAPLocal;

    uiIAPWorld = GameObject.Find("/Canvas/WorldIAP").GetComponent<UIIAPWorld>();
    rateWindow = GameObject.Find("/CanvasRate").GetComponent<UIRateGame>();
    iapLevelsWindow = GameObject.Find("/CanvasIAP").GetComponent<UIIAPLevels>();
    iapBuyButton = GameObject.Find("/Canvas/DemoVersion").GetComponent<UIIAPBuyTop>();
    iapBuySuccess = GameObject.Find("/Canvas/SunpolisPremium").GetComponent<UIIAPBuySuccess>();
    iapPromo1Msg1 = GameObject.Find("/Canvas/IAPPromo1Msg1").GetComponent<UISimpleMsg>();
    iapNoRestore = GameObject.Find("/Canvas/NoRestore").GetComponent<UIIAPNoRestore>();


    this.socialLinkGO = GameObject.Find("/Canvas/SocialDORSALIO");
    socialLinkGO.SetActive(false);

    this.iapWorldIcon = GameObject.Find("/Canvas/IapWorldIcon");
    iapWorldIcon.SetActive(false);

    mainCamLogic = GameObject.Find("MainCamera").GetComponent<MainCamera>();

    tutorial = GameObject.Find("tutorial").GetComponent<Tutorial>();

    controlButtonOB = GameObject.Find("/Canvas/ControlButton");
    controlButton = controlButtonOB.GetComponent<ControlButton>();

    var blockPoolGO = GameObject.Find("BlockPool");
    this.animatorFlag = GameObject.Find("FlagProgression").GetComponent<Animator>();
    this.flagText = GameObject.Find("FlagProgression").GetComponent<Text>();
    this.sunsBox = GameObject.Find("Suns");
    this.sunsText = sunsBox.GetComponent<Text>();
    this.videoWatchButton = GameObject.Find("GainSun");

    // An existing GlobalGO is reused; otherwise one is created with Persistent and AdsManager, and
    // its gameClient supplies every client setting read below.
    var globalGO = GameObject.Find("GlobalGO");
    if (globalGO == null) {
      globalGO = new GameObject("GlobalGO");
      globalGO.AddComponent<Persistent>();
      globalGO.AddComponent<AdsManager>();
    }
    var pers = globalGO.GetComponent<Persistent>();
    this.gameClient = pers.gameClient;

    // adsManager is assigned only when ad-funded lives are enabled, so the methods that call
    // adsManager need that setting on.
    if (!this.gameClient.GetAdsEnabledLives()) {
      sunsBox.SetActive(false);
    } else {
      this.adsManager = globalGO.GetComponent<AdsManager>();
      sunsBox.SetActive(true);
    }

    if (pers.clientSpecific) {
      this.tutorial.SetClient();
    }

    if (this.gameClient.GetSocialLinkAndroid() != string.Empty) {
      this.socialLinkGO.SetActive(true);
    }

    this.publishIosId = this.gameClient.GetIosPublisherId();
    this.publishAndroidId = this.gameClient.GetAndroidPublisherId();


    // Client values replace the field defaults; LoadIAPPrefs, which runs later, can still replace
    // the restore time.
    lifeRestoreTimeStart = this.gameClient.GetLifeRestoreTime();
    maxLivesLevel2 = this.gameClient.GetMaxLivesLevel2();
    maxLivesLevel2LeveId = this.gameClient.GetMaxLivesLevel2LevelId();


    // With both purchases and ad lives enabled, the out-of-lives window is the IAP variant and the
    // world icon starts visible.
    if (this.gameClient.GetIAPEnabled() && this.gameClient.GetAdsEnabledLives()) {
      this.uiAdsNoChoice = uiAdsNoChoiceIAP;
      iapWorldIcon.SetActive(true);
    }



    this.languageManager = LanguageManager.Instance;

    // A non-empty forceLanguage wins over everything; otherwise the device culture is used if the
    // language manager supports it.
    if (forceLanguage != string.Empty) {
        net.SendData("force language: '" + forceLanguage + "'");
        this.languageManager.ChangeLanguage(forceLanguage);
    } else {
      SmartCultureInfo os_cultureinfo = languageManager.GetDeviceCultureIfSupported();

      if (os_cultureinfo != null) {
        // Simplified and traditional Chinese codes are mapped to zh-CHS or zh-CHT before
        // FilterLanguage; when the filter returns an empty string, the culture object itself is
        // applied.
        string languageCode = os_cultureinfo.languageCode.ToLower();
        net.SendData("language supported is: " + languageCode);
        string special = string.Empty;
        if (languageCode == "zh_hans" || languageCode == "zh-hans") {
          special = "zh-CHS";
        }
        if (languageCode == "zh_hant" || languageCode == "zh-hant" || languageCode == "zh-hant_hk") {
          special = "zh-CHT";
        }

        if (special != string.Empty) {
          net.SendData("using special: " + special);
          special = this.gameClient.FilterLanguage(special);

        } else {
          special = this.gameClient.FilterLanguage(os_cultureinfo.languageCode);

        }

        if (special == string.Empty) {
          this.languageManager.ChangeLanguage(os_cultureinfo);
        } else {
          this.languageManager.ChangeLanguage(special);
        }


      } else {
        // With no supported device culture, the client default is used unless the system language
        // is Chinese, and the result still passes through FilterLanguage.
        string gameClientLanguage = this.gameClient.GetLanguage();
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
          gameClientLanguage = "zh-CHS";
        } else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
          gameClientLanguage = "zh-CHT";
        }

        gameClientLanguage = this.gameClient.FilterLanguage(gameClientLanguage);
        this.languageManager.ChangeLanguage(gameClientLanguage);
      }
    }



    // Purchase state must be loaded before the starter-pack check and FixIAPButtonsStates read the
    // iap fields.
    LoadIAPPrefs();

    // Runs once per install: the saved 1 stops a repeat, and the 10 lives are forced, so they can
    // go past the cap.
    if (iapStarterPack10Lives == -1 && this.gameClient.GetPromoBundleCode() == ".promo1") {
      iapStarterPack10Lives = 1;
      PlayerPrefs.SetInt("iapStarterPack10Lives", 1);
      this.BuySuns(10);
      this.iapPromo1Msg1.ShowDelayed();
    }

    // Read after the hackSetFlagCount write above, so a forced count takes effect on this launch.
    flagCount = PlayerPrefs.GetInt("FlagCount");
    SetUpgradeDone();
    FixIAPButtonsStates();
    iapBuyButton.Hide();

    // The expanded story must exist before GetStory indexes GameStory.gameStory.
    this.ExpandGameStory(GameStory.gameStoryFull);

    // The pool is created from poolPrefab only when the scene has none, and it is loaded at once
    // before being linked to this controller.
    if(blockPoolGO == null) {
      blockPoolGO = UnityEngine.Object.Instantiate(this.poolPrefab) as GameObject;
      blockPoolGO.name = "BlockPool";
      blockPoolGO.GetComponent<BlockPool>().InstantLoad();
    }

    blockPool = blockPoolGO.GetComponent<BlockPool>();
    blockPool.LinkGc(this);
    blockPool.LinkTakeGhostParticle();



    LoadLastLevelStoryId();
  }

  /// <summary>
  /// Disables the buttons of items already bought; unlimited lives hides the lives HUD, the world
  /// icon and the video button, and the video button is also hidden when the client disables
  /// single-life ad rewards.
  /// </summary>
  void FixIAPButtonsStates() {
    if (iapUserMaxLives != -1) {
      this.DisableIAPButton("IAP3");
    }
    if (iapRestoreTime != -1.0f) {
      this.DisableIAPButton("IAP4");
    }
    if (iapUnlimitedLives != -1) {
      this.sunsBox.SetActive(false);
      this.iapWorldIcon.SetActive(false);
      this.videoWatchButton.SetActive(false);
    }
    if (!this.gameClient.GetAdsEnabledRestoreSingleLife()) {
      this.videoWatchButton.SetActive(false);
    }
  }

  /// <summary>
  /// Each Level appears levelExtends + 1 times in a row: two levels with levelExtends 2 and 0 give
  /// [A, A, A, B], so many level indices map onto one story entry.
  /// </summary>
  void ExpandGameStory(Level[] gs) {
      int l = 0;
      for(var i=0;i<gs.Length;i++){
        l += gs[i].levelExtends + 1;
      }
      var gameStoryExpanded = new Level[l];

      int sj = 0;
      for(var i=0;i<gs.Length;i++){
        for(var j=0;j<=gs[i].levelExtends;j++){
          gameStoryExpanded[sj] = gs[i];
          sj++;
        }
      }

      GameStory.gameStory = gameStoryExpanded;
  }


  void Start(){
    // A vSyncCount of 0 with a target frame rate of -1 lets the platform choose its default frame
    // rate.
    Physics.defaultSolverIterations = 5;
    QualitySettings.vSyncCount = 0;
    Application.targetFrameRate = -1;

    LoadTutorialPrefs();
    uiIAPWorld.gameObject.SetActive(false);

    this.MusicBouttonImage = GameObject.Find("/Canvas/DeleteProgression/Music/ButtonMusic").GetComponent<UnityEngine.UI.Image>();
    this.SoundsBouttonImage = GameObject.Find("/Canvas/DeleteProgression/Sounds/ButtonSounds").GetComponent<UnityEngine.UI.Image>();
    this.ButtonRight = GameObject.Find("/Canvas/DeleteProgression/Replay/ButtonRight").GetComponent<UnityEngine.UI.Image>();
    this.ButtonLeft = GameObject.Find("/Canvas/DeleteProgression/Replay/ButtonLeft").GetComponent<UnityEngine.UI.Image>();
    this.OverGO = GameObject.Find("Over");
    this.OverPause = GameObject.Find("/MainCamera/FollowCamera/OverPause");
    this.animOverPause = OverPause.GetComponent<Animator>();
    OverPause.SetActive(false);
    this.CheckpointNumber = GameObject.Find("CheckpointNumber").GetComponent<Text>();
    flagButton = GameObject.Find("FlagButton");
    scoreBox = GameObject.Find("Points");
    scoreText = scoreBox.GetComponent<Text>();
    BouncescoreBox = GameObject.Find("Bounces");
    BouncescoreText = BouncescoreBox.GetComponent<Text>();
    BouncescoreBox.SetActive(false);

    animatorPoints = scoreBox.GetComponent<Animator>();
    animatorBounce = BouncescoreBox.GetComponent<Animator>();

    iapPromo1Msg1.SetTextKey("iap_promo1_desc2");

    // A forced level is used for this session, and TargetLevel is then set to flagCount, so a
    // later normal launch starts at the highest checkpoint.
    if (ForceLevel == -1) {
      userTargetLevel = PlayerPrefs.GetInt("TargetLevel");
      FixMaxUserTargetLevel();
    } else {
      PlayerPrefs.SetInt("TargetLevel", ForceLevel);
      userTargetLevel = PlayerPrefs.GetInt("TargetLevel", ForceLevel);
      PlayerPrefs.SetInt("TargetLevel", flagCount);
    }


    currentLevel = userTargetLevel;

    // Grants unlimited lives quietly, with no success popup.
    if (forceUnlimitedLives) {
      this.BuyUnlimitedLivesSuccess(true);
    }

    audioplayer = GameObject.Find("AudioPlayer");
    soundManager = (AudioManage)audioplayer.GetComponent(typeof(AudioManage));
    // Must come after soundManager is found, because the toggles call into it and change the
    // button sprites.
    LoadAudioPrefs();


    sun = GameObject.Find("CircleSun").GetComponent<Sun>();
    // Blocks are cleaned up at half the widest frustum width from the camera.
    bm.SetCleanupAuto(mainCamLogic.GetMaxFrustumWidth() / 2f);
    DelButton = GameObject.Find("DeleteProgression");
    // Replaces the GainSun object found in Awake with the child of the options panel.
    videoWatchButton = DelButton.transform.Find("GainSun").gameObject;
    DelButton.transform.Find("Restore").gameObject.SetActive (false);

    setBehaviorAndroid ();

    if (!this.gameClient.GetAndroidGp()) {
      DelButton.transform.Find("LeaderBoards").gameObject.SetActive(false);
    }

    if (!this.gameClient.GetLeaderboardEnabled()) {
      DelButton.transform.Find("LeaderBoards").gameObject.SetActive(false);
    }

    DelButton.SetActive(false);
    CheckpointNumber.text = userTargetLevel.ToString();

    // The block machine is booted and lives are refilled before the first resetScene builds the
    // scene.
    bm.Boot();
    RestoreTimeAndLives();

    // firstPlay stays true only for this reset, so PersistStats does not report scores at launch.
    this.firstPlay = true;
    resetScene();
    this.firstPlay = false;

    PauseGame(false);


    // Runs for the rest of the scene, updating the world icon every five seconds.
    StartCoroutine(StatusCheck());
  }

  /// <summary>
  /// Counts time away plus time already spent on the current life. Example: 180 s per life, 60 s
  /// left (120 s spent), 400 s away: the total is 520, so 2 lives are added, 520 % 180 = 160 s
  /// carry over, and 20 s remain on the timer.
  /// </summary>
  void RestoreTimeAndLives() {
    double now = GetTs();
    float timeCountedFromLastStart = (float)(now - lastPlayTs) + (lifeRestoreTimeStart - lifeRestoreTimeCurrent);
    lastPlayTs = now;

    float leftOver = Mathf.Round(timeCountedFromLastStart % lifeRestoreTimeStart);
    // The cast to sbyte drops the fraction and Min keeps the count at 127 or less; Max turns a
    // negative count, from a clock set back, into 0.
    sbyte livesFromPreviousLiveLoss = (sbyte)Mathf.Min(timeCountedFromLastStart / lifeRestoreTimeStart, sbyte.MaxValue);
    livesFromPreviousLiveLoss = (sbyte) Mathf.Max(livesFromPreviousLiveLoss, 0);

    // Not forced, so the added lives stop at the current cap.
    IncLives(livesFromPreviousLiveLoss, false);
    lifeRestoreTimeCurrent = lifeRestoreTimeStart - leftOver;

    SetLivesText();
  }

  public string GetText(string msgKey) {
    return this.languageManager.GetTextValue(msgKey);
  }
  /// <summary>
  /// A negative target leaves currentLevel as it is, raised to 0 if that is also negative.
  /// </summary>
  void LoadStartCheckpoint(){
    if(userTargetLevel >= 0){
      currentLevel = userTargetLevel;
    } else if (currentLevel < 0){
      currentLevel = 0;
    }
  }
  public int GetCurrentStory() {
    return currentStory;
  }
  public int GetCurrentLevel() {
    return currentLevel;
  }
  public string GetCurrentLevelTitle() {
    return currentLevel.ToString();
  }
  /// <summary>
  /// A bought cap wins, then the higher cap for late levels, then the default; the bought int is
  /// cast to sbyte.
  /// </summary>
  public sbyte GetCurrentMaxLives() {
    if (iapUserMaxLives >= 0) {
      return (sbyte) iapUserMaxLives;
    }
    if (userTargetLevel >= maxLivesLevel2LeveId) {
      return maxLivesLevel2;
    }
    return maxLives;
  }
  public bool IsOnFirstLevel() {
    return flagCount == 0;
  }
  public bool IsPremium() {
    return iapAllLevelsUnlocked == 1;
  }
  public int GetUserTargetLevel()
  {
    return userTargetLevel;
  }
  /// <summary>
  /// Called when a flag is touched; the target moves up one, and flagCount rises only when the
  /// target passes it: target 4 with flagCount 4 makes both 5 and clears the story id, so the new
  /// highest checkpoint gets a fresh random story.
  /// </summary>
  public void IncFlagCount(){
    this.flagTouchedCount++;

    userTargetLevel++;
    if(userTargetLevel > flagCount) {
      flagCount++;
      PlayerPrefs.SetInt("FlagCount", flagCount);
      lastLevelStoryId = -1;
    }
    // Adding rateShowFrequency does not change the remainder, so this fires when flagTouchedCount
    // is a multiple of it; Invoke waits 8 seconds of scaled time.
    if(rateDone == 0 && (flagTouchedCount + rateShowFrequency) % rateShowFrequency == 0) {
      Invoke("ShowRateWindow", 8.0f);
    }


    SetFlagCountText();

    // Only written here; it reaches disk at the next PlayerPrefs.Save.
    PlayerPrefs.SetInt("TargetLevel", userTargetLevel);
    animatorFlag.Play("PlusOneflag",-1,0f);

    HideHudElements();
    StartCoroutine(ReplaceBlocks());
  }

  /// <summary>
  /// Stops horizontal motion, makes the sun kinematic and tweens it up to y 60 over 1.5 s while the
  /// block machine moves the old level out from the last flag's x; physics returns 5 s later in
  /// ResumeAfterLevelOut, and hardPause stays set until ResumeAfterLevelChange.
  /// </summary>
  IEnumerator ReplaceBlocks(){
    hardPause = true;

    bm.Pause();

    sun.rb.velocity = new Vector2(0, sun.rb.velocity.y);
    sun.rb.isKinematic = true;
    sun.StopBigFlame();
    sun.StopFlame();

    LeanTween.move(sun.gameObject, new Vector3(sun.transform.position.x,60f,sun.transform.position.z), 1.5f).setEase(LeanTweenType.easeOutQuad);
    // Needs SetLastTouchedFlag to have been called for the flag that triggered this.
    bm.MoveOut(lastTouchedFlag.GetParent().GetRootGO().transform.position.x);

    Invoke("ResumeAfterLevelOut", 5f);

    yield return null;
  }

  public void ResumeAfterLevelChange() {
    ShowHudElements();
    hardPause = false;
  }

  public bool IsHardPaused() {
    return this.hardPause;
  }

  void ResumeAfterLevelOut(){
    sun.rb.isKinematic = false;
  }

  /// <summary>
  /// A negative envId keeps the current ambiance; the death floor always moves to the level's
  /// height.
  /// </summary>
  public void SetEnvironment() {
    if (bm.currentLvlInfo.envId >= 0) {
      ambianceController.Change(bm.currentLvlInfo.envId);
    }
    deathFloor.Fix(bm.currentLvlInfo.deathFloorHeight);
  }

  public void SetLastTouchedFlag(Flag f){
    lastTouchedFlag = f;
  }

  public Flag GetLastTouchedFlag(){
    return lastTouchedFlag;
  }



  /// <summary>
  /// Only x is tested. With a frustum 20 wide, the camera at x 0 and scale 1.5, points with -15
  /// &lt; x &lt; 15 count as visible.
  /// </summary>
  public bool IsVisible(Vector3 point, float scale){

    Vector2 frustumSize = mainCamLogic.GetFrustumSize(Mathf.Abs(Camera.main.transform.position.z));

    float rightBorder = Camera.main.transform.position.x + (frustumSize.x/2f) * scale;
    float leftBorder = Camera.main.transform.position.x - (frustumSize.x/2f) * scale;

    if(point.x < rightBorder && point.x > leftBorder){
      return true;
    }
    return false;
  }

  /// <summary>
  /// At the cap the timer stays at or below 0 without adding lives; DecLives restarts it, so a full
  /// timer runs after each loss.
  /// </summary>
  void Update(){
    if(lifeRestoreTimeCurrent <= 0) {
      //life restoration countdown ended, try to add a life.
      sbyte maxLives = GetCurrentMaxLives();

      if (currentLives < maxLives) {
        lifeRestoreTimeCurrent = lifeRestoreTimeStart;
        IncLives(1, false);
      }

    } else {
      //decrease refresh countdown
      lifeRestoreTimeCurrent -= Time.unscaledDeltaTime;
    }



    // A tap either launches the sun or, during a run, closes the tutorial box or the focused
    // window.
    if(Input.GetMouseButtonDown(0) && !inputBlocked){
      if(gameon == false){
        // Launching needs no tutorial timer, a ready scene, no modal window, a closed options
        // panel and a tap that is not on UI.
        if (tutorial.IsTimerEnabled() == false && isReady && showingModalWindow == false && DelButton.activeSelf == false && EventSystem.current.IsPointerOverGameObject() == false) {
          // The tutorial box pauses time, so it is hidden before the launch.
          if (Time.timeScale == 0) {
            tutorial.HideBox();
          }

          tutorial.ShowControls (false);
          gameon = true;
          sun.Launch();


        if (tutorial.isEnabled == false) {
          ShowHudElements();
        }

        }
      } else {
        // During a run, a paused hideable tutorial box takes priority over the focused window.
        if (tutorial.isEnabled && tutorial.canHide == true && DelButton.activeSelf == false && rateWindow.isEnabled() == false && showingModalWindow == false && Time.timeScale == 0) {
          tutorial.HideBox();
        } else if (focusedWindow != null) {
          StartCoroutine(HideFocusedWindowDelay());
        }


      }
    }





  }

  public void CloseAllWindowsAndResume() {
    tutorial.HideBoxForce();
    deletePlayerPrefsNO();
  }
  public GameObject GetCurrentWindow() {
    return tutorial.currentTextBox;
  }


  public IUIBasic GetFocusedWindow() {
    return focusedWindow;
  }
  public void SetFocusedWindow(IUIBasic win) {
    focusedWindow = win;
  }


  //options
  public void ToggleMusic() {
    if(MusicBouttonImage.sprite == OnSound){
      MusicBouttonImage.sprite = OffSound;
    }else{
      MusicBouttonImage.sprite = OnSound;
    }
    soundManager.MusicToggle();
  }
  /// <summary>
  /// Both branches refresh the feather and back volumes so the new mute state applies to sounds
  /// that are already playing.
  /// </summary>
  public void ToggleSounds() {
    if(soundManager.SoundOff == false){
      soundManager.SoundOff = true;
      SoundsBouttonImage.sprite = OffSound;
      soundManager.SetVolumeFeather();
      soundManager.SetVolumeBack();
    }else{
      soundManager.SoundOff = false;
      SoundsBouttonImage.sprite = OnSound;
      soundManager.SetVolumeFeather();
      soundManager.SetVolumeBack();
    }
  }


  //achievements
  public void IncBlockTouchCount(){
    blockTouchCount++;
    Stats.blockTouchCount++;

    ShowBounces();
  }


  /// <summary>
  /// Stats are always saved; scores are reported only when leaderboards are enabled and this is not
  /// the first reset at launch.
  /// </summary>
  private void PersistStats(){
    Stats.Save();

    if (gameClient.GetLeaderboardEnabled() && this.firstPlay == false) {
      // The first time this check runs, it records that and goes ahead without checking platform
      // support; later runs need PlatformUtils.Supported.
      int gpgInstallChecked = PlayerPrefs.GetInt("gpgInstallChecked", 0);
      bool supportedThenProceed = false;
      if (gpgInstallChecked == 0) {
        PlayerPrefs.SetInt("gpgInstallChecked", 1);
        PlayerPrefs.Save();
        supportedThenProceed = true;
      } else if (GooglePlayGames.OurUtils.PlatformUtils.Supported) {
        print("GPG supported.");
        supportedThenProceed = true;
      } else {
        print("GPG NOT supported.");
      }

      // Reports right away if already signed in; otherwise the report waits for a successful
      // sign-in in ReportScoreCallback.
      if (supportedThenProceed) {
        if (PlayGamesPlatform.Instance.IsAuthenticated() == false) {
          Social.localUser.Authenticate(ReportScoreCallback);
        } else {
          ReportScore();
        }
      }
    }
  }

  private void ReportScoreCallback(bool success) {
    if (success) {
      ReportScore();
    }
  }

  private void ShowLeaderboardCallback(bool success) {
    if (success) {
      Social.ShowLeaderboardUI();
    } else{
      net.SendData("Showlboard: Failed to authenticate");

    }
  }


  /// <summary>
  /// Bounces are reported first, and PersistCallback reports flagCount only if that first report
  /// succeeded.
  /// </summary>
  private void ReportScore() {
    Social.ReportScore(Stats.blockTouchCount, platformLeaderboardTopBouncers, PersistCallback);
  }

  private void PersistCallback(bool result) {
    if(result){
      print("success!!!");

      Social.ReportScore(flagCount, platformLeaderboardTopFlags, (bool success) => {
        print("top flags success");
      });
    }else{
      print("fail!!!");
    }
  }



  private void ComputeLivesFromTime() {

  }


  /// <summary>
  /// Sets up a new run: stats, sun and camera are reset, the Over overlay fades to OverStartColor
  /// over 3.5 s, and then OnSceneReady runs.
  /// </summary>
  public void Restart(){ //when player dies for instance
    ShowBounces();

    this.blockTouchCount = 0;
    if(soundManager.MusicOff == false)  {
      soundManager.PlaySound(this.startsong);
    }

    gameon = false;
    currentKilometer = 0;
    traveledDistance = 0f;

    sun.Reset();

    mainCamLogic.InstantTrack();
    HideHudElements();


    LeanTween.color(OverGO, this.OverStartColor, 3.5f).setOnComplete(OnSceneReady).setEase(LeanTweenType.linear);

    PauseGame(false);
    // Adding the negative score brings it to 0, so the HUD text and Stats.ghostCount update as
    // well.
    AddPoints(score * -1);
    SetLivesText();

  }

  /// <summary>
  /// Reached after the intro and after each fade; a player with no lives gets the out-of-lives
  /// window here.
  /// </summary>
  private void OnSceneReady() {
    if (introDone == false) {
      return;
    }

    isReady = true;
    CheckLives();


    ShowHudElements();
    OverGO.SetActive(false);

  }


  public bool IsInputBlocked() {
    return inputBlocked;
  }


  /// <summary>
  /// Blocks input, shows the overlay and stops time; OnHideBackPause undoes all three.
  /// </summary>
  public void ShowBackPause(){
    inputBlocked = true;
    OverPause.SetActive(true);
    PauseGame(true);
    hardPause = true;
  }
  public void OnShowBackPauseEnd(){
    OnShowBackPause(OnShowBackPauseParam);
  }

  /// <summary>
  /// The animator then runs its end state; OnHideBackPause resets the flag so the overlay can play
  /// again.
  /// </summary>
  public void HideBackPause() {
    animOverPause.SetBool("end", true);
  }

  /// <summary>
  /// Real-time wait, so it still finishes while Time.timeScale is 0.
  /// </summary>
  IEnumerator HideFocusedWindowDelay(){
    yield return new WaitForSecondsRealtime(0.3f);
    if (this.focusedWindow != null) {
      this.focusedWindow.Hide();
    }
  }

  /// <summary>
  /// inputBlocked is cleared before HideIAPWorld, which would otherwise do nothing.
  /// </summary>
  public void OnHideBackPause(){
    animOverPause.SetBool("end", false);
    animOverPause.Play("PauseOver");
    OverPause.SetActive(false);
    inputBlocked = false;
    hardPause = false;

    HideIAPWorld();
  }

  public void AddTraveled(float dist){
    traveledDistance += dist;
  }

  public bool IsStart(){
    return (currentKilometer == 0);
  }
  public void SetNewCheckPoint(){
    traveledDistance = 0f;
  }

  public void ResetToNextLevel(){
    traveledDistance = 0f;
    currentLevel++;
  }

  /// <summary>
  /// With kmLength 5 and a kilometerFactor of 10, a distance of 50 gives kilometer 5, which is a
  /// checkpoint.
  /// </summary>
  public bool IsCheckPoint(){
    currentKilometer = Mathf.FloorToInt(traveledDistance / kilometerFactor);
    if(currentKilometer >= GameStory.gameStory[currentStory].kmLength){
      return true;
    }
    return false;
  }

  public float GetDifficulty(){
    return difficulty;
  }

  private int currentStory;

  /// <summary>
  /// An index inside the expanded story returns that entry; anything else counts as past the story
  /// and gets a stored or random story.
  /// </summary>
  public Level GetStory() {
    gameStoryEnded = false;
    for(int i=0;i<GameStory.gameStory.Length;i++){
      if(currentLevel == i){
        currentStory = i;
        if(currentStory >= GameStory.gameStory.Length){
          print("gamestory is ended");
          gameStoryEnded = true;
        }

        return GameStory.gameStory[i];
      }
    }
    gameStoryEnded = true;

    int rndIndex = 0;
    if (IsLastLevel() == true) {
      if(lastLevelStoryId == -1) {
        // Random.Range with ints excludes its upper bound; the start skips every copy of the first
        // story entry, so with levelExtends 50 indices 0 to 50 are never picked.
        rndIndex = UnityEngine.Random.Range(GameStory.gameStoryFull[0].levelExtends + 1, GameStory.gameStory.Length);
      } else {
        rndIndex = lastLevelStoryId;
      }
    } else if(lastPlayedStoryId == -1) {
      // The pick is stored so later resets of the same checkpoint reuse it until ResetLastPlayed
      // or deletePlayerPrefs clears it.
      rndIndex = UnityEngine.Random.Range(GameStory.gameStoryFull[0].levelExtends + 1, GameStory.gameStory.Length); //remove first beach level from random
      lastPlayedStoryId = rndIndex;
    } else {
      rndIndex = lastPlayedStoryId;
    }

    // Keeps a stored index from an older, longer story inside the current array.
    if(rndIndex > GameStory.gameStory.Length-1){
      rndIndex = GameStory.gameStory.Length-1;
    }


    currentStory = rndIndex;
    return GameStory.gameStory[rndIndex];


  }


  private Flag lastTouchedFlag;

  Animator animatorPoints;
  Animator animatorBounce;
  public Animator animOverPause;

  /// <summary>
  /// Nothing shows while the sun is dead or before the intro; the lives box needs ad lives without
  /// unlimited lives.
  /// </summary>
  public void ShowHudElements(){
    if (!sun.alive || !introDone) {
      return;
    }
    flagButton.SetActive (true);
    scoreBox.SetActive(true);
    if(gameClient.GetAdsEnabledLives() && iapUnlimitedLives != 1){
      sunsBox.SetActive(true);
    }

    if (gameClient.GetStatsBouncesEnabled()) {
      BouncescoreBox.SetActive(true);
    }
    if (ShouldShowIAPWorldIcon()) {
      ShowIAPWorldIcon();
    }
  }

  /// <summary>
  /// The icon needs an ad connection, no unlimited lives, purchases enabled, a live sun, a finished
  /// intro, a ready scene, no options panel, no tutorial slide, no hard pause and a checkpoint
  /// above 0.
  /// </summary>
  public bool ShouldShowIAPWorldIcon() {
    return this.IsConnected() && iapUnlimitedLives == -1 && this.gameClient.GetIAPEnabled() && this.sun.alive && this.introDone && this.isReady
      && this.DelButton.activeSelf == false && tutorial.IsCurrentShowingSlide() == false && this.hardPause == false && this.userTargetLevel > 0;
  }

  public void HideIAPWorldIcon() {
    iapWorldIcon.SetActive(false);
  }

  public void ShowIAPWorldIcon() {
    iapWorldIcon.SetActive(true);
  }


  /// <summary>
  /// Hides every HUD element; the lives box and icon are hidden only when their feature is enabled,
  /// and HideIAPWorldIcon hides the icon in any case.
  /// </summary>
  public void HideHudElements(){
    this.flagButton.SetActive (false);
    scoreBox.SetActive(false);
    BouncescoreBox.SetActive(false);
    if(gameClient.GetAdsEnabledLives()){
      sunsBox.SetActive(false);
    }

    if (gameClient.GetStatsBouncesEnabled()){
      BouncescoreBox.SetActive(false);
    }
    if (gameClient.GetIAPEnabled()) {
      iapWorldIcon.SetActive(false);
    }
    HideIAPWorldIcon();
  }

  public void HideHudScore(){
    scoreBox.SetActive(false);
    if(gameClient.GetAdsEnabledLives()){
      sunsBox.SetActive(false);
    }
  }


  /// <summary>
  /// Opens the options panel: sounds pause, time stops and the checkpoint selector starts at the
  /// current target.
  /// </summary>
  public void ShowdeletepPrefs(){
    if (btnOptionsEnabled == false || showingModalWindow) {
      return;
    }

    soundManager.PauseAllSounds(true);

    if(Time.timeScale == 0){
      tutorial.HideBoxForce();
    }

    HideHudElements();
    DelButton.SetActive(true);
    selectUserTargetLevel = userTargetLevel;
    // Each arrow is grey at its end of the range: target 0 with flagCount 3 has left grey and
    // right active, and target 3 with flagCount 3 has the reverse.
    if (selectUserTargetLevel == 0 && flagCount == 0) {
      ButtonRight.color = GrayArrowColor;
      ButtonLeft.color = GrayArrowColor;
    } else if (selectUserTargetLevel > 0 && selectUserTargetLevel < flagCount) {
      ButtonRight.color = ActiveArrowColor;
      ButtonLeft.color = ActiveArrowColor;
    } else if (selectUserTargetLevel == 0 && flagCount > 0) {
      ButtonRight.color = ActiveArrowColor;
      ButtonLeft.color = GrayArrowColor;
    } else {
      ButtonRight.color = GrayArrowColor;
      ButtonLeft.color = ActiveArrowColor;
    }

    CheckpointNumber.text = selectUserTargetLevel.ToString();
    PauseGame(true);

  }


  void EnableTutorial(){
    tutorial.isEnabled = true;
    tutorial.HideBox();
  }

  /// <summary>
  /// Writes 0 for TutorialEnabled without saving to disk; afterwards IsTutorialEnabled returns
  /// false.
  /// </summary>
  void DisableTutorial(){
    tutorial = null;
    PlayerPrefs.SetInt("TutorialEnabled", 0);
  }

  public bool IsTutorialEnabled() {
    return (tutorial != null);
  }





  /// <summary>
  /// Shows lives against the current cap, such as "7/50".
  /// </summary>
  void SetLivesText(){
    sunsText.text = currentLives.ToString() + "/" + GetCurrentMaxLives();
  }

  /// <summary>
  /// With target 3 and flagCount 7 it shows "3/7"; with both at 7, "7"; past the story, the count
  /// runs against the last story index, as in "3/119" for 120 entries.
  /// </summary>
  void SetFlagCountText() {
    string flagCountStr = flagCount.ToString();
    string currentStr = flagCount.ToString();
    if (userTargetLevel != flagCount) {
      currentStr = userTargetLevel.ToString();
    }
    if (gameStoryEnded == true) {
      this.flagText.text = currentStr + "/" + (GameStory.gameStory.Length - 1);
    } else if (userTargetLevel != flagCount) {
      this.flagText.text = userTargetLevel.ToString() + "/" + flagCountStr;
    } else {
      this.flagText.text = flagCountStr;
    }
  }

  public void SetFlagCount(int fCount) {
    flagText.text = fCount.ToString();
    flagCount = fCount;
  }

  /// <summary>
  /// Clears progress, rating and tutorial keys but keeps lives, audio and purchase keys;
  /// firstLaunch makes the reloaded scene show the intro again.
  /// </summary>
  public void deletePlayerPrefs(){
    print("DELETE player prefs");

    net.SendData("DELETE PLAYER PREFS!");

    PlayerPrefs.DeleteKey("TargetLevel");
    PlayerPrefs.DeleteKey("LastLevelStoryId");
    PlayerPrefs.DeleteKey("LastPlayedStoryId");
    PlayerPrefs.DeleteKey("rateDone");
    PlayerPrefs.DeleteKey("flagTouchedCount");
    PlayerPrefs.DeleteKey("TutorialEnabled");
    PlayerPrefs.DeleteKey("FlagCount");
    PlayerPrefs.DeleteKey("tuto_birdControlDone");
    PlayerPrefs.DeleteKey("tuto_powerFlameDone");
    PlayerPrefs.Save();

    Stats.Delete();
    Stats.blockTouchCount = 0;
    ShowBounces();

    rateDone = 0;
    flagTouchedCount = 0;
    this.userTargetLevel = 0;
    this.lastLevelStoryId = -1;
    this.lastPlayedStoryId = -1;
    SetFlagCount(0);
    soundManager.PlayButtonSound();
    Globals.firstLaunch = true;
    DelButton.SetActive(false);
    PauseGame(true);
    reloadScene(0);
  }

  public void ShowRateWindow() {
    this.focusedWindow = rateWindow;
    rateWindow.Show();
  }
  public void ShowBuySuccess() {
    iapBuySuccess.Show();
    soundManager.PlayGameSound(soundManager.LevelChange[3], true);
  }

  public void ShowNoRestore() {
    iapNoRestore.Show();
  }

  public void ShowAdsLoading() {
    this.uiAdsYesNo.Hide();
    this.uiAdsNoChoice.Hide();
    this.uiAdsLoading.Show();
  }

  /// <summary>
  /// The yes/no window shows a loading or ready state and polls adsManager.IsAvailable for changes;
  /// a failed show switches to the loading window.
  /// </summary>
  public void ShowAdsYesNo(VideoCallback cb) {
    if (adsManager.IsAvailable() == false) {
      this.uiAdsYesNo.SetLoading();
    } else {
      this.uiAdsYesNo.SetReady();
    }

    this.adsManager.OnShowFailedCallback = ShowAdsLoading;

    this.uiAdsYesNo.OnStatusChangeCallback = this.adsManager.IsAvailable;
    this.uiAdsYesNo.OnConfirmCallback = cb;
    this.uiAdsYesNo.ShowDelayed();
    this.uiAdsLoading.Hide();
  }

  /// <summary>
  /// Sets the close callback before confirming so the queued video is removed when the window
  /// closes.
  /// </summary>
  public void HideAdsYesNoConfirm() {
    this.uiAdsYesNo.OnCloseCallback = this.adsManager.UnqueueVideo; //for android.
    this.uiAdsYesNo.ConfirmAndHide();
  }

  public void HideAdsYesNoCancel() {
    this.uiAdsYesNo.Hide();
  }

  public void HideAdsLoading() {
    this.uiAdsLoading.Hide();
  }

  /// <summary>
  /// Ignored while the back-pause overlay blocks input.
  /// </summary>
  public void HideIAPWorld() {
    if (uiIAPWorld != null && inputBlocked == false) {
      uiIAPWorld.Hide();
    }
  }

  /// <summary>
  /// The reward is either a full refill or one life, depending on the client setting; the options
  /// panel is then closed.
  /// </summary>
  public void ShowVideo(){
    if (this.gameClient.GetAdsRewardRestoresMaxLives()) {
      this.adsManager.OnCompleteCallback = this.ResetLivesAndClose;
    } else {
      this.adsManager.OnCompleteCallback = this.AddLifeAndClose;
    }
    this.adsManager.Show("Add_sun");
    this.deletePlayerPrefsNO();
  }

  public void ShowVideoNoClose(){
    if (this.gameClient.GetAdsRewardRestoresMaxLives()) {
      this.adsManager.OnCompleteCallback = this.ResetLivesAndClose;
    } else {
      this.adsManager.OnCompleteCallback = this.AddLifeAndClose;
    }
    this.adsManager.Show("Add_sun");
  }

  /// <summary>
  /// Confirming calls adsManager.Show directly, and the reward callback set above runs when the
  /// video completes.
  /// </summary>
  public void ShowAdsNoChoice() {
    if (this.gameClient.GetAdsRewardRestoresMaxLives()) {
      this.adsManager.OnCompleteCallback = this.ResetLivesAndClose;
    } else {
      this.adsManager.OnCompleteCallback = this.AddLifeAndClose;
    }


    this.uiAdsNoChoice.OnConfirmCallback = this.adsManager.Show;
    this.uiAdsNoChoice.OnStatusChangeCallback = this.adsManager.IsAvailable;

    this.uiAdsNoChoice.Show();
  }

  public void ShowIAPLevelsPopup() {
    this.focusedWindow = iapLevelsWindow;
    iapLevelsWindow.ShowPopup();
  }
  public void ShowIAPLevelsWindow() {
    iapLevelsWindow.ShowMenu();
  }

  /// <summary>
  /// Opened as non-modal, after the out-of-lives window is hidden.
  /// </summary>
  public void ShowIAPWorldWindow() {
    this.uiAdsNoChoice.Hide();
    this.uiIAPWorld.SetModal(false);
    this.uiIAPWorld.Show();
  }






  public void OpenSocialLink() {
    Application.OpenURL(this.gameClient.GetSocialLinkAndroid());
  }

  /// <summary>
  /// Turns the reminder off before opening the store page for the Android package id.
  /// </summary>
  public void RateGame() {
    TurnoffRatingReminder();
    Application.OpenURL("market://details?id="+this.publishAndroidId);
  }

  public void QuitGame() {
    Debug.Log("quitting game.");
    Application.Quit();
  }

  public void ShowHighScores() {
    Debug.Log("Show highscores.");

    if (PlayGamesPlatform.Instance.IsAuthenticated() == false) {
      Social.localUser.Authenticate(ShowLeaderboardCallback);
    } else {
      ShowLeaderboardCallback(true);
    }


  }

  public void ShowAchievements() {
    Debug.Log("Show achivements.");
    Social.ShowAchievementsUI();
  }

  public void SubmitScore() {
    long yourScoreForLeaderboard = 12345L;
    Social.ReportScore(yourScoreForLeaderboard, "yourLeaderboardIDinQuotes", SocialManager.HighScoreCheck);
  }

  /// <summary>
  /// Zero or fewer lives leads to OnOutOfLives.
  /// </summary>
  public void CheckLives() {
    if(currentLives <= 0) {
      OnOutOfLives();
    }
  }





  /// <summary>
  /// Builds the scene again: stats and powers are reset first, the tutorial is enabled only at
  /// checkpoint 0, and LoadStartCheckpoint sets currentLevel before Restart and the block machine
  /// reset.
  /// </summary>
  void resetScene(){
    PersistStats();
    ResetPowers();

    sun.alive = true;
    tutorial.HideBoxForce();

    if(userTargetLevel == 0){
      tutorial.Reset();
      EnableTutorial();
    } else {
      tutorial.isEnabled = false;
    }

    LoadStartCheckpoint();
    Restart();
    bm.ClearAll();
    bm.Reset();

    mainCamLogic.InstantTrack();



    SetFlagCountText();

    // On first launch the intro plays and the ambiance and floor jump into place; later resets
    // move them with transitions.
    if(Globals.firstLaunch) {
      tutorial.ShowIntro();
      Globals.firstLaunch = false;
      ambianceController.ChangeInstant(bm.currentLvlInfo.envId);
      deathFloor.InstantFix(this.bm.currentLvlInfo.deathFloorHeight);
    } else {
      ambianceController.Change(bm.currentLvlInfo.envId);
      deathFloor.Fix(this.bm.currentLvlInfo.deathFloorHeight);
    }



  }

  /// <summary>
  /// Turns off any active power so the new run starts without one, stopping the feather sound with
  /// it.
  /// </summary>
  void ResetPowers(){
    if(sun.BackReserveOn){
      sun.BackReserveOn = false;
    }
    if(sun.BackOn){
      sun.resetBack();
    }
    if(sun.FeatherOn){
      sun.StopFeather();
      soundManager.StopFeather();
    }
  }


  /// <summary>
  /// Writes the current time as lastPlayTs, so the next RestoreTimeAndLives counts from this save.
  /// </summary>
  private void SaveLives() {
    PlayerPrefs.SetFloat("lifeRestoreTimeCurrent", lifeRestoreTimeCurrent);
    PlayerPrefs.SetString("lastPlayTs", GetTs().ToString("R"));
    PlayerPrefs.SetInt("lives", currentLives);

    if(!pPrefsBufferOn) PlayerPrefs.Save();
  }

  /// <summary>
  /// Sets lives to the current cap, whatever they were before.
  /// </summary>
  private void ResetLives() {
    print("Resetting lives");
    currentLives = this.GetCurrentMaxLives();
    SaveLives();
    SetLivesText();
  }

  private void DisableIAPButton(string id) {
    uiIAPWorld.transform.Find(id).GetComponent<Button>().interactable = false;
  }

  public void BuySunsSuccess(int amount) {
    this.ShowBuySuccess();
    this.HideBackPause();
    this.BuySuns(amount);
    this.HideIAPWorld();
  }

  /// <summary>
  /// Forced, so bought lives can go past the cap: 10 bought at 48/50 gives 58/50; the amount is
  /// cast to sbyte.
  /// </summary>
  public void BuySuns(int amount) {
    this.IncLives((sbyte)amount, true);
    SaveLives();
  }

  /// <summary>
  /// quiet skips the popup, the overlay and the refill; in either case the new cap is stored and
  /// its button disabled.
  /// </summary>
  public void BuyMaxLivesSuccess(int max, bool quiet) {
    if (!quiet) {
      this.ShowBuySuccess();
      this.HideBackPause();
    }

    PlayerPrefs.SetInt("iapUserMaxLives", max);
    this.DisableIAPButton("IAP3");
    iapUserMaxLives = max;
    PlayerPrefs.Save();

    if (!quiet && currentLives < this.GetCurrentMaxLives()) {
      this.ResetLives();
    }

    SetLivesText();

    this.FixIAPButtonsStates();
    if (!quiet) {
      this.HideIAPWorld();
    }
  }

  /// <summary>
  /// Also shortens a running countdown: a purchase of 60 s with 150 s left sets the timer to 60.
  /// </summary>
  public void BuyRestoreTimeSuccess(float rTime, bool quiet) {
    if (!quiet) {
      this.ShowBuySuccess();
      this.HideBackPause();
    }

    PlayerPrefs.SetFloat("iapRestoreTime", rTime);
    this.DisableIAPButton("IAP4");
    iapRestoreTime = rTime;
    lifeRestoreTimeStart = rTime;
    if (lifeRestoreTimeCurrent > rTime) {
      lifeRestoreTimeCurrent = rTime;
    }
    PlayerPrefs.Save();

    if (!quiet && currentLives < this.GetCurrentMaxLives()) {
      this.ResetLives();
    }

    this.FixIAPButtonsStates();
    if (!quiet) {
      this.HideIAPWorld();
    }
  }

  /// <summary>
  /// Besides the flag, this hides the lives box; OnOutOfLives and ShouldShowIAPWorldIcon check
  /// iapUnlimitedLives.
  /// </summary>
  public void BuyUnlimitedLivesSuccess(bool quiet) {
    if (!quiet) {
      this.ShowBuySuccess();
      this.HideBackPause();
    }

    this.DisableIAPButton("IAP5");
    PlayerPrefs.SetInt("iapUnlimitedLives", 1);
    iapUnlimitedLives = 1;
    sunsBox.SetActive(false);
    PlayerPrefs.Save();
    this.FixIAPButtonsStates();
    if (!quiet) {
      this.HideIAPWorld();
    }
  }

  /// <summary>
  /// These reset only the stored value and field; buttons disabled by earlier purchases stay
  /// disabled.
  /// </summary>
  public void ClearIAPMaxLives() {
    PlayerPrefs.SetInt("iapUserMaxLives", -1);
    iapUserMaxLives = -1;
    PlayerPrefs.Save();
  }
  public void ClearIAPRestoreTime() {
    PlayerPrefs.SetFloat("iapRestoreTime", -1.0f);
    iapRestoreTime = -1.0f;
    PlayerPrefs.Save();
  }
  public void ClearIAPUnlimitedLives() {
    PlayerPrefs.SetInt("iapUnlimitedLives", -1);
    iapUnlimitedLives = -1;
    PlayerPrefs.Save();
  }

  /// <summary>
  /// Does nothing unless ad lives are enabled. Not forced, the amount is cut to the free room: cap
  /// 50, 48 lives and 5 requested gives 2, and a negative room gives 0.
  /// </summary>
  public void IncLives(sbyte amount, bool force) {
    if (!gameClient.GetAdsEnabledLives()) {
      return;
    }
    if (!force) {
      amount = (sbyte) Mathf.Min(this.GetCurrentMaxLives()-currentLives, amount);
      amount = (sbyte) Mathf.Max(amount, 0);
    }
    currentLives += amount;
    // Any positive count closes the out-of-lives window.
    if(currentLives > 0){ //recovered from desperate situation
      uiAdsNoChoice.Hide();
    }
    SaveLives();
    SetLivesText();
  }
  /// <summary>
  /// Each loss restarts the full restore timer, and lives never go below 0.
  /// </summary>
  public void DecLives() {
    if (!gameClient.GetAdsEnabledLives()) {
      return;
    }
    lifeRestoreTimeCurrent = lifeRestoreTimeStart;

    if(currentLives > 0){
      currentLives--;
    }
    SaveLives();
    SetLivesText();
  }

  void AddLifeAndClose() {
    print("inclives: addlifeandclose");
    IncLives(1, false);
  }

  void ResetLivesAndClose() {
    ResetLives();
    uiAdsNoChoice.Hide();
  }

  /// <summary>
  /// The ad window shows only with ad lives on and no unlimited lives; otherwise running out has no
  /// effect here.
  /// </summary>
  void OnOutOfLives() {
    if (gameClient.GetAdsEnabledLives() && iapUnlimitedLives == -1) {
      this.ShowAdsNoChoice();
    }
  }


  /// <summary>
  /// Fades the Over overlay to OverEndColor over 2 s using estimated time, so the fade runs while
  /// paused, then calls resetScene.
  /// </summary>
  public void reloadScene(float delay){
    HideHudElements();
    isReady = false;
    sun.BeforeSceneSwitch();
    bm.Pause();



    LeanTween.color(OverGO, this.OverEndColor, 2f).setDelay(delay).setOnComplete(resetScene).setUseEstimatedTime(true);
    OverGO.SetActive(true);

  }



  /// <summary>
  /// Closes the options panel and resumes time, HUD and sounds.
  /// </summary>
  public void deletePlayerPrefsNO(){
    Debug.Log ("playerprefno");
    DelButton.SetActive(false);
    PauseGame(false);
    ShowHudElements();

    soundManager.PauseAllSounds(false);
  }


  /// <summary>
  /// Enables the control button only if it is hidden, so its show sound plays once.
  /// </summary>
  public void ShowControlButton() {
    if (controlButtonOB.activeSelf == false) {
      controlButton.Enable();
      soundManager.PlayShowControl();
    }

  }
  public void HideControlButton() {
    if (controlButtonOB.activeSelf == true) {
      controlButton.Disable();
    }
  }


  /// <summary>
  /// Commits the chosen checkpoint, clears the stored random story so a new one is picked, and
  /// reloads the scene.
  /// </summary>
  public void SaveTargetLevel(){
    ResetLastPlayed();
    userTargetLevel = selectUserTargetLevel;
    DelButton.SetActive(false);
    PlayerPrefs.SetInt("TargetLevel", userTargetLevel);
    PauseGame(true);
    soundManager.PlayButtonSound();
    reloadScene(0);
  }


  /// <summary>
  /// Moves the selection and clamps it to 0..flagCount: at flagCount 5, choosing 5 + 1 gives 6,
  /// which plays no sound and is set back to 5.
  /// </summary>
  public void ChangeTargetLevel(int CheckpointINC) {
    selectUserTargetLevel += CheckpointINC;

    if (selectUserTargetLevel >= 0 && selectUserTargetLevel <= flagCount) {
      soundManager.PlayButtonSound();
    }

    if (flagCount == 0) {
      ButtonRight.color = GrayArrowColor;
      ButtonLeft.color = GrayArrowColor;

      selectUserTargetLevel = 0;
      CheckpointNumber.text = selectUserTargetLevel.ToString();
      return;
    }

    if (selectUserTargetLevel <= 0) {
      selectUserTargetLevel = 0;
      ButtonRight.color = ActiveArrowColor;
      ButtonLeft.color = GrayArrowColor;

      CheckpointNumber.text = selectUserTargetLevel.ToString();

    } else if (selectUserTargetLevel >= flagCount) {

      ButtonRight.color = GrayArrowColor;
      ButtonLeft.color = ActiveArrowColor;

      selectUserTargetLevel = flagCount;
      CheckpointNumber.text = selectUserTargetLevel.ToString();

    } else if(selectUserTargetLevel > 0 && selectUserTargetLevel < flagCount) {

      ButtonLeft.color = ActiveArrowColor;
      ButtonRight.color = ActiveArrowColor;

      CheckpointNumber.text = selectUserTargetLevel.ToString();
    }

  }

  /// <summary>
  /// Closes the options panel before the capture.
  /// </summary>
  public void TakeScreenshot() {
    this.deletePlayerPrefsNO();
    Application.CaptureScreenshot("sunPolisScreenshot.png");
  }




  /// <summary>
  /// Clamped to 0..chanceSkipBlockMax, so with the defaults it never goes above 0.8.
  /// </summary>
  public float GetSkipBlockDifficulty(){
    return Mathf.Clamp(chanceSkipBlock + difficulty/50f, 0f, chanceSkipBlockMax);
  }




  /// <summary>
  /// Each change updates Stats, which checks the 25 and 50 ghost reports, then restarts the point
  /// animation.
  /// </summary>
  public void AddPoints(int point) {
    score += point;
    Stats.ghostCount = score;
    Stats.Report25Ghost();
    Stats.Report50Ghost();
    scoreText.text = score.ToString();
    animatorPoints.Play("PlusOnePoint",-1,0f);
  }

  public void ShowBounces() {
    TotalBounce = Stats.blockTouchCount;
    BouncescoreText.text = TotalBounce.ToString();
    animatorBounce.Play("BounceNumberAnim",-1,0f);
  }

  public bool GameIsPaused() {
    return Time.timeScale == 0;
  }

  public void SetModal(bool state) {
    showingModalWindow = state;
  }

  /// <summary>
  /// Pausing stops time and pauses each running sound; unpausing resumes the back sound only when
  /// the sun is not controlled, because the control sound takes over then.
  /// </summary>
  public void PauseGame(bool state){
    if (state == true) {
      Time.timeScale = 0;
      this.soundManager.StopBirdCall();
      this.soundManager.Stopflame();
      soundManager.PauseSound(soundManager.SunPowerFlameAS);
      soundManager.PauseSound(soundManager.WaterAS);

      if (sun.FeatherOn) {
        soundManager.PauseFeather(true);
      }
      if (sun.BackOn) {
        soundManager.PauseBACK(true);
      }
      if (sun.controlled) {
        soundManager.PauseControl(true);
      }
    } else {
      Time.timeScale = 1;
      if (sun.BackOn && !sun.controlled) {
        soundManager.PauseBACK(false);
      }
      if (sun.controlled) {
        soundManager.PauseControl(false);
      }
      if (sun.FeatherOn) {
        soundManager.PauseFeather(false);
      }
      soundManager.PauseAllSounds(false);
    }
  }



  /// <summary>
  /// Needs ad lives enabled, since adsManager is only assigned in that case.
  /// </summary>
  private bool IsConnected() {
    if (gameClient.GetAdsEnabledLives() && this.adsManager.IsConnected()) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Every five real seconds the world icon is shown or hidden to match ShouldShowIAPWorldIcon.
  /// </summary>
  IEnumerator StatusCheck() {
    while(true){
      yield return new WaitForSecondsRealtime(5);

      if (ShouldShowIAPWorldIcon()) {
        print("should show true!");
        ShowIAPWorldIcon();
      } else {
        HideIAPWorldIcon();
      }
    }
  }


}


/// <summary>
/// One story entry: kmLength is the checkpoint distance in kilometers for IsCheckPoint, and
/// levelExtends is the number of extra copies ExpandGameStory adds.
/// </summary>
[System.Serializable]
public class Level {
  public int kmLength = 5;
  public int levelExtends = 50;
}
