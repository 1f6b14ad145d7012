// The example host's scenes: what Unity's scene and prefab files would hold, built in code from the game's
// own classes, with the inspector references, tags and names that the scripts look up. Art and sound are
// blank placeholders named after what they show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start resets the host and loads a scene by name. The host then calls BuildScene with the scene's
/// index to create that scene's objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order matters: BuildScene below maps index 0 to Menu, 1 to Game and 2 to Title.
    /// </summary>
    public static readonly string[] Names = { "Menu", "Game", "Title" };

    /// <summary>Starts the game on a scene, as the Unity player does.</summary>
    public static void Start(string scene, int seed = 1)
    {
        // The seed goes to Host.Reset; the default of 1 gives every start the same seed unless a
        // caller passes another.
        Host.Reset(seed);
        Host.SceneNames = Names;
        // Any index other than 0 or 1 builds Title.
        Host.BuildScene = level => (level == 0 ? (Action)Menu : level == 1 ? Game : Title)();
        Host.Load(scene);
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // The position is set after parenting, so x, y and z are world coordinates, not offsets
        // from the parent.
        go.transform.position = new Vector3(x, y, z);
        // Callers add components after Obj returns, so an object made with active: false gets them
        // while it is inactive.
        go.SetActive(active);
        return go;
    }
    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();
    static Texture2D Tex(string name) => new Texture2D { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };
    /// <summary>
    /// Makes n empty custom styles. Menu asks for 30 and names the last one, index 29.
    /// </summary>
    static GUISkin Skin(int styles) => new GUISkin { customStyles = Enumerable.Range(0, styles).Select(i => new GUIStyle()).ToArray() };
    static Text Label(GameObject parent, string name) => Add<Text>(Obj(name, parent));
    static Animator Anim(GameObject parent, string name) => Add<Animator>(Obj(name, parent));
    static AudioSource Sound(GameObject go, string clip, bool loop = false)
    {
        var source = Add<AudioSource>(go);
        source.clip = Clip(clip);
        // A looping sound also plays on awake; a one-shot sound waits to be played.
        source.loop = source.playOnAwake = loop;
        return source;
    }
    // A uGUI button (or an animation event, by key) and the listener its OnClick calls.
    static GameObject Listen(GameObject go, UnityEngine.Object target, string method, object argument = null, string key = null)
    {
        // Stores what the click calls: the target, the method name and its argument. A non-null
        // key marks it as an animation event, which Program.Show lists apart from buttons.
        var listener = Add<HostButton>(go);
        listener.target = target; listener.method = method; listener.argument = argument; listener.key = key;
        return go;
    }
    /// <summary>
    /// Creates a new child object named name, carrying one listener.
    /// </summary>
    static GameObject Button(GameObject parent, string name, UnityEngine.Object target, string method, object argument = null) =>
        Listen(Obj(name, parent), target, method, argument);
    static void Buttons(GameObject parent, UnityEngine.Object target, string method, params string[] names)
    {
        // Each button passes its own name as the argument, so one method such as BtnClicked tells
        // the buttons apart by name.
        foreach (var name in names) Button(parent, name, target, method, name);
    }

    /// <summary>Scene 0, "Menu": the level menu with its twenty missions.</summary>
    static void Menu()
    {
        var ads = Add<StartAppAds>(Obj("StartAppAds"));
        var go = Obj("LevelMenu");
        // The LevelMenu object carries its own AudioSource, separate from BgMusic.
        Add<AudioSource>(go);
        var music = Add<AudioSource>(Obj("BgMusic"));
        music.clip = Clip("menu music");
        music.loop = true;
        var menu = Add<LevelMenu>(go);
        menu.startBG = Tex("start background"); menu.TitleImg = Tex("title"); menu.bg = Tex("background");
        menu.musicOnText = Tex("music on"); menu.musicoffText = Tex("music off"); menu.txtQuit = Tex("quit panel");
        menu.LevelLocked = Tex("locked"); menu.SettingBg = Tex("sound panel"); menu.helpImg = Tex("help screen");
        menu.skins = Skin(30);
        // Of the 30 styles, only the last gets a name.
        menu.skins.customStyles[29].name = "marked";
        menu.buttonClick = Clip("click");
        menu.bgMusic = music;
        menu.ExitText = "Do you really want to quit?";
        menu.startAppAds = ads;
        // All twenty entries load the "Game" scene; they differ only in their names, "MISSION 1"
        // to "MISSION 20", and their backgrounds.
        menu.levels = Enumerable.Range(1, 20).Select(i => new LevelMenu.Levels
            { sceneNameToLoad = "Game", MIssionName = "MISSION " + i, levelBackground = Tex("mission " + i) }).ToList();
    }

    /// <summary>Scene 2, "Title": the title menu with its helicopters.</summary>
    static void Title()
    {
        // Looping, so the sound starts on awake.
        Sound(Obj("Apache"), "helicopter", true);
        var menu = Add<menu>(Obj("TitleMenu"));
        menu.mySkin = Skin(1);
        // Five objects apache1 to apache5, each with its own looping sound, assigned to the fields
        // in the same order.
        var apaches = Enumerable.Range(1, 5).Select(i => { var a = Obj("apache" + i); Sound(a, "helicopter " + i, true); return a; }).ToArray();
        menu.apache1 = apaches[0]; menu.apache2 = apaches[1]; menu.apache3 = apaches[2]; menu.apache4 = apaches[3]; menu.apache5 = apaches[4];
    }

    /// <summary>Scene 1, "Game": the main menu, the weapon menu and play, with every level's objects.</summary>
    static void Game()
    {
        var ads = Add<StartAppAds>(Obj("StartAppAds"));
        var canvas = Obj("Canvas");
        AudioClip click = Clip("click"), swoosh = Clip("swoosh");

        // The intro: the vehicle that drives to the intro's end, the cars it removes, the skip button.
        var introCar = Obj("IntroCar", tag: "Player", z: -20);
        // The intro car is tagged "Player" and has a Collider, a Rigidbody and an engine sound.
        Add<Collider>(introCar); Add<Rigidbody>(introCar); Sound(introCar, "engine");
        // Two cars tagged "AI_Car", on either side at x 5 and -5.
        Obj("AICar1", tag: "AI_Car", x: 5); Obj("AICar2", tag: "AI_Car", x: -5);

        // The shooter and the enemies of levels 1 to 10, shown by levelHandler.
        var sniper = Obj("Sniper", tag: "Player", active: false, y: 1);
        Sound(sniper, "rifle");
        var gun = Add<GunHanddle>(sniper);
        gun.sniperCamera = Add<Camera>(sniper);
        gun.fireSound = Clip("gunshot");
        Add<FPSController>(sniper);
        var input = Add<FPSInputController>(sniper);
        // The move pad covers the left fifth of the screen's lower half. On 1280x720 that is
        // Rect(0, 360, 256, 360).
        input.touchMove = new TouchScreenVal(new Rect(0, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.5f)) { areaTexture = Tex("move pad") };
        input.shootTexture = Tex("shoot"); input.zoomTexture = Tex("zoom");
        // Three enemies at x 0, 8 and -8, all at z 40. They have the tag and Collider that
        // GunHanddle.Shoot needs for its raycast to count a kill.
        var enemies = new[] { 0, 8, -8 }.Select((x, i) =>
        {
            var enemy = Obj("Enemy" + (i + 1), tag: "Enemy", active: false, x: x, y: 1, z: 40);
            Add<Collider>(enemy);
            return enemy;
        }).ToArray();

        // The player car that levels 11 to 20 and the intro's end spawn, with its timer.
        var car = Host.Prefab(Obj("PlayerCar", tag: "Player"));
        Sound(car, "engine");
        Add<Collider>(car); Add<Rigidbody>(car); Add<jCar>(car); Add<HitCarControler>(car);
        var timer = Add<Timer>(car);
        timer.audioSource = Sound(Obj("TimerSound", car), "clock ticking", true);
        // Sound set playOnAwake to true because the sound loops; it is turned off so the ticking
        // starts only when Timer.Update plays it.
        timer.audioSource.playOnAwake = false;

        var lhObject = Obj("LevelHandler");
        var lh = Add<levelHandler>(lhObject);
        // Left disabled here.
        lh.enabled = false;
        lh.Player = sniper;
        lh.objectToGenrate = new[] { car };
        lh.startAppAds = ads;
        lh.healtbar = Obj("HealthBar", canvas, active: false);
        // Fills ObjectsShowInLevel1 to ObjectsShowInLevel10 by name with the sniper plus the three
        // enemies. Each of those fields must exist on levelHandler, or GetField returns null.
        for (int level = 1; level <= 10; level++)
            typeof(levelHandler).GetField("ObjectsShowInLevel" + level).SetValue(lh, new[] { sniper }.Concat(enemies).ToArray());
        // Fills PlayerPosition11 to PlayerPosition21 with start points at x = level × 10; for
        // example, level 11 starts at x 110.
        for (int level = 11; level <= 21; level++)
            typeof(levelHandler).GetField("PlayerPosition" + level).SetValue(lh, Obj("CarStart" + level, x: level * 10).transform);

        // GamePlay's screens: prefabs whose buttons and animation events go through GamePlayMenuBtnClick.
        GameObject PlayScreen(string name, params string[] buttons)
        {
            // Each screen root carries a GamePlayMenuBtnClick, and its buttons call BtnClicked
            // with their own names.
            var root = Host.Prefab(Obj(name));
            Buttons(root, Add<GamePlayMenuBtnClick>(root), "BtnClicked", buttons);
            return root;
        }
        void Events(GameObject root, params string[] events)
        {
            // Events sit on the root itself, with the event name as both argument and key, and
            // call AnEvent.
            foreach (var name in events) Listen(root, root.GetComponent<GamePlayMenuBtnClick>(), "AnEvent", name, name);
        }
        var pause = PlayScreen("GamePause", "btnResume", "btnRestart", "btnbcMenu");
        Events(pause, "ClosePause");
        var gameOn = PlayScreen("GameOn", "btnPause");
        var hud = Add<MissonObjective>(gameOn);
        hud.lapText = Label(gameOn, "LapText"); hud.labCounterText = Label(gameOn, "LevelNumber"); hud.curentSpeed = Label(gameOn, "Speed");
        hud.alertPanel = Obj("AlertPanel", gameOn, active: false);
        hud.FireTextPanel = Obj("FireText", gameOn, active: false);
        var gameOver = PlayScreen("GameOver", "btnContinue", "btnGamOverRestart", "btnbcMenu");
        Events(gameOver, "GameOverClose");
        Anim(gameOver, "Reward"); Anim(gameOver, "Objective");
        // The Share animator's object holds two buttons, which still go to GameOver's click
        // handler.
        Buttons(Anim(gameOver, "Share").gameObject, gameOver.GetComponent<GamePlayMenuBtnClick>(), "BtnClicked", "btnShare", "btnNotNowShare");
        // Tagged "gameOverText", the tag the scripts look for.
        Label(gameOver, "GameOverText").gameObject.tag = "gameOverText";
        var success = PlayScreen("GameSucces");
        Events(success, "GameSuccessClose", "RatusClose");
        // The rate-us dialog's two buttons also go to GameSucces's handler.
        Buttons(Obj("SuccessRateUsDIalog", success), success.GetComponent<GamePlayMenuBtnClick>(), "BtnClicked", "btnRateus", "btnNotNowRate");
        var nextButtons = Obj("ButtonPannel", success);
        Buttons(nextButtons, success.GetComponent<GamePlayMenuBtnClick>(), "BtnClicked", "btnNext", "btnbcMenu");
        // RateBtnController gets the panel holding btnNext and btnbcMenu, so it can bring them
        // back.
        Add<RateBtnController>(success).ButtonPannel = nextButtons;

        // Created inactive.
        var gamePlayObject = Obj("GamePlay", active: false);
        Add<AudioSource>(gamePlayObject);
        var gamePlay = Add<GamePlay>(gamePlayObject);
        gamePlay.gamepause = pause; gamePlay.gameOn = gameOn; gamePlay.gameOver = gameOver; gamePlay.gameSucess = success;
        gamePlay.parentObject = canvas.transform;
        gamePlay.MovingCam = Host.Prefab(Obj("MovingCam"));
        gamePlay.btnClickSound = new[] { click };
        gamePlay.failerSound = new[] { Clip("mission failed"), Clip("game over") };
        gamePlay.startAppAds = ads;
        // GamePlay reaches the level handler through this field.
        gamePlay.gamePlayManeger = lh;

        // The main menu prefab that ManuManger spawns, with its weapon menu.
        var mainMenuPrefab = Host.Prefab(Obj("MainMenu"));
        Add<AudioSource>(mainMenuPrefab);
        var mainMenu = Add<MainMenu>(mainMenuPrefab);
        var clicks = Add<MainMenuBtnClick>(mainMenuPrefab);
        var animEvents = Add<MainMenuAnimController>(mainMenuPrefab);
        // Seven animation events on the prefab's root call MainMenuAnimController.AnimEvent, each
        // with its name as argument and key.
        foreach (var name in new[] { "animStopGunDetail", "animCloseSetting", "animDeactivSettingMenu", "Pricepannel", "StopSelectedGunAnim", "StopUpgardeanim", "Upgardebtn" })
            Listen(mainMenuPrefab, animEvents, "AnimEvent", name, name);
        GameObject Panel(string name, bool active, params string[] buttons)
        {
            // Each panel is a child of the main menu prefab, and its buttons call
            // MainMenuBtnClick.BtnClicked.
            var panel = Obj(name, mainMenuPrefab, active: active);
            Buttons(panel, clicks, "BtnClicked", buttons);
            return panel;
        }
        mainMenu.firstMenu = Panel("FirstMenu", true, "btnPlay", "btnSettings", "btnMoreGame", "rateUs", "BtnHelp", "btnQuit", "btnBackToMenu", "deer_link");
        mainMenu.settingsMenu = Panel("SettingsMenu", false, "btnToggleSound", "btnToggleControl", "btnSoundOn", "btnSoundOf", "Cridet", "btnCloseSetting");
        mainMenu.cridetMenu = Panel("CridetMenu", false, "BackSetting");
        mainMenu.helpPanel = Panel("HelpPanel", false, "BtnHelpBack");
        mainMenu.quiteMenu = Panel("QuiteMenu", false, "btnYesQuite", "btnNoQuite", "btnMoreQuite");
        mainMenu.txtSoundStatus = Label(mainMenu.settingsMenu, "txtSoundStatus");
        mainMenu.txtControllStatus = Label(mainMenu.settingsMenu, "txtControllStatus");
        // One Animator is stored in both fields.
        mainMenu.settingsAnim = mainMenu.SettingAnim = Add<Animator>(mainMenu.settingsMenu);
        mainMenu.weaponMenu = Panel("WeaponMenu", false, "btnGoToMainMenu");
        // btnGuns carries two listeners, added in this order: the first activates the weapon menu,
        // the second deactivates the first menu.
        Listen(Button(mainMenu.firstMenu, "btnGuns", mainMenu.weaponMenu, "SetActive", true), mainMenu.firstMenu, "SetActive", false);
        mainMenu.weaponDetailAnim = Anim(mainMenu.weaponMenu, "GunDetail"); mainMenu.weaponPriceAnim = Anim(mainMenu.weaponMenu, "GunPrice");
        mainMenu.PricePanel = Anim(mainMenu.weaponMenu, "PricePanel"); mainMenu.gunPurchasePanel = Anim(mainMenu.weaponMenu, "GunPurchase");
        mainMenu.GunSelection = Anim(mainMenu.weaponMenu, "GunSelection");
        mainMenu.btnClickSound = new[] { click, swoosh };
        mainMenu.leaderboard = Label(mainMenu.firstMenu, "Leaderboard");
        mainMenu.startAppAds = ads;

        var weapons = Add<MenuWeaponControlar>(mainMenu.weaponMenu);
        weapons.DaligBox = Obj("DaligBox", mainMenu.weaponMenu, active: false);
        weapons.rewardPanel = Obj("RewardPanel", mainMenu.weaponMenu, active: false);
        MenuWeaponClick WeaponClick(GameObject at, int index, int price)
        {
            var weaponClick = Add<MenuWeaponClick>(at);
            // The upgrade costs half the price plus 100. Gun 2 at 2000 costs 1100 to upgrade, and
            // the free gun 0 costs 100.
            weaponClick.gunItem = new MenuWeaponControlar.GunItems { index = index, price = price, upgradePrice = price / 2 + 100 };
            weaponClick.menuWeaponControlar = weapons;
            weaponClick.audioClip = new[] { click, swoosh };
            return weaponClick;
        }
        // Three gun buttons, priced 0, 1000 and 2000.
        for (int i = 0; i < 3; i++)
        {
            var gunButton = Obj("Gun" + i, mainMenu.weaponMenu);
            Listen(gunButton, WeaponClick(gunButton, i, i * 1000), "btnClick");
        }
        // The shared buy, upgrade, play and start buttons go to a separate handler on the weapon
        // menu itself, made with gun 0 at price 0.
        var panelClick = WeaponClick(mainMenu.weaponMenu, 0, 0);
        Button(mainMenu.weaponMenu, "btnBuy", panelClick, "btnGunPurchaseclick");
        Button(mainMenu.weaponMenu, "btnUpgrade", panelClick, "btnUpgarde");
        Button(mainMenu.weaponMenu, "btnWeaponPlay", panelClick, "btnPlay");
        Button(mainMenu.weaponMenu, "btnStart", panelClick, "btnStartGameclick");
        // Passes "btnBack" as its argument to dailogBoxbtn.
        Button(weapons.DaligBox, "btnBack", panelClick, "dailogBoxbtn", "btnBack");
        Button(weapons.rewardPanel, "btnCountinue", panelClick, "btnCountinue");

        // The world: walkers, the rock trap, the intro's end, the finish and lap lines, the gear button,
        // the chase camera after the "AI" car, the menu music and the mission arrow.
        var walkers = Add<GeneratePoints>(Obj("Walkers"));
        var walker = Host.Prefab(Obj("Walker"));
        // Disabled on the prefab.
        Add<PatrolBehavior>(walker).enabled = false;
        walkers.generateObjects = new[] { walker };
        // One route: spawn at (20, 0, 30), then walk between WalkA (20, 0, 36) and WalkB (26, 0,
        // 36).
        walkers.objectRoot = new[] { new GeneratePoints.ObjectRoot {
            generatePoint = Obj("WalkStart", x: 20, z: 30).transform,
            walkPoints = new[] { new GeneratePoints.WalkPoints { points = new[] { Obj("WalkA", x: 20, z: 36).transform, Obj("WalkB", x: 26, z: 36).transform } } } } };

        var trap = Obj("RockTrap");
        Add<Collider>(trap).isTrigger = true;
        // The rock hangs at y 20 and gets a Rigidbody on the next line.
        Add<ObjectControler>(trap).rock = Obj("Rock", y: 20);
        Add<Rigidbody>(trap.GetComponent<ObjectControler>().rock);

        var introEnd = Obj("IntroEnd");
        Add<Collider>(introEnd).isTrigger = true;
        // StopHeli gets the car to spawn, the spawn point at z 10, the HUD, the health bar shared
        // with levelHandler and the canvas as parent.
        var stopHeli = Add<StopHeli>(introEnd);
        stopHeli.Player = car;
        stopHeli.PlyerGenPos = Obj("CarStart", z: 10).transform;
        stopHeli.GameOn = gameOn;
        stopHeli.healtbar = lh.healtbar;
        stopHeli.parentObject = canvas;
        stopHeli.pointHide = Obj("IntroPoint");
        // The skip button sits on the canvas and calls StopHeli.btnSkipClick.
        stopHeli.btnSkip = Button(canvas, "btnSkip", stopHeli, "btnSkipClick");
        stopHeli.ShowObj = Add<ObjectShow>(Obj("ShowOnSkip"));
        // The checkpoints start inactive; ObjectShow.ShowObject activates them.
        stopHeli.ShowObj.objects = new[] { Obj("Checkpoints", active: false) };

        // This car is tagged "AI", not "AI_Car" like the intro cars.
        var aiCar = Obj("AICar", tag: "AI", x: 50, z: 100);
        Add<Collider>(aiCar);
        var finishLine = Obj("Finish", z: 200);
        Add<Collider>(finishLine).isTrigger = true;
        var finish = Add<GameSucess>(finishLine);
        // The finish line at z 200 is a success trigger; on it, FinishFlag is shown and
        // FinishArrow hidden.
        finish.isSucess = finish.colliderControl = true;
        finish.ObjectsShow = new[] { Obj("FinishFlag", active: false) };
        finish.ObjectsHide = new[] { Obj("FinishArrow") };
        var lap = Obj("LapLine", z: 100);
        Add<Collider>(lap).isTrigger = true;
        var lapLine = Add<GameSucess>(lap);
        // The line at z 100 counts laps instead, with 3 laps.
        lapLine.isCounter = true;
        lapLine.lap = 3;

        var gear = Add<vites>(Obj("GearButton"));
        gear.ileri = Tex("gear forward"); gear.geri = Tex("gear reverse");
        // The gear button drives its own jCar on "Car", separate from PlayerCar's.
        gear.car = Add<jCar>(Obj("Car"));
        gear.vitesstyle = new GUIStyle();

        // A chase camera at y 10, z -60.
        Add<SmoothFollow>(Obj("ChaseCamera", y: 10, z: -60));
        var menuSound = Obj("MenuSound");
        var menuMusic = Add<SoundControlerMenu>(menuSound);
        menuMusic.audioSource = Add<AudioSource>(menuSound);
        menuMusic.Clip = new[] { Clip("menu music") };
        // The tag is spelled "Arow", as the scripts look it up.
        Obj("Arrow", tag: "Arow");

        var manager = Add<ManuManger>(Obj("ManuManger"));
        // ManuManger is given the main menu prefab, the level handler's object and script, the
        // GamePlay object and the canvas as parent.
        manager.MainMenu = mainMenuPrefab; manager.levelHandler = lhObject; manager.levelhandlerScript = lh;
        manager.gamePlay = gamePlayObject; manager.genmenu = canvas.transform;
    }
}
