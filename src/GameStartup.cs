using UnityEngine;
using TABS.Databases.Stickers;

/// <summary>
/// The game's start: registers its scenes and prefabs with the engine and loads the loader scene.
/// Each scene holds what its art and layout would hold; serialized references left empty here get
/// the engine's blank placeholders, and each component's values come from its data file in
/// Resources.
/// </summary>
public static class GameStartup
{
    public static void Launch()
    {
        Engine.RegisterScene("loader", BuildLoaderScene);
        Engine.RegisterScene("main", BuildMainScene);
        Engine.RegisterScene("menu", BuildMenuScene);

        // the tracks' scenes, as GameManager.json names them, and the arena track's
        string[] trackScenes = { "track0", "track1", "track2", "track3", "track4", "track5", "arena" };
        foreach (string sceneName in trackScenes)
        {
            Engine.RegisterScene(sceneName, () => BuildTrackScene(sceneName));
        }

        Engine.RegisterPrefab("Vehicle Factory/vehicle base", BuildVehicleBase);
        Engine.RegisterPrefab("Vehicles/placeholder car", BuildCarModel);
        Engine.RegisterPrefab("Cameras/Demo Camera", BuildDemoCamera);

        // list items the menus clone
        Engine.RegisterPrefab("UI/mode menu track item", () => ItemPrefab<UIModeMenuTrackItem>("track item"));
        Engine.RegisterPrefab("UI/swatch", () => ItemPrefab<UIswatchButton>("swatch"));
        Engine.RegisterPrefab("UI/hood sticker item", () => ItemPrefab<UIpaintshopStickerItem>("hood sticker"));
        Engine.RegisterPrefab("UI/minimap icon", () => ItemPrefab<minimapIcon>("minimap icon"));
        Engine.RegisterPrefab("UI/standing icon", () => ItemPrefab<standingIcon>("standing icon"));
        Engine.RegisterPrefab("UI/arena standing icon", () => ItemPrefab<arenaStandingIcon>("arena standing icon"));
        Engine.RegisterPrefab("UI/car menu item", () => ItemPrefab<UICarMenuItem>("car item"));

        Engine.Launch("loader");
    }

    #region scenes

    static void BuildLoaderScene()
    {
        new GameObject("loader").AddComponent<UIGameLoader>();
    }

    /// <summary>
    /// One root carrying GameManager, with every manager, service and screen as its children, so
    /// they all survive scene loads with it. The managers and screens GameManager names come by
    /// placeholder; built here are the services nothing names (found through Instance or
    /// FindObjectOfType) and the screens that need more than a placeholder: list item prefabs,
    /// a panel beside the screen, named items.
    /// </summary>
    static void BuildMainScene()
    {
        GameObject root = new GameObject("GameManager");
        GameManager gm = root.AddComponent<GameManager>();

        Child<VehicleDatabase>(root, "VehicleDatabase");
        Child<StickerDatabase>(root, "StickerDatabase");
        Child<ColorSwatchDatabase>(root, "ColorSwatchDatabase");
        Child<GameServices>(root, "GameServices");
        Child<PurchaseManager>(root, "PurchaseManager");
        Child<UIDebug>(root, "debug");
        Child<SoundStateListener>(root, "SoundStateListener");

        gm.carsMenu = Child<UICarsMenu>(root, "carsMenu");
        gm.carsMenu.itemPrefab = Prefab("UI/car menu item");
        gm.menuCar = BuildMenuCar(root);
        gm.paintshop = BuildPaintshop(root);
        gm.repairshop = BuildRepairShop(root);
        gm.tuning = BuildTuning(root);
        gm.modeMenu = BuildModeMenu(root);
        gm.HUD = BuildHUD(root);
        gm.widgets = gm.HUD.widgets;
        // the main menu before the store: within a frame it sees the store still open on Back
        gm.mainmenu = Child<UImainMenu>(root, "mainmenu");
        gm.buyCash = BuildBuyCash(root);

        // the lobby's network error, with its Try Again button
        gm.networkErrorPopup = Point(root, "networkErrorPopup", Vector3.zero).gameObject;
        Child<UILabel>(gm.networkErrorPopup, "label").text = "NETWORK ERROR";
        Child<UILabel>(Point(gm.networkErrorPopup, "tryAgainButton", Vector3.zero).gameObject, "label").text = "TRY AGAIN";

        // the loading screen and the single-player results fade their own panel
        gm.raceLoading = Child<UIRaceLoading>(root, "raceLoading");
        gm.raceLoading.gameObject.AddComponent<UIPanel>();
        // the race details and a random tip, hidden for a blackout
        GameObject content = gm.raceLoading.content = Child<UIRandomTip>(gm.raceLoading.gameObject, "content").gameObject;
        gm.raceLoading.headingLabel = Child<UILabel>(content, "headingLabel");
        gm.raceLoading.subheadingLabel = Child<UILabel>(content, "subheadingLabel");
        gm.raceLoading.statusLabel = Child<UILabel>(content, "statusLabel");
        gm.spResults = Child<UIspResults>(root, "spResults");
        gm.spResults.gameObject.AddComponent<UIPanel>();

        // results screens with their watch-a-video banner
        gm.spResults.adsBanner = WatchVideoBanner(gm.spResults.gameObject);
        gm.championshipResults = Child<UIChampResults>(root, "championshipResults");
        gm.championshipResults.watchAdBanner = WatchVideoBanner(gm.championshipResults.gameObject);
        gm.multiplayerResults = Child<UIraceResults>(root, "multiplayerResults");
        gm.multiplayerResults.watchAdBanner = WatchVideoBanner(gm.multiplayerResults.gameObject);
        gm.arenaResults = Child<UIArenaResults>(root, "arenaResults");
        gm.arenaResults.watchAdsBanner = WatchVideoBanner(gm.arenaResults.gameObject);
        gm.header = BuildHeader(root);
    }

    /// <summary>
    /// The menu scene: the menu track and its light. The demo race replaces it with its track
    /// scene as soon as it loads.
    /// </summary>
    static void BuildMenuScene()
    {
        new GameObject("menu track").AddComponent<menuTrackInit>();
        AddLight();
    }

    /// <summary>
    /// A track scene: the race manager with the track's layout (racing line and grid) from
    /// tracks/sceneName, the race camera, the skid marks and a light.
    /// </summary>
    static void BuildTrackScene(string sceneName)
    {
        GameObject raceManagerObject = new GameObject("RaceManager");
        raceManagerObject.tag = "raceManager";
        RaceManager raceManager = raceManagerObject.AddComponent<RaceManager>();
        TextAsset layout = Resources.Load<TextAsset>("tracks/" + sceneName);
        JsonUtility.FromJsonOverwrite(layout.text, raceManager);

        GameObject cam = new GameObject("race camera");
        cam.AddComponent<Camera>();
        RaceCamera raceCamera = cam.AddComponent<RaceCamera>();
        // The camera follows nothing until the player's car spawns.
        raceCamera.target = MissingTransform();

        new GameObject("skidmarks").AddComponent<Skidmarks>();
        AddLight();
    }

    #endregion
    #region main scene parts

    /// <summary>
    /// The showroom car: a menus-mode controller that carries the number renderer its cosmetics
    /// need. It runs no race logic, so it stays disabled.
    /// </summary>
    static UIMenuCar BuildMenuCar(GameObject root)
    {
        UIMenuCar menuCar = Child<UIMenuCar>(root, "menuCar");
        VehicleController controller = Child<VehicleController>(menuCar.gameObject, "showroom vehicle");
        controller.mode = VehicleMode.menus;
        controller.enabled = false;
        controller.gameObject.AddComponent<carNumberRenderer>();
        menuCar.controller = controller;
        menuCar.vehicle = controller.transform;
        return menuCar;
    }

    static UIPaintshop BuildPaintshop(GameObject root)
    {
        UIPaintshop paintshop = Child<UIPaintshop>(root, "paintshop");

        paintshop.swatches = Child<UIPaintshopSwatches>(paintshop.gameObject, "swatches");
        paintshop.swatches.gameObject.AddComponent<UIPanel>();
        paintshop.swatches.swatchPrefab = Prefab("UI/swatch");

        paintshop.stickers = Child<UIPaintshopStickers>(paintshop.gameObject, "stickers");
        paintshop.stickers.gameObject.AddComponent<UIPanel>();
        paintshop.stickers.swatchPrefab = Prefab("UI/hood sticker item");
        return paintshop;
    }

    /// <summary>
    /// One item per body panel, in the order of the vehicles' damageSettings.
    /// </summary>
    static UIRepairShop BuildRepairShop(GameObject root)
    {
        UIRepairShop repairshop = Child<UIRepairShop>(root, "repairshop");
        repairshop.damageMeter = Child<UIDamageMeter>(repairshop.gameObject, "damageMeter");

        // the repair button with its title and price, hidden when there is nothing to repair
        repairshop.repairButton = Point(repairshop.gameObject, "repairButton", Vector3.zero);
        repairshop.buttonTitleLabel = Child<UILabel>(repairshop.repairButton.gameObject, "buttonTitleLabel");
        repairshop.priceLabel = Child<UILabel>(repairshop.repairButton.gameObject, "priceLabel");

        string[,] names = { { "FRONT", "BODY" }, { "LEFT", "SIDE" }, { "RIGHT", "SIDE" }, { "REAR", "BODY" } };
        repairshop.items = new UIRepairshopItem[names.GetLength(0)];
        for (int i = 0; i < repairshop.items.Length; i++)
        {
            UIRepairshopItem item = Child<UIRepairshopItem>(repairshop.gameObject, "item " + i);
            item.name1 = names[i, 0];
            item.name2 = names[i, 1];
            repairshop.items[i] = item;
        }
        return repairshop;
    }

    /// <summary>
    /// The ten advanced tuning items, in the order of UIupgradeDescription.OpenAsAdvUpgrade.
    /// </summary>
    static UItuning BuildTuning(GameObject root)
    {
        UItuning tuning = Child<UItuning>(root, "tuning");

        string[] headings = { "TIRE PRESSURE", "SUSPENSION TRAVEL", "SPRING RATE", "SHOCK ABSORBERS", "REBOUND RATE",
            "FAST BUMP", "FAST REBOUND", "ANTI-ROLL BARS", "STEERING TRIM", "BRAKE BIAS" };
        tuning.advancedButtons = new UIadvancedItem[headings.Length];
        for (int i = 0; i < headings.Length; i++)
        {
            UIadvancedItem item = Child<UIadvancedItem>(tuning.gameObject, "advanced item " + i);
            item.headingName = headings[i];
            if (i == 8)
            {
                item.upperName = "FAST";
                item.lowerName = "SLOW";
            }
            tuning.advancedButtons[i] = item;
        }
        return tuning;
    }

    static UIModeMenu BuildModeMenu(GameObject root)
    {
        UIModeMenu modeMenu = Child<UIModeMenu>(root, "modeMenu");

        modeMenu.tracksMenu = Child<UIModeMenuTracksList>(modeMenu.gameObject, "tracksMenu");
        modeMenu.tracksMenu.gameObject.AddComponent<UIPanel>();
        modeMenu.tracksMenu.itemPrefab = Prefab("UI/mode menu track item");

        modeMenu.champEvents = Child<UIChampEventMenu>(modeMenu.gameObject, "champEvents").gameObject;

        // the buy and qualify buttons show their labels only while the track is locked
        modeMenu.BuyBtn = Point(modeMenu.gameObject, "BuyBtn", Vector3.zero).gameObject;
        modeMenu.buyBtnLabel = Child<UILabel>(modeMenu.BuyBtn, "buyBtnLabel");
        modeMenu.QualifyBtn = Point(modeMenu.gameObject, "QualifyBtn", Vector3.zero).gameObject;
        modeMenu.qualifyBtnLabel = Child<UILabel>(modeMenu.QualifyBtn, "qualifyBtnLabel");
        return modeMenu;
    }

    static UIHUD BuildHUD(GameObject root)
    {
        UIHUD hud = Child<UIHUD>(root, "HUD");
        hud.damageMeter = Child<UIDamageMeter>(hud.gameObject, "damageMeter");

        UIHUDWidgets widgets = Child<UIHUDWidgets>(hud.gameObject, "widgets");
        widgets.minimap = Child<minimapWidget>(widgets.gameObject, "minimap");
        widgets.minimap.iconPrefab = Prefab("UI/minimap icon");
        widgets.standings = Child<UIStandingsWidget>(widgets.gameObject, "standings");
        widgets.standings.iconPrefab = Prefab("UI/standing icon");
        widgets.arenaStandings = Child<UIWidget_arenaStandings>(widgets.gameObject, "arenaStandings");
        widgets.arenaStandings.iconPrefab = Prefab("UI/arena standing icon");
        hud.widgets = widgets;
        return hud;
    }

    /// <summary>
    /// The header's racing rows sit under its racing object, which shows only in races.
    /// </summary>
    static UIheader BuildHeader(GameObject root)
    {
        UIheader header = Child<UIheader>(root, "header");
        GameObject racing = header.racing = Point(header.gameObject, "racing", Vector3.zero).gameObject;
        header.laps = Child<UILabel>(racing, "laps");
        header.laptime_current = Child<UILabel>(racing, "laptime_current");
        header.laptime_previous_title = Child<UILabel>(racing, "laptime_previous_title");
        header.laptime_previous = Child<UILabel>(racing, "laptime_previous");
        header.laptime_best_title = Child<UILabel>(racing, "laptime_best_title");
        header.laptime_best = Child<UILabel>(racing, "laptime_best");
        header.standing_title = Child<UILabel>(racing, "standing_title");
        header.standing = Child<UILabel>(racing, "standing");
        for (int i = 0; i < header.standings.Length; i++)
        {
            header.standings[i] = Child<UIstandings>(racing, "standings[" + i + "]");
        }
        return header;
    }

    /// <summary>
    /// Products 0 to 5 of the store; the unlock-everything item's button sits on the item itself.
    /// </summary>
    static UIBuyCash BuildBuyCash(GameObject root)
    {
        UIBuyCash buyCash = Child<UIBuyCash>(root, "buyCash");

        buyCash.items = new UIIAPitem[6];
        for (int i = 0; i < buyCash.items.Length; i++)
        {
            UIIAPitem item = Child<UIIAPitem>(buyCash.gameObject, "item " + i);
            item.gameObject.AddComponent<UIButton>();
            buyCash.items[i] = item;
        }

        // the watch-video item's label as drawn; Update switches it while no video is ready
        buyCash.watchVideoItem = Child<UIIAPitem>(buyCash.gameObject, "watchVideoItem");
        buyCash.watchVideoItem.priceLabel = Child<UILabel>(buyCash.watchVideoItem.gameObject, "priceLabel");
        buyCash.watchVideoItem.priceLabel.text = "WATCH VIDEO";
        return buyCash;
    }

    /// <summary>
    /// The watch-a-video banner a results screen shows.
    /// </summary>
    static GameObject WatchVideoBanner(GameObject screen)
    {
        GameObject banner = Child<UIwatchVideoBanner>(screen, "watch video banner").gameObject;
        Child<UILabel>(banner, "label").text = "WATCH A VIDEO FOR $100";
        return banner;
    }

    #endregion
    #region prefabs

    /// <summary>
    /// The car every driver gets: physics, input, AI, audio, damage and network parts, four
    /// wheels on two axles, the rear-view camera and the position marker. The car's own model is
    /// loaded onto it by its VehicleData.
    /// </summary>
    static GameObject BuildVehicleBase()
    {
        GameObject go = new GameObject("vehicle base");
        go.AddComponent<Rigidbody>();
        VehicleController vc = go.AddComponent<VehicleController>();
        go.AddComponent<VehicleDynamics>();
        go.AddComponent<Wing>();
        Axles axles = go.AddComponent<Axles>();
        vc.rubberbanding = go.AddComponent<Rubberbanding>();
        vc.drivetrain = go.AddComponent<Drivetrain>();
        go.AddComponent<PlayerVehicleInput>();
        go.AddComponent<BotVehicleInput>();
        go.AddComponent<BotVehicleAI>();
        go.AddComponent<WelmeniaPlayerSteering>();
        go.AddComponent<VehicleAudio>();
        go.AddComponent<PhotonView>();
        go.AddComponent<NetworkRigidbody>();
        vc.damageController = go.AddComponent<CarDamage>();
        go.AddComponent<carNumberRenderer>();
        go.AddComponent<PlayerVehicleHUD>();
        go.AddComponent<Recoverer>();
        go.AddComponent<flightLimiter>();

        // front left, front right, rear left, rear right: the order of the model's wheel meshes
        string[] wheelNames = { "wheel FL", "wheel FR", "wheel RL", "wheel RR" };
        vc.wheels = new Wheel[4];
        vc.wheelMeshes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            vc.wheels[i] = Child<Wheel>(go, wheelNames[i]);
        }
        axles.frontAxle.leftWheel = vc.wheels[0];
        axles.frontAxle.rightWheel = vc.wheels[1];
        axles.rearAxle.leftWheel = vc.wheels[2];
        axles.rearAxle.rightWheel = vc.wheels[3];

        vc.rearViewCam = Child<Camera>(go, "rear-view camera").gameObject;

        VehicleMarker marker = Child<VehicleMarker>(go, "marker");
        Child<MeshRenderer>(marker.gameObject, "marker quad");
        return go;
    }

    /// <summary>
    /// The placeholder car model: a body (livery, collider layer), hood sticker and race number parts,
    /// four wheels, four camera look-ats (third person, bonnet, roof, driver), the centre of mass,
    /// the rear-view camera mount, the steering wheel and one damage panel per repair shop panel
    /// (front, left, right, rear).
    /// </summary>
    static GameObject BuildCarModel()
    {
        GameObject go = new GameObject("placeholder car");
        VehicleModel model = go.AddComponent<VehicleModel>();

        GameObject body = Part(go, "body", new Vector3(0, 0.6f, 0));
        model.bodyMesh = body;
        model.liveryParts = new GameObject[] { body };
        model.colliders = new GameObject[] { body };
        model.hoodSponsorPart = Part(go, "hood sponsor", new Vector3(0, 0.95f, 1.3f));
        model.raceNumMesh = new GameObject[] {
            Part(go, "race number left", new Vector3(-0.9f, 0.7f, 0)),
            Part(go, "race number right", new Vector3(0.9f, 0.7f, 0)),
            Part(go, "race number roof", new Vector3(0, 1.3f, -0.2f)) };

        Vector3[] wheelPositions = {
            new Vector3(-0.8f, 0.34f, 1.4f), new Vector3(0.8f, 0.34f, 1.4f),
            new Vector3(-0.8f, 0.34f, -1.4f), new Vector3(0.8f, 0.34f, -1.4f) };
        model.wheels = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            model.wheels[i] = Part(go, "wheel mesh " + i, wheelPositions[i]);
            model.wheelSizes[i] = 0.34f;
        }

        string[] lookAtNames = { "look at third person", "look at bonnet", "look at roof", "look at driver" };
        Vector3[] lookAtPositions = { new Vector3(0, 1, 0), new Vector3(0, 1.1f, 1.5f), new Vector3(0, 1.5f, 0), new Vector3(-0.4f, 1.1f, -0.2f) };
        model.camLookAts = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            model.camLookAts[i] = Point(go, lookAtNames[i], lookAtPositions[i]);
            if (i > 0)
            {
                model.camLookAts[i].gameObject.AddComponent<ConfigurableJoint>();
            }
        }

        model.centreOfMass = Point(go, "centre of mass", new Vector3(0, 0.3f, 0));
        model.rearviewCamNull = Point(go, "rear-view camera mount", new Vector3(0, 1.2f, 0.2f));
        model.steeringWheel = Point(go, "steering wheel", new Vector3(-0.4f, 0.9f, 0.3f));

        string[] panelNames = { "front", "left", "right", "rear" };
        Vector3[] panelPositions = { new Vector3(0, 0.6f, 2), new Vector3(-0.9f, 0.6f, 0), new Vector3(0.9f, 0.6f, 0), new Vector3(0, 0.6f, -2) };
        model.damagePanels = new System.Collections.Generic.List<VehicleModel.DamagePanel>();
        for (int i = 0; i < panelNames.Length; i++)
        {
            VehicleModel.DamagePanel panel = new VehicleModel.DamagePanel();
            BoxCollider trigger = Child<BoxCollider>(go, "panel trigger " + panelNames[i]);
            trigger.transform.localPosition = panelPositions[i];
            panel.trigger = trigger;
            panel.normalPart = Part(go, "panel " + panelNames[i], panelPositions[i]);
            panel.damagedPart = Part(go, "panel " + panelNames[i] + " damaged", panelPositions[i]);
            panel.damagedPart.SetActive(false);
            model.damagePanels.Add(panel);
        }
        return go;
    }

    static GameObject BuildDemoCamera()
    {
        GameObject go = new GameObject("Demo Camera");
        go.AddComponent<Camera>();
        go.AddComponent<DemoCamera>();
        return go;
    }

    /// <summary>
    /// A list item prefab: one object carrying the item's component, its widgets by placeholder.
    /// </summary>
    static GameObject ItemPrefab<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.AddComponent<T>();
        return go;
    }

    #endregion
    #region helpers

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A reference the scene leaves empty: an object that no longer exists (a missing reference),
    /// so the engine gives it no placeholder and the game reads it as null.
    /// </summary>
    static Transform MissingTransform()
    {
        GameObject go = new GameObject("missing");
        Object.DestroyImmediate(go);
        return go.transform;
    }

    static GameObject Prefab(string path)
    {
        return Resources.Load<GameObject>(path);
    }

    /// <summary>
    /// A visible part of a model, with its renderer.
    /// </summary>
    static GameObject Part(GameObject parent, string name, Vector3 localPosition)
    {
        MeshRenderer renderer = Child<MeshRenderer>(parent, name);
        renderer.transform.localPosition = localPosition;
        return renderer.gameObject;
    }

    static Transform Point(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go.transform;
    }

    /// <summary>
    /// A scene's sun, with its settings per graphics quality level.
    /// </summary>
    static void AddLight()
    {
        GameObject go = new GameObject("directional light");
        go.AddComponent<Light>();
        go.AddComponent<LightSettings>();
    }

    #endregion
}
