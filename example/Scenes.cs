/*
 * Builds each scene's objects in code when the engine asks through Build, wiring script fields and
 * button listeners straight to the objects they need. Every scene starts with Services for the
 * shared SoundController and IntegrationManager, then creates its own hierarchy through small
 * helpers that name, parent, place and equip objects. MainMenu links a fifteen-level grid, three
 * difficulty panels and the loading, settings, quit, store, more-games and free-cash panels to one
 * UIController. GamePlay builds the HUD, a walled lane with a hurdle, the player rig, a traffic
 * car, a target wave and a cutscene. The Animation scene is GamePlay with its HUD hidden, plus the
 * taxi intro, which receives that HUD panel.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code, as Unity would load them: each holds what the scripts' fields need.
/// Sprites, clips and materials are blank placeholders with names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// An unknown name only logs, and the scene stays empty.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Splash": Splash(); break;
            case "MainMenu": MainMenu(); break;
            case "GamePlay": GamePlay(true); break;
            // GamePlay(false) builds the same world with its HUD panel inactive and returns that
            // panel, which TaxiIntro stores as GamePlay_Panel.
            case "Animation": TaxiIntro(GamePlay(false)); break;
            default: Debug.Log("no scene named " + scene); break;
        }
    }

    /// <summary>
    /// Parenting keeps local coordinates, so a new child sits at its parent's origin until At moves
    /// it. An inactive parent keeps all its children out of the active hierarchy, whatever their
    /// own flag.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// centerY lifts the box's center above the object's origin: the ground's box is 1 high and
    /// centered at -0.5, so it spans y -1 to 0 and its top lies at the origin.
    /// </summary>
    static Collider Box(GameObject go, Vector3 size, bool isTrigger = false, float centerY = 0)
    {
        var box = go.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = isTrigger;
        box.center = new Vector3(0, centerY, 0);
        return box;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Game.Click only looks at active objects, so buttons made inactive here cannot be tapped
    /// until something activates them.
    /// </summary>
    static Button Btn(string name, GameObject parent, Action onClick, bool active = true)
    {
        var go = Make(name, parent, active);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        button.onClick.Add(onClick);
        return button;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
    static Sprite Sprite(string name) => new Sprite { name = name };
    static AudioClip[] Clips(params string[] names) => names.Select(Clip).ToArray();

    /// <summary>
    /// Called first in every scene. On later scenes the new IntegrationManager copy destroys itself
    /// in Awake because Instance is already set. Each sound list gets a single named clip.
    /// </summary>
    static void Services()
    {
        var sound = Make("SoundController");
        sound.AddComponent<AudioSource>().loop = true;
        var s = sound.AddComponent<SoundController>();
        s.menu_music_clip = Clip("menu_music");
        s.ingame_music_clip = Clip("ingame_music");
        s.btn_sound_clip = Clip("button_click");
        s.animationBgSound = Clip("animation_music");
        s.level_complete = Clip("level_complete");
        s.game_over = Clip("game_over");
        s.greenRing = Clip("green_ring");
        s.carCrash = Clip("car_crash");
        s.starsCollect = Clip("stars_collect");
        s.GreetingSoundsList = Clips("greeting");
        s.CrashSoundsList = Clips("crash");
        s.TrafficSoundsList = Clips("traffic_horn");
        s.DialogSoundsList = Clips("dialog");
        Make("IntegrationManager").AddComponent<IntegrationManager>();
    }

    static void Splash()
    {
        Services();
        var splash = Make("SplashUI").AddComponent<SplashUI>();
        splash.Loading_txt = Label("Loading_txt", splash.gameObject);
        // The splash has one tap target, which calls SplashUI.SceneChange.
        Btn("Tap", splash.gameObject, splash.SceneChange);
    }

    static void MainMenu()
    {
        Services();
        var menu = Make("MainMenu");
        var ui = menu.AddComponent<UIController>();
        ui.totalCash = Label("TotalCash", menu);
        ui.totalScore = Label("TotalScore", menu);
        // Prefabs is an inactive root, so objects under it stay out of the active scene; the
        // free-cash popup lives here.
        var prefabs = Make("Prefabs", null, false);

        // The level panel starts offset at x 440; a difficulty button moves it to 0 before passing
        // the chosen mode to the UIController.
        var levels = Make("LevelSelection", menu).At(440, 0, 0);
        var ls = levels.AddComponent<LevelSelection>();
        ui.levelSelection = ls;
        ls.LevelUIPanel = levels;
        ls.LevelImgList = new[] { Sprite("level_current"), Sprite("level_unlocked"), Sprite("level_locked") };
        ls.levelList = new GameObject[15];
        ls.levelwiseStars = new LevelSelection.Stars[15];
        for (int i = 0; i < 15; i++)
        {
            // The loop counter is copied so each listener keeps its own number: Level3 calls
            // LevelsClick(3), not the value i holds after the loop.
            int level = i + 1;
            var button = Btn("Level" + level, levels, () => ls.LevelsClick(level)).gameObject;
            ls.levelList[i] = button;
            // Each level button gets three inactive star children, named like Level3Star1, listed
            // in that level's Stars entry.
            ls.levelwiseStars[i] = new LevelSelection.Stars
            {
                name = "Level" + level,
                totalStar = Enumerable.Range(1, 3).Select(j => Make("Level" + level + "Star" + j, button, false)).ToArray()
            };
        }
        ls.totalObjectivesList = Enumerable.Range(1, 4).Select(k => Label("Objective" + k, levels, "objective " + k).gameObject).ToArray();
        foreach (var objective in ls.totalObjectivesList) objective.SetActive(false);
        ls.playBtn = Btn("Play", levels, ls.PlayBtnClicked, false).gameObject;
        Btn("LevelBack", levels, ls.BackBtnClicked);

        var modes = new[] { "Easy", "Medium", "Hard" };
        ui.missionModeAnim = new TweenPosition[modes.Length];
        for (int i = 0; i < modes.Length; i++)
        {
            // Copied for the listener as with the levels, so Easy passes 1, Medium 2 and Hard 3.
            int mode = i + 1;
            var panel = Make(modes[i] + "Mode", menu);
            var tween = panel.AddComponent<TweenPosition>();
            // Panel i slides along x from -600 to 0 at height 100 × i, so Hard ends at y 200; the
            // panel is placed at the start point and its tween is left disabled.
            tween.from = new Vector3(-600, 100 * i, 0);
            tween.to = new Vector3(0, 100 * i, 0);
            tween.enabled = false;
            panel.At(-600, 100 * i, 0);
            ui.missionModeAnim[i] = tween;
            Btn(modes[i], panel, () => { levels.At(0, 0, 0); ui.PressedMissionMode(mode); });
        }
        Btn("Missions", menu, () => ui.PlayTweenAnim(0));
        Btn("MissionsBack", menu, () => ui.PlayTweenAnim(1));

        // The loading panel starts hidden, with an empty progress fill and an inactive Continue
        // button; LevelSelection holds the panel.
        var loadingPanel = Make("LoadingPanel", menu, false);
        ls.loadingPanel = loadingPanel;
        var loading = loadingPanel.AddComponent<Loading>();
        loading.ProgressBarPanel = Make("ProgressBarPanel", loadingPanel);
        loading.ProgressBarSlider = Make("ProgressBar", loading.ProgressBarPanel).AddComponent<Image>();
        loading.ProgressBarSlider.fillAmount = 0;
        loading.levelNo = Label("LevelNo", loadingPanel);
        loading.continueBtn = Btn("Continue", loadingPanel, loading.ContinueBtnClicked, false).gameObject;

        var settings = Make("SettingsPanel", menu, false);
        var options = settings.AddComponent<OptionsUIController>();
        options.btnOn_Img = Sprite("btn_on");
        options.btnOff_Img = Sprite("btn_off");
        options.checkboxOn = Sprite("checkbox_on");
        options.checkboxOff = Sprite("checkbox_off");
        options.music_Img = Btn("Music", settings, options.MusicClicked).GetComponent<Image>();
        options.sound_Img = Btn("Sound", settings, options.SoundClicked).GetComponent<Image>();
        // Tilt and Buttons share CheckBoxClicked and are told apart by the strings "tilt" and
        // "buttons".
        options.tilt_Img = Btn("Tilt", settings, () => options.CheckBoxClicked("tilt")).GetComponent<Image>();
        options.button_Img = Btn("Buttons", settings, () => options.CheckBoxClicked("buttons")).GetComponent<Image>();
        // Panels open and close through listeners on the outer buttons. Settings shows its panel
        // before calling SettingBtnClicked, and SettingsBack calls BackPressed before hiding it.
        // The quit panel works the same way, while the store's back button only calls
        // BackBtnClicked.
        Btn("SettingsBack", settings, () => { options.BackPressed(); settings.SetActive(false); });
        Btn("Settings", menu, () => { settings.SetActive(true); ui.SettingBtnClicked(); });

        var quitPanel = Make("QuitPanel", menu, false);
        var quit = quitPanel.AddComponent<QuitUIController>();
        quit.clickClip = Clip("button_click");
        Btn("Yes", quitPanel, quit.YesPressed);
        Btn("No", quitPanel, () => { quit.NoPressed(); quitPanel.SetActive(false); });
        Btn("Exit", menu, () => { quitPanel.SetActive(true); ui.ExitBtnClicked(); });

        var storePanel = Make("StorePanel", menu, false);
        var store = storePanel.AddComponent<Store>();
        store.tweenPos = storePanel.AddComponent<TweenPosition>();
        store.tweenPos.from = new Vector3(0, -800, 0);
        store.tweenPos.enabled = false;
        // One price label per entry of PriceVales, named GoldPrice1 onward, showing the value as
        // text.
        store.goldPrices = store.PriceVales.Select((p, i) => Label("GoldPrice" + (i + 1), storePanel, "" + p)).ToArray();
        Btn("BuyPack", storePanel, () => store.CurrencyPack("currency_pack_1"));
        Btn("StoreBack", storePanel, store.BackBtnClicked);
        Btn("Store", menu, () => { storePanel.SetActive(true); ui.StoreBtnClicked(); });

        ui.moreGames = Make("MoreGamesCanvas", menu);
        // This CanvasGroup sits above both more-games buttons, so Game.Click refuses them whenever
        // the group is not interactable or does not block raycasts.
        ui.moreGames.AddComponent<CanvasGroup>();
        Btn("ExitMoreGames", ui.moreGames, ui.ExitMoreGameBtnClicked);
        Btn("CloseMoreGames", ui.moreGames, ui.closemoregames);
        Btn("MoreGames", menu, ui.MoreGameBtnClicked);
        Btn("RateUs", menu, ui.Rateus);
        Btn("DailyBonus", menu, ui.DailyBonusBtnClicked);

        ui.freeCash = Make("FreeCashPopUp", prefabs);
        // Destroys the object named FreeCashPopUp(Clone), the name Unity gives an instantiated
        // copy, so the template under Prefabs stays in place.
        Btn("CloseFreeCash", ui.freeCash, () => UnityEngine.Object.Destroy(GameObject.Find("FreeCashPopUp(Clone)")));
        Btn("FreeCash", menu, ui.FreeCashBtnClicked);

        Make("FadePanel", menu).AddComponent<Fader>();
    }

    static GameObject GamePlay(bool hudActive)
    {
        Services();
        var prefabs = Make("Prefabs", null, false);
        // Declared before the buttons so their listeners capture the variable; when tapped, they
        // reach the controller assigned below.
        FlyingPlayerController player = null;

        var hudPanel = Make("GamePlay_Panel", null, hudActive);
        var hud = hudPanel.AddComponent<UIManager>();
        hud.controlButtons = Make("ControlButtons", hudPanel);
        Btn("Fly", hud.controlButtons, () => player.PlayerCurrentState(true));
        Btn("Land", hud.controlButtons, () => player.PlayerCurrentState(false));
        hud.jumpButton = Btn("Jump", hudPanel, () => player.JumPlayer(), false).gameObject;
        hud.superHeroButtons = Make("SuperHeroButtons", hudPanel);
        Btn("SuperHeroOff", hud.superHeroButtons, () => player.SuperHeroControls(false));
        hud.staminaBar = Make("Stamina", hudPanel).AddComponent<Image>();

        // The ground, 60 wide and 400 long, has its top face at y 0; the side walls at x -8 and 8
        // rise from 0 to 4, leaving a lane between them.
        Box(Make("Ground"), new Vector3(60, 1, 400), centerY: -0.5f);
        var sideWalls = new[] { Make("SideWallLeft").At(-8, 0, 0), Make("SideWallRight").At(8, 0, 0) };
        foreach (var wall in sideWalls)
        {
            wall.tag = "Side Walls";
            Box(wall, new Vector3(1, 4, 400), centerY: 2);
        }
        var hurdle = Make("Hurdle").At(0, 0, 6);
        hurdle.tag = "HurdlesCustom";
        // The hurdle at z 6 is a trigger box 10 wide spanning y 0 to 3.
        Box(hurdle, new Vector3(10, 3, 4), true, 1.5f);

        var camera = Make("MainCamera").At(0, 3, -6);
        var hero = Make("Hero");
        // The body sits 0.5 above the Hero root; the joystick's target is the Hero's transform,
        // while its controller is the body's CharacterController.
        var body = Make("Player", hero).At(0, 0.5f, 0);
        body.tag = "Player";
        var controller = body.AddComponent<CharacterController>();
        var audio = body.AddComponent<AudioSource>();
        var animator = body.AddComponent<Animator>();
        Make("HeroModel", body);
        Make("HeroShadow", body);
        player = body.AddComponent<FlyingPlayerController>();
        player.characterController = controller;
        player.audioSource = audio;
        player.playerAnimator = animator;
        player.walkSound = Clip("walk");
        player.runSound = Clip("run");
        player.mainCamera = camera.AddComponent<UnityStandardAssets.Utility.SmoothFollow>();
        player.uiManager = hud;
        player.sideWalls = sideWalls;
        player.inHandPlayer = Make("InHandSoldier", body, false);
        body.AddComponent<HurdleCollisionDetection>().ui_manager = hud;
        player.joy = Make("MoveJoystick").AddComponent<EasyJoystick>();
        player.joy.target = hero.transform;
        player.joy.controller = controller;

        // The car's waypoints run from x -20 to 20 at its own height and depth. A larger trigger
        // box, 6 by 2 by 8, rides along as a child and carries TrafficController.
        var car = Make("TrafficCar").At(20, 0.5f, 40);
        car.tag = "TrafficVehicle";
        Box(car, new Vector3(2, 1, 4));
        var route = car.AddComponent<hoMove>();
        route.waypoints = new[] { new Vector3(-20, 0.5f, 40), new Vector3(20, 0.5f, 40) };
        Box(Make("TrafficTrigger", car), new Vector3(6, 2, 8), true, 0.5f).gameObject.AddComponent<TrafficController>();

        Wave(prefabs);
        Cutscene(hud, camera, prefabs);

        var stickers = Make("Stickers").AddComponent<Stickers>();
        stickers.stickersList = new[] { "Sticker1", "Sticker2" }.Select(n => Make(n, stickers.gameObject).AddComponent<MeshRenderer>()).ToArray();
        stickers.matList = new[] { "red", "blue", "gold" }.Select(n => new Material { name = n }).ToArray();

        var complete = Make("LevelComplete", null, false);
        var lc = complete.AddComponent<LevelCompleteUI>();
        lc.levelBonus_lbl = Label("LevelBonus", complete);
        lc.starCollectBonus_lbl = Label("StarBonus", complete);
        lc.ringBonus_lbl = Label("RingBonus", complete);
        lc.totalBonus_lbl = Label("TotalBonus", complete);
        lc.doubleBonusBtn = Make("DoubleBonus", complete);
        lc.scoreCounter_Clip = Clip("score_counter");
        Btn("Next", complete, lc.NextPressed);

        // Fader is added before ScreenFaderSB, whose Awake fetches it from the same object; alpha
        // 0 starts the fader clear.
        var fader = Make("ScreenFader");
        fader.AddComponent<Fader>().fadeIn = false;
        fader.GetComponent<CanvasGroup>().alpha = 0;
        fader.AddComponent<ScreenFaderSB>();
        return hudPanel;
    }

    static void Wave(GameObject prefabs)
    {
        var wave = Make("Wave").AddComponent<WaveHandling>();
        // ScoreText is a template under the inactive Prefabs, shared by every target.
        var scoreText = Make("ScoreText", prefabs);
        scoreText.AddComponent<Text>();
        scoreText.AddComponent<ScoreTextScript>();
        var types = new[] { TargetHandling.TargetType.Bottle, TargetHandling.TargetType.ShootingTarget, TargetHandling.TargetType.OilCans };
        wave.targets = new TargetHandling[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            // Target i sits at x -4 + 4i, so the three stand at -4, 0 and 4, 30 units ahead;
            // WaveHandling.Start puts target i into slot i.
            var go = Make(types[i].ToString(), wave.gameObject).At(-4 + 4 * i, 1, 30);
            go.AddComponent<MeshRenderer>();
            Box(go, Vector3.one);
            var target = go.AddComponent<TargetHandling>();
            target.targetType = types[i];
            target.waveHandling = wave;
            target.scoreText = scoreText;
            wave.targets[i] = target;
            if (types[i] == TargetHandling.TargetType.Bottle)
            {
                // A bottle holds three rigidbody pieces stacked at y 0.2, 0.4 and 0.6, plus an
                // audio source and a break clip. A shooting target gets an Animator, and an oil
                // can gets a rigidbody without gravity.
                target.childObjects = Enumerable.Range(1, 3).Select(k => Make("BottlePiece" + k, go).At(0, 0.2f * k, 0).AddComponent<Rigidbody>()).ToArray();
                target.targetAudioSource = go.AddComponent<AudioSource>();
                target.breakSound = Clips("glass_break");
            }
            else if (types[i] == TargetHandling.TargetType.ShootingTarget)
                go.AddComponent<Animator>();
            else
                go.AddComponent<Rigidbody>().useGravity = false;
        }
    }

    static void Cutscene(UIManager hud, GameObject camera, GameObject prefabs)
    {
        var cut = Make("StartingAnimation");
        var anim = cut.AddComponent<StartingAnimationHandling>();
        var events = cut.AddComponent<StartingAnimationUiCOntroller>();
        events.animationHandling = anim;
        anim.uiManager = hud;
        anim.GamePlayCamera = camera;
        anim.cameraAnimator = Make("CutsceneCamera", cut).AddComponent<Animator>();
        anim.oldScene = Make("OldScene");
        anim.initialInjuredSolider = Make("InjuredSoldier", anim.oldScene).AddComponent<AudioSource>();
        // Five inactive scenes, Scene0 to Scene4: the soldiers and rocket go into Scene2, the
        // stretcher group into Scene3 and the tent soldiers into Scene4.
        anim.scenes = Enumerable.Range(0, 5).Select(i => Make("Scene" + i, cut, false)).ToArray();
        anim.solidersToDestroy = new GameObject[2];
        anim.solidersGuns = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Soldier i stands at x 3i, z 200, and its single waypoint lies 10 units further on,
            // at z 210.
            var soldier = Make("Soldier" + (i + 1), anim.scenes[2]).At(3 * i, 0.5f, 200);
            soldier.AddComponent<Rigidbody>().useGravity = false;
            soldier.AddComponent<Animator>();
            Box(soldier, Vector3.one);
            soldier.AddComponent<hoMove>().waypoints = new[] { new Vector3(3 * i, 0.5f, 210) };
            anim.solidersToDestroy[i] = soldier;
            anim.solidersGuns[i] = Make("Gun" + (i + 1), soldier);
        }
        // One rocket object is shared by the animation handler and the UI event script.
        anim.rocketinScene2 = events.rocket = Make("Rocket", anim.scenes[2], false);
        anim.firstSolider = Make("FirstSoldier", anim.scenes[3]);
        anim.stretcherSoliders = Make("StretcherSoldiers", anim.scenes[3], false);
        anim.walkingStaratcherSolider = Make("WalkingStretcherSoldier", anim.scenes[3], false);
        anim.outerSolider = Make("OuterSoldier", anim.scenes[4]);
        anim.insideTantSolider = Make("InsideTentSoldier", anim.scenes[4], false);
        anim.enemyDieSound = Clips("enemy_die");

        // The explosion starts inactive at x 1.5, z 198, midway between the soldiers in x and 2
        // units short of them. Each soldier is about 2.55 units away, inside the radius of 10.
        var explosion = Make("ExplosionBig", null, false).At(1.5f, 0, 198);
        anim.explosionBig = explosion;
        var blast = explosion.AddComponent<Explosion>();
        blast.Force = 500;
        blast.Radius = 10;
        blast.Sounds = Clips("explosion");
        var debris = Make("Debris", prefabs);
        debris.AddComponent<Rigidbody>();
        // ExplosionObject receives the Debris template from Prefabs, with five pieces, random
        // scaling and scale 3.
        var pieces = Make("ExplosionObject", explosion).AddComponent<ExplosionObject>();
        pieces.Prefab = debris;
        pieces.Num = 5;
        pieces.Force = new Vector3(200, 300, 200);
        pieces.RandomScale = true;
        pieces.Scale = 3;
        pieces.Sounds = Clips("debris");
    }

    static void TaxiIntro(GameObject hudPanel)
    {
        // Only Camera0 and Camera_Start start active; the other cameras, the second taxi, the end
        // point and the animation panel with its Skip button start inactive.
        var task = Make("Task_1").AddComponent<Task_1>();
        task.Camera0 = Make("Camera0");
        task.Camera_Start = Make("Camera_Start");
        task.Camera2 = Make("Camera2", null, false);
        task.Camera3 = Make("Camera3", null, false);
        task.cameralast = Make("CameraLast", null, false);
        var customer = Make("Customer").At(0, 0, 60);
        customer.AddComponent<Animator>();
        // CharacterBehaviour sets walking on this same object's Animator.
        customer.AddComponent<CharacterBehaviour>();
        task.customer = customer.transform;
        task.Taxi1 = Make("Taxi1");
        task.Taxi2 = Make("Taxi2", null, false);
        task.Femeale_EndPoint = Make("Female_EndPoint", null, false);
        task.Civilian = new RuntimeAnimatorController { name = "Civilian" };
        task.Animation_Panel = Make("Animation_Panel", null, false);
        task.SkipBtn = Btn("Skip", task.Animation_Panel, task.Skip_Button, false).gameObject;
        task.GamePlay_Panel = hudPanel;
        Make("Camera").AddComponent<AudioSource>().enabled = false;
    }
}
