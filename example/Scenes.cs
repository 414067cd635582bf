// The Splash, Menu and Game scenes, built in code as the engine's scene files would hold them, with
// the plainest values that let every job run from a fresh start. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Each builder creates its scene's objects directly and sets their fields. Register hands the
    /// builders to the engine, which runs one whenever that scene loads.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Same order as Register. Commands.Report reads a scene's name by its number, so a new
        /// scene belongs in both places.
        /// </summary>
        public static readonly string[] Names = { "Splash", "Menu", "Game" };

        public static void Register()
        {
            Engine.AddScene("Splash", Splash);
            Engine.AddScene("Menu", Menu);
            Engine.AddScene("Game", Game);
        }

        /// <summary>
        /// Position is an offset from the parent's world position, not a local one. With the parent
        /// at (10, 0, 0), (0, 0.35, 1.4) puts the node at (10, 0.35, 1.4). Without a parent, it is
        /// the world position.
        /// </summary>
        private static GameObject Node(string name, Transform parent, Vector3 position = default(Vector3))
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.position = (parent == null ? Vector3.zero : parent.position) + position;
            return go;
        }

        /// <summary>
        /// Gives each component its own named object. set runs right after AddComponent, before the
        /// caller gets the component back.
        /// </summary>
        private static T Add<T>(string name, Transform parent, Action<T> set = null) where T : Component
        {
            T component = Node(name, parent).AddComponent<T>();
            if (set != null) set(component);
            return component;
        }

        private static Rect R(float x, float y, float width, float height) { return new Rect(x, y, width, height); }
        /// <summary>
        /// Placeholder art: a named 1×1 texture, a named empty clip, and a style with only a normal
        /// background.
        /// </summary>
        private static Texture2D Image(string name) { return new Texture2D(1, 1) { name = name }; }
        private static AudioClip Clip(string name) { return new AudioClip { name = name }; }
        private static GUIStyle Style(string image) { return new GUIStyle { normal = { background = Image(image) } }; }

        /// <summary>
        /// The object is named after the button text, and the same text is drawn as the label that
        /// the click command matches.
        /// </summary>
        private static T Button<T>(Transform screen, string text, Rect position) where T : MenuButton
        {
            return Add<T>(text, screen, b => { b.Text = text; b.Position = position; });
        }

        private static void Label(Transform screen, string text, Rect position)
        {
            Add<MenuLabel>(text, screen, l => { l.Text = text; l.Position = position; });
        }

        /// <summary>
        /// Only a screen created with active true becomes the menu's ActiveMenuScreen. Each menu
        /// passes true for exactly one screen.
        /// </summary>
        private static Transform MenuScreen(Menu menu, string name, bool active = false)
        {
            MenuScreen screen = Add<MenuScreen>(name, menu.transform, s => s.Active = active);
            if (active) menu.ActiveMenuScreen = screen;
            return screen.transform;
        }

        /// <summary>
        /// A logo plus a loader that loads the Menu scene after a delay of 1.
        /// </summary>
        private static void Splash()
        {
            GameObject splash = Node("Splash", null);
            splash.AddComponent<SplashLogo>().Logo = Image("logo");
            SplashLoading loading = splash.AddComponent<SplashLoading>();
            loading.SceneToLoad = "Menu";
            loading.Delay = 1f;
            loading.Rect = R(440, 560, 400, 50);
        }

        // A car as its prefab holds it: a body on the given layer, and a child "Model" with the
        // collider, tires, lights, engine smoke and shadow.
        private static Car MakeCar(string name, int layer, Transform parent, Vector3 position, Action<Car> tune)
        {
            // Rigidbody and Car sit on the root. The collider and visible parts sit under Model.
            GameObject root = Node(name, parent, position);
            root.AddComponent<Rigidbody>();
            Car car = root.AddComponent<Car>();
            GameObject model = Node("Model", root.transform);
            // A centre of 0.7 with a height of 1.4 puts the box's bottom at the model's base (0.7
            // − 0.7 = 0).
            BoxCollider body = model.AddComponent<BoxCollider>();
            body.center = new Vector3(0, 0.7f, 0);
            body.size = new Vector3(1.8f, 1.4f, 4.2f);
            List<GameObject> tires = new List<GameObject>();
            // Corner tires at x ±0.85 and z ±1.4. A height of 0.35 is half their 0.7 size, so they
            // rest on the base.
            foreach (Vector3 p in new[] { new Vector3(-0.85f, 0.35f, 1.4f), new Vector3(0.85f, 0.35f, 1.4f), new Vector3(-0.85f, 0.35f, -1.4f), new Vector3(0.85f, 0.35f, -1.4f) })
            {
                GameObject tire = Node("Tire", model.transform, p);
                tire.AddComponent<MeshRenderer>().size = new Vector3(0.3f, 0.7f, 0.7f);
                tires.Add(tire);
            }
            // Builds one rear light. z = −2.1 is half of the 4.2 body length, which puts the light
            // on the body's back face.
            Func<string, float, Color, GameObject> light = (lightName, x, color) =>
            {
                GameObject go = Node(lightName, model.transform, new Vector3(x, 0.9f, -2.1f));
                MeshRenderer r = go.AddComponent<MeshRenderer>();
                r.size = new Vector3(0.3f, 0.15f, 0.05f);
                r.sharedMaterial = new Material { name = lightName, color = color };
                return go;
            };
            // Tires and lights are all children of Model.
            car.Tires = tires.ToArray();
            car.BrakeLights = new[] { light("Brake Light", -0.6f, new Color(1, 0, 0, 0)), light("Brake Light", 0.6f, new Color(1, 0, 0, 0)) };
            car.LeftTurnLight = light("Left Turn Light", -0.85f, new Color(1, 0.6f, 0, 0));
            car.RightTurnLight = light("Right Turn Light", 0.85f, new Color(1, 0.6f, 0, 0));
            car.EngineParticles = Add<ParticleSystem>("Engine Smoke", model.transform, p => p.emissionRate = 20).gameObject;
            // The shadow is a child of the root, not of Model.
            Add<CarShadow>("Shadow", root.transform);

            // Default tuning shared by every car. tune runs after it, so any value it sets wins.
            car.Name = name;
            car.TurnLightFrequency = 6;
            car.Mass = 1000;
            car.Drag = 0.05f;
            car.SteeringDrag = 3;
            car.SteeringDragPerUpgrade = 0.3f;
            car.AngularDrag = 0.05f;
            // The damage tiers pair rising speeds (2, 6, 12, 20, 30) with rising damage (5, 10,
            // 25, 50).
            car.NoDamageSpeed = 2;
            car.MinorDamage = 5;
            car.MinorDamageSpeed = 6;
            car.SmallDamage = 10;
            car.SmallDamageSpeed = 12;
            car.MediumDamage = 25;
            car.MediumDamageSpeed = 20;
            car.BigDamage = 50;
            car.BigDamageSpeed = 30;
            car.MaxDurability = 100;
            car.MaximumSpeed = 30;
            car.MaximumSpeedPerUpgrade = 2;
            car.MinimumBreakingSpeed = 0.5f;
            car.AccelerationForce = 6000;
            car.AccelerationForcePerUpgrade = 800;
            car.AccelerationPitchChange = -2;
            car.AccelerationPitchChangeTime = 2;
            car.BreakingForce = 12000;
            car.BreakingForcePerUpgrade = 1500;
            car.BreakingPitchChange = 3;
            car.BreakingPitchChangeTime = 4;
            car.SteeringForce = 16;
            car.SteeringForcePerUpgrade = 2;
            car.MaximumSteeringSpeed = 10;
            car.SteeringYawChange = 8;
            car.SteeringYawChangeTime = 5;
            car.SteeringRollChange = 4;
            car.SteeringRollChangeTime = 5;
            car.CarWobbleStrenght = 0.2f;
            tune(car);
            // Runs after tune and after every child exists. GetComponentsInChildren includes the
            // root, so the whole car (Model, tires, lights, smoke and shadow) gets the layer.
            foreach (Transform t in root.GetComponentsInChildren<Transform>()) t.gameObject.layer = layer;
            return car;
        }

        /// <summary>
        /// Only the Game scene's cars get this. The garage cars in Menu stay silent.
        /// </summary>
        private static void WithEngineSound(Car car)
        {
            CarAudio audio = car.gameObject.AddComponent<CarAudio>();
            audio.Engine = Clip("engine");
            audio.EngineOn = true;
            audio.EffectsVolume = 1;
            audio.EngineReactionTime = 2;
            audio.EngineVolume = 1;
            audio.EngineMinPitch = 0.6f;
            audio.EngineMaxPitch = 1.6f;
            audio.EngineMinVolume = 0.3f;
            audio.EngineMaxVolume = 1;
        }

        // The cars on sale: the first is free, the second costs less than the starting cash.
        private static Car Oldie(Transform parent, Vector3 position, int layer)
        {
            // Sets no Locked or Cost, so both keep whatever Car starts with. Index 0 matches the
            // first entry of Track.CarPrefabs in Game.
            return MakeCar("Oldie", layer, parent, position, c => { c.Index = 0; c.SpeedGraph = 2; c.AccelerationGraph = 2; c.HandlingGraph = 2; c.BrakesGraph = 2; });
        }

        private static Car Sprinter(Transform parent, Vector3 position, int layer)
        {
            // These overrides replace MakeCar's defaults, e.g. MaximumSpeed goes from 30 to 36.
            // Index 1 matches the second Track.CarPrefabs entry.
            return MakeCar("Sprinter", layer, parent, position, c =>
            {
                c.Index = 1;
                c.Locked = true;
                c.Cost = 3000;
                c.MaximumSpeed = 36;
                c.AccelerationForce = 8000;
                c.BreakingForce = 15000;
                c.SteeringForce = 20;
                c.SpeedGraph = 3;
                c.AccelerationGraph = 4;
                c.HandlingGraph = 3;
                c.BrakesGraph = 3;
            });
        }

        private static void Menu()
        {
            // The managers sit at the root of the scene with no parent.
            Add<GameInfo>("Game Info", null);
            Add<StoreManager>("Store Manager", null, s =>
            {
                s.StartingCash = 5000;
                s.PurchasingMessage = "Purchasing...";
                s.PurchaseCompleteMessage = "Purchase complete!";
                s.PurchaseFailedMessage = "Purchase failed.";
                s.BillingNotSupportedMessage = "Billing is not supported on this device.";
                // These two lists run parallel to each other and to the store's pack rows below.
                // Entry i of each describes the same pack.
                s.ItemFunds = new List<int> { 10000, 50000, 200000 };
                s.AndroidItemIdentifiers = new List<string> { "cash_10000", "cash_50000", "cash_200000" };
            });
            Add<SoundManager>("Sound Manager", null, s =>
            {
                s.Click = Clip("click");
                s.Coin = Clip("coin");
                s.DoorOpen = Clip("door open");
                s.DoorClose = Clip("door close");
                s.Woosh = Clip("woosh");
                s.Upgrade = Clip("upgrade");
                s.StartEngine = Clip("start engine");
                s.Crashes = new[] { Clip("crash 1"), Clip("crash 2") };
            });
            Add<MusicManager>("Music Manager", null, m => m.Music = Clip("music"));
            Add<ScoreManager>("Score Manager", null, s =>
            {
                s.OneWayLeaderboard = "one_way";
                s.TwoWayLeaderboard = "two_way";
                s.OneOnOneLeaderboard = "one_on_one";
            });
            Add<AnalyticsManager>("Analytics Manager", null);
            Add<AdManager>("Ad Manager", null, a =>
            {
                a.bannerEnabled = true;
                a.androidBannerUnitId = "menu-banner";
                a.androidInterstitialUnitId = "menu-interstitial";
                a.interstitialShowOnStart = true;
            });
            Add<MoreGamersListener>("More Gamers Listener", null);
            Add<Example>("More Gamers Example", null);
            Add<MenuLoading>("Menu Loading", null, l => l.Scene = "Game");
            Add<MenuCamera>("Main Camera", null, c =>
            {
                c.transform.position = new Vector3(5, 4, -14);
                c.Speed = 1;
                c.GarageCarPositionOffset = new Vector3(0, 2, -6);
                c.GarageCarRotationOffset = new Vector3(5, 0, 0);
            });
            // CarsParent is made after Add because it needs the garage's transform as its parent.
            Garage garage = Add<Garage>("Garage", null, g => { g.UpgradeCosts = new[] { 500, 1000 }; g.MaxUpgrades = 5; });
            garage.CarsParent = Node("Cars", garage.transform);
            // Both garage cars are on layer 0, 10 units apart, and set to menu control.
            Oldie(garage.CarsParent.transform, new Vector3(0, 0, 0), 0).Control = CarControlType.Menu;
            Sprinter(garage.CarsParent.transform, new Vector3(10, 0, 0), 0).Control = CarControlType.Menu;
            // Covers every Car under CarsParent, including any added to it later.
            foreach (Car c in garage.CarsParent.GetComponentsInChildren<Car>()) c.Immovable = true;

            Menu menu = Add<Menu>("Menu", null, m =>
            {
                m.Accent = Color.white;
                m.DisplayBackground = true;
                m.Background = Image("menu background");
            });
            menu.gameObject.AddComponent<ShowMenu>();
            menu.gameObject.AddComponent<AndroidNativeBackButton>();

            // Main is the only screen that starts active.
            Transform main = MenuScreen(menu, "Main", true);
            Button<MainMenuPlayButton>(main, "Play", R(540, 200, 200, 60));
            Button<MainMenuOptionsButton>(main, "Options", R(540, 280, 200, 60));
            Button<MainMenuLeaderboardsButton>(main, "Leaderboards", R(540, 360, 200, 60));
            // MenuName must equal the name of a screen made below, here "Choose Leaderboard".
            Button<MenuActivationButton>(main, "High Scores", R(540, 440, 200, 60)).MenuName = "Choose Leaderboard";
            Button<MainMenuRateButton>(main, "Rate", R(540, 520, 95, 50)).RateLink = "http://localhost/rate";
            Button<MainMenuLinkButton>(main, "More Games", R(645, 520, 95, 50)).Link = "http://localhost/more-games";
            Add<SharingTeaser>("Sharing Teaser", main, t => { t.Text = "Share on both for cash!"; t.Position = R(40, 500, 260, 40); });
            Button<MainMenuFacebookButton>(main, "Share on Facebook", R(40, 560, 220, 50)).AndroidLink = "http://localhost/game";
            Button<MainMenuTwitterButton>(main, "Share on Twitter", R(40, 620, 220, 50)).AndroidTweetText = "I am racing on the highway!";
            Add<MoreGamersPlaceholder>("More Gamers Banner", main, p => p.Position = R(1000, 460, 240, 240));

            Transform options = MenuScreen(menu, "Options");
            Label(options, "Options", R(540, 100, 200, 50));
            // Toggle kinds are clickable by the console's click command, using these texts.
            Add<OptionsSoundToggle>("Sound", options, t => { t.Text = "Sound"; t.Position = R(540, 200, 200, 50); });
            Add<OptionsMusicToggle>("Music", options, t => { t.Text = "Music"; t.Position = R(540, 260, 200, 50); });
            Add<OptionsControlsToggle>("Controls", options, t =>
            {
                t.TiltPosition = R(540, 340, 90, 50);
                t.TiltStyle = Style("tilt");
                t.TouchPosition = R(650, 340, 90, 50);
                t.TouchStyle = Style("touch");
            });
            Add<MenuText>("Controls Help", options, t =>
            {
                t.X = 340;
                t.Y = 420;
                t.LabelPosition = R(0, 0, 600, 60);
                t.text = "Tilt: steer by tilting the device. Touch: steer with the arrows.";
            });
            Button<MenuLinkButton>(options, "Website", R(540, 560, 200, 50)).Link = "http://localhost/website";
            Button<OptionsBackButton>(options, "Back", R(540, 630, 200, 50));

            Transform garageScreen = MenuScreen(menu, "Garage");
            Add<GarageCashLabel>("Cash", garageScreen, l => l.Position = R(1040, 20, 220, 50));
            Add<GarageChooseCarButtons>("Choose Car", garageScreen, b =>
            {
                b.LeftButtonText = "<";
                b.LeftButtonPosition = R(40, 300, 80, 80);
                b.RightButtonText = ">";
                b.RightButtonPosition = R(1160, 300, 80, 80);
            });
            Add<GarageCostLabel>("Cost", garageScreen, l => { l.Color = Color.white; l.Position = R(540, 500, 200, 50); });
            Add<GarageUnlockButton>("Unlock", garageScreen, b =>
            {
                b.Position = R(540, 560, 200, 60);
                b.EnabledStyle = Style("unlock");
                b.DisabledStyle = Style("unlock (not enough cash)");
            });
            // The inner rects fit one row of Width 400 by Height 70. The button ends at x 390 and
            // the upgrade bar ends at y 65.
            Add<GarageGraph>("Graphs", garageScreen, g =>
            {
                g.X = 40;
                g.Y = 120;
                g.Width = 400;
                g.Height = 70;
                g.Margin = 10;
                g.ButtonPosition = R(330, 10, 60, 50);
                g.ButtonStyle = Style("upgrade");
                g.LabelPosition = R(10, 5, 180, 30);
                g.SpeedReadoutPosition = R(190, 5, 130, 30);
                g.LevelPosition = R(10, 40, 300, 10);
                g.MinLevelWidth = 20;
                g.UpgradePosition = R(10, 55, 300, 10);
            });
            Add<GaragePlayButton>("Race", garageScreen, b => { b.Text = "Race"; b.Position = R(1040, 620, 200, 70); });
            Add<GarageResumeButton>("Resume", garageScreen, b => { b.Text = "Resume"; b.Position = R(820, 620, 200, 70); });
            Button<GarageStoreButton>(garageScreen, "Store", R(1040, 100, 200, 50));
            Button<GarageBackButton>(garageScreen, "Back", R(40, 620, 200, 70));

            Transform store = MenuScreen(menu, "Store");
            Label(store, "Store", R(540, 60, 200, 50));
            string[] packs = { "10,000 cash", "50,000 cash", "200,000 cash" };
            string[] prices = { "$0.99", "$2.99", "$7.99" };
            // Rows sit at y 150, 270 and 390, 120 apart. The last 100-tall icon ends at 490, above
            // the loading label at 520.
            for (int i = 0; i < packs.Length; i++)
            {
                // A per-row copy of i for the lambda to read.
                int index = i;
                float y = 150 + 120 * i;
                Add<StoreItem>(packs[i], store, item =>
                {
                    item.ItemIndex = index;
                    item.Text = packs[index];
                    item.Cost = prices[index];
                    item.IconPosition = R(340, y, 100, 100);
                    item.IconStyle = Style("cash");
                    item.TextPosition = R(460, y + 20, 280, 40);
                    item.CostPosition = R(760, y + 20, 100, 40);
                    item.ButtonPosition = R(880, y + 20, 120, 60);
                    item.ButtonStyle = Style("buy");
                });
            }
            Add<StoreLoadingLabel>("Loading", store, l => l.Position = R(340, 520, 600, 60));
            Button<StoreBackButton>(store, "Back", R(540, 630, 200, 50));

            Transform chooseType = MenuScreen(menu, "Choose Type");
            Label(chooseType, "Choose the race", R(440, 150, 400, 50));
            Button<ChooseTypeOneWay>(chooseType, "One Way", R(540, 250, 200, 60));
            Button<ChooseTypeTwoWay>(chooseType, "Two Way", R(540, 330, 200, 60));
            Button<ChooseTypeOneOnOne>(chooseType, "One on One", R(540, 410, 200, 60));
            Button<ChooseTypeBackButton>(chooseType, "Back", R(540, 530, 200, 60));

            Transform chooseTime = MenuScreen(menu, "Choose Time");
            Label(chooseTime, "Choose the time of day", R(440, 150, 400, 50));
            Button<ChooseTimeDayButton>(chooseTime, "Day", R(540, 250, 200, 60));
            Button<ChooseTimeNightButton>(chooseTime, "Night", R(540, 330, 200, 60));
            Button<ChooseTimeBackButton>(chooseTime, "Back", R(540, 530, 200, 60));

            Transform chooseLeaderboard = MenuScreen(menu, "Choose Leaderboard");
            Label(chooseLeaderboard, "High scores", R(440, 150, 400, 50));
            Button<ChooseLeaderboardOneWayButton>(chooseLeaderboard, "One Way", R(540, 250, 200, 60));
            Button<ChooseLeaderboardTwoWayButton>(chooseLeaderboard, "Two Way", R(540, 330, 200, 60));
            Button<ChooseLeaderboardOneOnOneButton>(chooseLeaderboard, "One on One", R(540, 410, 200, 60));
            Button<ChooseLeaderboardBackButton>(chooseLeaderboard, "Back", R(540, 530, 200, 60));

            Transform viewLeaderboard = MenuScreen(menu, "View Leaderboard");
            // The column left edges are 340, 440 and 860 for ranks, players and scores, all under
            // titles at y 120.
            Add<ViewLeaderboardLoading>("Loading", viewLeaderboard, l => { l.Text = "Loading..."; l.Position = R(540, 300, 200, 50); });
            Add<ViewLeaderboardCount>("Ranks", viewLeaderboard, c =>
            {
                c.Title = "#";
                c.TitlePosition = R(340, 120, 80, 40);
                c.CountPosition = R(340, 170, 80, 36);
                c.CountTextHeight = 40;
            });
            Add<ViewLeaderboardPlayers>("Players", viewLeaderboard, p =>
            {
                p.Title = "Player";
                p.TitlePosition = R(440, 120, 400, 40);
                p.PlayerPosition = R(440, 170, 400, 36);
                p.PlayerTextHeight = 40;
            });
            Add<ViewLeaderboardScores>("Scores", viewLeaderboard, s =>
            {
                s.Title = "Score";
                s.TitlePosition = R(860, 120, 200, 40);
                s.ScorePosition = R(860, 170, 200, 36);
                s.ScoreTextHeight = 40;
            });
            Button<ViewLeaderboardBack>(viewLeaderboard, "Back", R(540, 630, 200, 50));

            // The exit confirmation screen.
            Transform exit = MenuScreen(menu, "Exit");
            Label(exit, "Do you want to exit?", R(440, 250, 400, 50));
            Button<MenuExitButton>(exit, "Exit", R(440, 330, 190, 60));
            Button<MenuExitBackButton>(exit, "Back", R(650, 330, 190, 60));
        }

        private static void Game()
        {
            // Four lanes of width 3 span 12 of the 14-wide asphalt that RoadPart builds. The
            // traffic spawn gaps go from 40–70 at the start to 20–40 at the end, while the spawn
            // chance goes from 0.3 to 0.6.
            Track track = Add<Track>("Track", null, t =>
            {
                t.SpawnAheadDistance = 300;
                t.DespawnDistance = 60;
                t.CarSpawnDistance = 0;
                t.CarSpawnLane = 2;
                t.LaneNumber = 4;
                t.LaneWidth = 3;
                t.LaneLineWidth = 0.2f;
                t.MaxDifficultyTime = 90;
                t.OpponentSpawnStartDistance = 10;
                t.TrafficSpawnStartDistance = 80;
                t.TrafficSpawnAheadDistance = 150;
                t.StartingMinTrafficSpawnDistance = 40;
                t.StartingMaxTrafficSpawnDistance = 70;
                t.EndingMinTrafficSpawnDistance = 20;
                t.EndingMaxTrafficSpawnDistance = 40;
                t.TrafficSpawnDistanceDeviation = 4;
                t.MaximumTrafficCarsToSpawn = 3;
                t.StartingTrafficCarSpawnChance = 0.3f;
                t.EndingTrafficCarSpawnChance = 0.6f;
                t.TrafficDespawnDistance = 40;
            });
            // The cars are built in the scene, then turned into prefabs below. The player cars use
            // layer 8, traffic uses 9 and the rival uses 10. CarPrefabs keeps the Index order.
            Car oldie = Oldie(null, Vector3.zero, 8), sprinter = Sprinter(null, Vector3.zero, 8);
            WithEngineSound(oldie);
            WithEngineSound(sprinter);
            // The rival keeps the default top speed but takes the Sprinter's acceleration and
            // steering.
            Car rival = MakeCar("Rival", 10, null, Vector3.zero, c => { c.AccelerationForce = 8000; c.SteeringForce = 20; });
            WithEngineSound(rival);
            track.CarPrefabs = new[] { Engine.Prefab(oldie.gameObject), Engine.Prefab(sprinter.gameObject) };
            track.OpponentPrefab = Engine.Prefab(rival.gameObject);
            // Traffic top speeds of 12 and 15 are below the default 30.
            track.TrafficCarPrefabs = new[]
            {
                Engine.Prefab(MakeCar("Van", 9, null, Vector3.zero, c => { c.MaximumSpeed = 12; c.AccelerationForce = 4000; }).gameObject),
                Engine.Prefab(MakeCar("Sedan", 9, null, Vector3.zero, c => { c.MaximumSpeed = 15; c.AccelerationForce = 4000; }).gameObject),
            };
            track.Parts = new[] { RoadPart("Road", 40), RoadPart("Road with Lamps", 60) };
            track.PartParent = Node("Road", null);
            track.TrafficParent = Node("Traffic", null);

            Add<GameManager>("Game Manager", null, g =>
            {
                g.TimeLimit = 120;
                g.HighspeedMinimumSpeed = 25;
                g.OppositeMinimumSpeed = 15;
                g.DistanceFactor = 0.1f;
                g.HighspeedFactor = 10;
                g.OvertakesFactor = 50;
                g.OppositeFactor = 20;
                g.OpponentFactor = 20;
                g.ScoreFactor = 1;
            });
            GameObject sparks = Node("Sparks", null);
            sparks.AddComponent<ParticleSystem>().emissionRate = 100;
            // The sparks object becomes the prefab that EffectsManager holds.
            sparks.AddComponent<DelayedDestroy>().Delay = 0.5f;
            Add<EffectsManager>("Effects Manager", null, e => e.Sparks = Engine.Prefab(sparks));
            Add<GameCamera>("Main Camera", null, c =>
            {
                c.PositionOffset = new Vector3(0, 3, -7);
                c.PositionSpeed = 5;
                c.RotationSpeed = 5;
            });
            // Each control has one rect for touch mode and one for tilt mode, each inside a larger
            // hot area. For example, the touch rect spans x 1120–1260, inside the hot area's
            // 1100–1280.
            Touch<Accelerator>("Accelerator", a =>
            {
                a.Accent = Color.white;
                a.Style = Style("accelerator");
                a.TouchPosition = R(1120, 520, 140, 180);
                a.TouchHotArea = R(1100, 480, 180, 240);
                a.TiltPosition = R(1100, 520, 160, 180);
                a.TiltHotArea = R(1080, 480, 200, 240);
            });
            Touch<Breaks>("Brakes", b =>
            {
                b.Accent = Color.white;
                b.Style = Style("brake");
                b.TouchPosition = R(960, 560, 140, 140);
                b.TouchHotArea = R(940, 520, 160, 200);
                // In tilt mode the brake moves to the left edge, where the steering buttons sit in
                // touch mode.
                b.TiltPosition = R(20, 520, 160, 180);
                b.TiltHotArea = R(0, 480, 200, 240);
            });
            Touch<Steering>("Steering", s =>
            {
                s.Accent = Color.white;
                s.LeftStyle = Style("left");
                s.RightStyle = Style("right");
                s.LeftPosition = R(20, 560, 140, 140);
                s.LeftHotArea = R(0, 520, 160, 200);
                s.RightPosition = R(180, 560, 140, 140);
                s.RightHotArea = R(160, 520, 160, 200);
            });
            Add<TimeDependent>("Sun", null, t => t.Time = TimeOfDay.Day);
            Add<TimeDependent>("Street Lights", null, t => t.Time = TimeOfDay.Night);
            // Median Barrier is listed for One Way and One on One, and Oncoming Lane Signs for Two
            // Way.
            Add<TypeDependent>("Median Barrier", null, t => t.GameTypes = new List<GameType> { GameType.OneWay, GameType.OneOnOne });
            Add<TypeDependent>("Oncoming Lane Signs", null, t => t.GameTypes = new List<GameType> { GameType.TwoWay });

            // Unlike the Menu scene's menu, this one sets no background.
            Menu menu = Add<Menu>("Menu", null, m => m.Accent = Color.white);
            menu.gameObject.AddComponent<AndroidNativeBackButton>();

            Transform ingame = MenuScreen(menu, "Ingame", true);
            Add<IngameTimeLabel>("Time", ingame, l => { l.Position = R(40, 20, 200, 50); l.Suffix = " s"; });
            Add<IngameDurabilityPanel>("Durability Panel", ingame, l => l.Position = R(40, 80, 300, 30));
            Add<IngameDurabilityProgress>("Durability", ingame, l => { l.Position = R(45, 85, 290, 20); l.ProgressStyle = Style("durability"); });
            Add<IngameScoreLabel>("Score", ingame, l => l.Position = R(540, 20, 200, 50));
            Add<IngameSpeedLabel>("Speed", ingame, l => { l.Position = R(1040, 20, 220, 50); l.Suffix = " km/h"; });
            Add<IngameDistanceLabel>("Distance", ingame, l => { l.Position = R(1040, 70, 220, 40); l.DistanceFactor = 0.001f; l.Suffix = " km"; });
            Button<IngamePauseButton>(ingame, "Pause", R(1140, 120, 120, 50));
            // The bonus panels stack at y 100, 170, 240 and 310, 70 apart. Fields can be passed as
            // out arguments, which properties cannot.
            Add<IngameHighspeedLabel>("High Speed", ingame, l => Bonus(100, "High speed", out l.PanelPosition, out l.LabelPosition, out l.LabelText, out l.ValuePosition));
            Add<IngameOppositeLabel>("Opposite Lane", ingame, l => Bonus(170, "Opposite lane", out l.PanelPosition, out l.LabelPosition, out l.LabelText, out l.ValuePosition));
            Add<IngameOvertakeLabel>("Overtakes", ingame, l =>
            {
                l.ShowDuration = 1.5f;
                Bonus(240, "Overtake", out l.PanelPosition, out l.LabelPosition, out l.LabelText, out l.ValuePosition);
            });
            Add<IngameOpponentLabel>("Ahead of Rival", ingame, l => Bonus(310, "Ahead of rival", out l.PanelPosition, out l.LabelPosition, out l.LabelText, out l.ValuePosition));

            Transform pause = MenuScreen(menu, "Pause");
            Add<MenuBox>("Box", pause, b => { b.Color = new Color(0, 0, 0, 0.5f); b.Position = R(440, 120, 400, 380); });
            Label(pause, "Paused", R(540, 150, 200, 50));
            Button<PauseReturnButton>(pause, "Return", R(540, 250, 200, 60));
            Button<PauseRestartButton>(pause, "Restart", R(540, 330, 200, 60));
            Button<PauseMenuButton>(pause, "Menu", R(540, 410, 200, 60));

            Transform over = MenuScreen(menu, "Game Over");
            Add<GameOverBox>("Box", over, b => { b.Color = Color.white; b.Position = R(240, 60, 800, 600); });
            string[] rows = { "Distance", "High speed", "Overtakes", "Opposite lane", "Ahead of rival", "Total score", "Cash earned", "Cash" };
            // Eight row captions at y 100 + 45i, from 100 to 415. The first five rows get a count
            // at x 640 and a score at 840. Total score, Cash earned and Cash get only the 840
            // column, at 325, 370 and 415.
            for (int i = 0; i < rows.Length; i++) Label(over, rows[i], R(300, 100 + 45 * i, 300, 40));
            Add<GameOverDistanceLabel>("Distance", over, l => l.Position = R(640, 100, 160, 40));
            Add<GameOverDistanceScoreLabel>("Distance Score", over, l => l.Position = R(840, 100, 160, 40));
            Add<GameOverHighspeedLabel>("High Speed", over, l => l.Position = R(640, 145, 160, 40));
            Add<GameOverHighspeedScoreLabel>("High Speed Score", over, l => l.Position = R(840, 145, 160, 40));
            Add<GameOverOvertakeLabel>("Overtakes", over, l => l.Position = R(640, 190, 160, 40));
            Add<GameOverOvertakeScoreLabel>("Overtakes Score", over, l => l.Position = R(840, 190, 160, 40));
            Add<GameOverOppositeLabel>("Opposite Lane", over, l => l.Position = R(640, 235, 160, 40));
            Add<GameOverOppositeScoreLabel>("Opposite Lane Score", over, l => l.Position = R(840, 235, 160, 40));
            Add<GameOverOpponentLabel>("Ahead of Rival", over, l => l.Position = R(640, 280, 160, 40));
            Add<GameOverOpponentScoreLabel>("Ahead of Rival Score", over, l => l.Position = R(840, 280, 160, 40));
            Add<GameOverTotalScoreLabel>("Total Score", over, l => l.Position = R(840, 325, 160, 40));
            Add<GameOverTotalCashLabel>("Cash Earned", over, l => l.Position = R(840, 370, 160, 40));
            Add<GameOverCashLabel>("Cash", over, l => l.Position = R(840, 415, 160, 40));
            Button<GameOverRestartButton>(over, "Restart", R(300, 560, 200, 60));
            Button<GameOverMenuButton>(over, "Menu", R(540, 560, 200, 60));
            Button<GameOverLeaderboardsButton>(over, "Submit Score", R(780, 560, 200, 60));
        }

        // On-screen controls are for Android, which the editor emulates.
        private static void Touch<T>(string name, Action<T> set) where T : Component
        {
            // PlatformDependent is limited to Android here.
            Add<T>(name, null, set).gameObject.AddComponent<PlatformDependent>().Platforms = new List<RuntimePlatform> { RuntimePlatform.Android };
        }

        /// <summary>
        /// Centring the asphalt at length / 2 makes it span z 0 to length from the part's origin,
        /// e.g. 0–40 for "Road".
        /// </summary>
        private static GameObject RoadPart(string name, float length)
        {
            GameObject part = Node(name, null);
            part.AddComponent<TrackPart>();
            MeshRenderer asphalt = Node("Asphalt", part.transform).AddComponent<MeshRenderer>();
            asphalt.center = new Vector3(0, 0, length / 2f);
            asphalt.size = new Vector3(14, 0.1f, length);
            return Engine.Prefab(part);
        }

        /// <summary>
        /// For y = 100: the panel spans x 440–840 and y 100–160, the caption x 450–700 and the
        /// value x 700–830. The caption ends where the value begins.
        /// </summary>
        private static void Bonus(float y, string text, out Rect panel, out Rect caption, out string captionText, out Rect value)
        {
            panel = R(440, y, 400, 60);
            caption = R(450, y + 5, 250, 50);
            captionText = text;
            value = R(700, y + 5, 130, 50);
        }
    }
}
