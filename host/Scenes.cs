/*
 * Registers two scene builders with the engine and builds each scene from code. Loading makes the
 * intro camera, the persistent globals, the block pool filled by BlockPrefabs, and a fade whose
 * animation event ends the intro. LightGiftMain makes the play scene: audio, death floor, sun,
 * bird, a camera with a pause overlay, the level generator, the UI canvases and, near the end,
 * GameController and Purchaser. Button actions are lambdas that capture the gc and purchaser
 * locals, which are assigned only near the end, so those actions work only when invoked after the
 * builder returns. Matches and FindAny resolve the paths given to GameHost's commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The two scenes, built in code with blank art and sound: the objects, children, components and
    /// inspector values that the game's code looks up, the animation events it waits for and the
    /// buttons' wiring. Objects are made in the order their Awake and Start calls need.
    /// </summary>
    public static class Scenes
    {
        // Persistent.IsForDORSALIO: which published variant starts.
        public static bool Dorsalio;

        public static void Register()
        {
            // These names must match GameHost.Start's LoadScene("Loading") and any later load of
            // the main scene.
            Engine.RegisterScene("Loading", Loading);
            Engine.RegisterScene("LightGiftMain", LightGiftMain);
        }

        static void Loading()
        {
            var canvas = Obj("Canvas");
            // A Text child of Canvas, created with its initial text set.
            Label(Obj("client_dorsalio", canvas), "Healthy");
            Obj("AltaNo");

            var cam = Obj("Main Camera");
            // On the camera's animator, the event LoadTheGame is registered on the FadeToWhite
            // state.
            cam.AddComponent<Animator>().AddEvent("FadeToWhite", "LoadTheGame");
            cam.AddComponent<MainIntroCam>();

            var global = Obj("GlobalGO");
            // Copies the flag that GameHost.Start sets before this scene loads.
            global.AddComponent<Persistent>().IsForDORSALIO = Dorsalio;
            global.AddComponent<AdsManager>();

            // The pool is filled before OverBlack and its LoadGame script are created.
            BlockPrefabs.Fill(Obj("BlockPool").AddComponent<BlockPool>());

            // the fade from black: its end tells LoadGame the intro is over
            var black = Obj("OverBlack");
            var fade = black.AddComponent<Animator>();
            // The animator starts in OverBlack, and that state's End event is what marks the intro
            // as over.
            fade.defaultState = "OverBlack";
            fade.AddEvent("OverBlack", "End");
            black.AddComponent<AudioSource>();
            black.AddComponent<LoadGame>();
            black.AddComponent<IntroAnimEnd>();
        }

        static void LightGiftMain()
        {
            // Both stay null until assigned at the end of this builder; the lambdas below read
            // them only when a button is clicked.
            GameController gc = null;
            Purchaser purchaser = null;

            Obj("EventSystem").AddComponent<EventSystem>();
            Obj("SkyOver").AddComponent<SpriteRenderer>();
            Obj("SkyOverBG1").AddComponent<SpriteRenderer>();

            // every sound slot gets a blank clip
            var audio = Obj("AudioPlayer").AddComponent<AudioManage>();
            // Reflection covers every public field. An AudioClip[] field named f gets ten clips,
            // f0 to f9, and an AudioClip field gets one clip named after it.
            audio.nbOfSources = 10;
            foreach (var f in typeof(AudioManage).GetFields())
            {
                if (f.FieldType == typeof(AudioClip[]))
                    f.SetValue(audio, Enumerable.Range(0, 10).Select(i => Clip(f.Name + i)).ToArray());
                else if (f.FieldType == typeof(AudioClip))
                    f.SetValue(audio, Clip(f.Name));
            }

            var starDust = Obj("StarDust");
            starDust.AddComponent<StarDustSC>();
            var floor = Obj("Floor", starDust);
            // A trigger 2000 wide and 4 tall under StarDust, with DeathFloor on it.
            var floorCollider = floor.AddComponent<Collider2D>();
            floorCollider.isTrigger = true;
            floorCollider.size = new Vector2(2000, 4);
            floor.AddComponent<DeathFloor>();

            // The sun is built first because the bird is placed 3 to its left and 2 above it.
            var sunGo = SunScene.Build();
            var sun = sunGo.GetComponent<Sun>();

            var bird = Obj("Bird");
            bird.transform.position = sunGo.transform.position + new Vector3(-3, 2, 0);
            bird.AddComponent<Animator>();
            bird.AddComponent<LineRenderer>();
            bird.AddComponent<Bird>();
            Obj("BirdTrail", bird).AddComponent<ParticleSystem>();
            // Clicking the bird sends OnMouseDown, as a mouse press on it would.
            OnClick(bird, () => Engine.SendMessage(bird, "OnMouseDown"));
            var birdFuel = Obj("BirdFuel");
            birdFuel.transform.position = bird.transform.position;
            // BirdFuel sits at the bird's position and holds Fuel0 to Fuel4, each with a Unit
            // child. Fuel is added only after those children exist.
            for (int i = 0; i < 5; i++)
                Obj("Unit", Obj("Fuel" + i, birdFuel)).AddComponent<SpriteRenderer>();
            birdFuel.AddComponent<Fuel>();

            Obj("TakeGhostParticle").AddComponent<ParticleSystem>();

            var cam = Obj("MainCamera");
            cam.tag = "MainCamera";
            // Tagged MainCamera and set back at z -10.
            cam.transform.position = new Vector3(0, 5, -10);
            cam.AddComponent<Camera>();
            Obj("Over", cam).AddComponent<SpriteRenderer>().color = Color.black;
            // OverPause lives under Camera/FollowCamera. Its animator starts in PauseOver, which
            // fires showEnd. Once the bool "end" is set, BoolTransition plays PauseOverEnd, whose
            // "end" event then fires.
            var overPause = Obj("OverPause", Obj("FollowCamera", cam));
            var pauseAnim = overPause.AddComponent<Animator>();
            pauseAnim.defaultState = "PauseOver";
            pauseAnim.AddEvent("PauseOver", "showEnd");
            pauseAnim.AddEvent("PauseOverEnd", "end");
            var toEnd = overPause.AddComponent<BoolTransition>();
            toEnd.parameter = "end";
            toEnd.state = "PauseOverEnd";
            overPause.AddComponent<BackPause>();
            cam.AddComponent<MainCamera>();

            LevelScene.Build();

            var canvas = Obj("Canvas");
            var flagButton = Obj("FlagButton", canvas);
            // gc is still null at this point; the lambda reads it only when clicked.
            OnClick(flagButton, () => gc.ShowdeletepPrefs());
            Label(flagButton, "FlagProgression").gameObject.AddComponent<Animator>();
            Label(canvas, "Points").gameObject.AddComponent<Animator>();
            Label(canvas, "Bounces").gameObject.AddComponent<Animator>();
            Label(canvas, "Suns");
            var controlButton = Obj("ControlButton", canvas);
            controlButton.AddComponent<ControlButton>();
            OnClick(controlButton, () => sun.ToggleControlled());
            var back = Obj("BackButton", canvas).AddComponent<BackButton>();
            // back is captured by the lambda, so the click calls this particular BackButton.
            OnClick(back.gameObject, () => back.ActivateBack());
            OnClick(Obj("IapWorldIcon", canvas), () => gc.ShowIAPWorldWindow());
            OnClick(Obj("SocialDORSALIO", canvas), () => gc.OpenSocialLink());
            var demo = Obj("DemoVersion", canvas);
            Label(demo, "Text");
            demo.AddComponent<UIIAPBuyTop>();
            OnClick(demo, () => gc.ShowIAPLevelsWindow());

            // the options menu
            var menu = Obj("DeleteProgression", canvas);
            Button(menu, "DeleteProg", () => gc.deletePlayerPrefs());
            // Button's default label child is named "Text". Replay's label is named ReplayText,
            // and the arrows have no label but get an Image.
            var replay = Button(menu, "Replay", () => gc.SaveTargetLevel(), "ReplayText");
            Button(replay, "ButtonLeft", () => gc.ChangeTargetLevel(-1), null).AddComponent<Image>();
            Button(replay, "ButtonRight", () => gc.ChangeTargetLevel(1), null).AddComponent<Image>();
            Label(replay, "CheckpointNumber");
            Button(menu, "Quit", () => gc.QuitGame());
            Button(menu, "Continu", () => gc.deletePlayerPrefsNO());
            Label(Obj("Tuto", menu), "Text");
            var onSound = new Sprite { name = "SoundOn" };
            // Music and Sounds are plain holders with no action; their child buttons do the
            // toggling. Both start with the same SoundOn sprite, which is also assigned to
            // gc.OnSound.
            Button(Button(menu, "Music", null), "ButtonMusic", () => gc.ToggleMusic(), null).AddComponent<Image>().sprite = onSound;
            Button(Button(menu, "Sounds", null), "ButtonSounds", () => gc.ToggleSounds(), null).AddComponent<Image>().sprite = onSound;
            Button(menu, "LeaderBoards", () => gc.ShowHighScores());
            Button(menu, "Achievements", () => gc.ShowAchievements(), null);
            Button(menu, "Restore", () => purchaser.RestorePurchases());
            Button(menu, "GainSun", () => gc.ShowVideo());
            Button(menu, "Screenshot", () => gc.TakeScreenshot(), null);
            menu.AddComponent<DeleteProgression>();

            // windows
            var yesNo = Window<UIAdsYesNo>(canvas, "VideoPubYesNo", "Yes", w => w.Confirm("Checkpoint"));
            Button(yesNo.gameObject, "No", () => gc.HideAdsYesNoCancel());
            Button(yesNo.gameObject, "OnlyNo", () => gc.HideAdsYesNoConfirm());
            Window<UIAdsLoading>(canvas, "LoadingVideo", "Yes", w => gc.HideAdsLoading());
            Window<UIAdsNoChoice>(canvas, "VideoPubNoChoice", "Yes", w => w.Confirm("Add_sun"));
            var noChoiceIAP = Window<UIAdsNoChoiceIAP>(canvas, "VideoPubNoChoiceIAP", "Yes", w => w.Confirm("Add_sun"));
            Button(noChoiceIAP.gameObject, "Shop", () => gc.ShowIAPWorldWindow());

            var shop = Obj("WorldIAP", canvas);
            Label(shop, "Text");
            Obj("Loading", shop);
            Obj("Yes", shop);
            string[] items = { Purchaser.kProductIDitem1, Purchaser.kProductIDitem2, Purchaser.kProductIDitem3,
                Purchaser.kProductIDitem4, Purchaser.kProductIDitem5 };
            for (int i = 0; i < items.Length; i++)
            {
                // Copied into a per-iteration local so that each lambda keeps its own product id,
                // rather than sharing the loop variable.
                string item = items[i];
                var b = Button(shop, "IAP" + (i + 1), () => purchaser.PreBuyProductID(item), "TextIAP" + (i + 1));
                b.AddComponent<UnityEngine.UI.Button>();
            }
            // UIIAPWorld is added after its children exist, and Close captures this instance.
            var world = shop.AddComponent<UIIAPWorld>();
            Button(shop, "Close", () => world.Hide(), null);

            Button(canvas, "SunpolisPremium", null).AddComponent<UIIAPBuySuccess>();
            Button(canvas, "NoRestore", null).AddComponent<UIIAPNoRestore>();
            Button(canvas, "IAPPromo1Msg1", null).AddComponent<UISimpleMsg>();

            // The tutorial objects are built under the main canvas.
            TutorialScene.Build(canvas.transform);

            var rateCanvas = Obj("CanvasRate");
            var rate = rateCanvas.AddComponent<UIRateGame>();
            var panel = Obj("Panel", rateCanvas);
            Label(panel, "TextRate");
            Button(panel, "RateButton", () => gc.RateGame());
            Button(panel, "Already", () => gc.TurnoffRatingReminder());

            var premiumCanvas = Obj("CanvasIAP");
            var premium = premiumCanvas.AddComponent<UIIAPLevels>();
            var premiumMenu = Obj("PanelMenu", premiumCanvas);
            Button(premiumMenu, "Buy", () => purchaser.BuyLevelBundleAll());
            Button(premiumMenu, "Close", () => premium.Hide(), null);
            var popup = Obj("PanelPopup", premiumCanvas);
            Label(popup, "Text");
            Button(popup, "Buy", () => purchaser.BuyLevelBundleAll());

            var gcGo = Obj("GameController");
            // GameController is created after everything the lambdas and the scene refer to, and
            // gets its inspector values right after it is added.
            gc = gcGo.AddComponent<GameController>();
            gc.ForceLevel = -1;
            gc.maxLives = 3;
            gc.startsong = Clip("startsong");
            gc.GrayArrowColor = new Color(0.5f, 0.5f, 0.5f, 1);
            gc.ActiveArrowColor = Color.white;
            gc.OverStartColor = new Color(0, 0, 0, 0);
            gc.OverEndColor = Color.black;
            gc.OnSound = onSound;
            gc.OffSound = new Sprite { name = "SoundOff" };
            var ambiance = gcGo.AddComponent<AmbianceController>();
            ambiance.TimeSecBetweenChanges = 1;
            ambiance.ColorChangeSpeed = 0.02f;
            ambiance.overMistColors = new[]
            {
                Ambiance(new Color(0.5f, 0.8f, 1f, 1), new Color(1f, 0.9f, 0.6f, 1)),
                Ambiance(new Color(0.3f, 0.3f, 0.6f, 1), new Color(0.9f, 0.5f, 0.4f, 1)),
                Ambiance(new Color(0.1f, 0.1f, 0.2f, 1), new Color(0.3f, 0.2f, 0.5f, 1)),
                Ambiance(new Color(0.6f, 0.9f, 0.7f, 1), new Color(0.9f, 1f, 0.8f, 1)),
            };
            gcGo.AddComponent<NetworkHttp>(); // its own enabled field stays off: nothing is sent

            // Assigned last, which completes the captures used by Restore and the shop buttons.
            purchaser = Obj("Purchaser").AddComponent<Purchaser>();
            Obj("SocialManager").AddComponent<SocialManager>();
        }

        // ---- helpers ----

        static GameObject Obj(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            // With no parent, the object is a root.
            if (parent != null)
                go.transform.SetParent(parent.transform);
            return go;
        }

        static Text Label(GameObject parent, string name, string text = "")
        {
            var t = Obj(name, parent).AddComponent<Text>();
            // The label text defaults to empty.
            t.text = text;
            return t;
        }

        static void OnClick(GameObject go, Action action)
        {
            go.AddComponent<Click>().action = action;
        }

        // A button (a null action: a plain holder), with a Text child named label unless it is null.
        static GameObject Button(GameObject parent, string name, Action action, string label = "Text")
        {
            var go = Obj(name, parent);
            if (action != null)
                OnClick(go, action);
            if (label != null)
                Label(go, label);
            return go;
        }

        // A window as UIDefaultWindow reads it: "Text", "Loading" and a confirm button.
        static T Window<T>(GameObject canvas, string name, string confirm, Action<T> onConfirm) where T : UIDefaultWindow
        {
            var go = Obj(name, canvas);
            // The window script is added before its Text, Loading and confirm children exist. The
            // confirm lambda captures w, the new window.
            var w = go.AddComponent<T>();
            Label(go, "Text");
            Obj("Loading", go);
            Button(go, confirm, () => onConfirm(w));
            return w;
        }

        static AudioClip Clip(string name) => new AudioClip { name = name };

        static OverColor Ambiance(Color top, Color bottom) =>
            new OverColor { TopColor1 = top, TopColor2 = top, BottomColor1 = bottom, BottomColor2 = bottom };

        // ---- finding objects for the commands ----

        // "/A/B" from a root, "A/B" or "B" anywhere; a name also matches its "(Clone)".
        public static bool Matches(GameObject go, string path)
        {
            // Trim('/') drops a trailing slash as well as a leading one. The loop walks up from
            // the object, matching the last path part first.
            var parts = path.Trim('/').Split('/');
            var t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || (t.name != parts[i] && t.name != parts[i] + "(Clone)"))
                    return false;
            // A leading '/' also requires that no parent is left after the first part, so
            // "/Canvas/Points" matches only Points under a root named Canvas, while "Points"
            // matches any Points or Points(Clone).
            return !path.StartsWith("/") || t == null;
        }

        // An active object first, else an inactive one.
        public static GameObject FindAny(string path)
        {
            // GameObject.Find finds only active objects. When it fails, the first match in
            // Engine.Objects is returned, which may be inactive.
            return GameObject.Find(path) ?? Engine.Objects.FirstOrDefault(go => Matches(go, path));
        }
    }
}
