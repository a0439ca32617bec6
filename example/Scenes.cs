using System;
using System.Linq;
using Managers;
using PoliceSniper;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The engine's part: the player settings, the build list, and the scenes built in code with the least that each
    /// script needs, their fields set as the inspector would. Art is blank and named.
    /// </summary>
    public static class Scenes
    {
        public const int StartMoney = 1000;

        /// <summary>Sets the player settings and the build list, then loads the scene and runs the frame that builds it.</summary>
        public static void Start(int scene)
        {
            Application.companyName = "DorsaTix";
            Application.productName = "Sniper Example";
            Application.bundleIdentifier = "com.example.sniper";
            var scenes = new (string name, Action build)[] { ("Menu", MenuScene), ("Game", GameScene), ("TestAds", TestAdsScene) };
            SceneManager.buildSettings = scenes.Select(s => (s.name, (Action)(() =>
            {
                Console.WriteLine("scene " + s.name);
                s.build();
            }))).ToArray();
            SceneManager.LoadScene(scene);
            Clicks.Frame();
        }

        private static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0f, float y = 0f, float z = 0f)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent?.transform);
            go.transform.position = new Vector3(x, y, z);
            go.SetActive(active);
            return go;
        }

        private static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
        {
            var component = go.AddComponent<T>();
            foreach (var (field, value) in fields) Inspector.Set(component, field, value);
            return component;
        }

        private static Text Label(string name, GameObject parent, string text = "") => Add<Text>(Obj(name, parent), ("text", text));

        private static T Art<T>(string name) where T : Object, new() => new T { name = name };

        private static GameObject[] Objs(string name, int count, GameObject parent) =>
            Enumerable.Range(1, count).Select(i => Obj(name + i, parent)).ToArray();

        private static void Common(GameObject canvas)
        {
            var loading = Obj("LoadingPanel", canvas, false);
            Label("LoadingPanelText", loading, "Loading...");
            Add<LoadingManager>(Obj("LoadingManager"), ("loadingPanel", loading));
            Add<MusicToggler>(Obj("MusicToggler"));
            Add<SceneSwaper>(Obj("SceneSwaper"));
        }

        private static void MenuScene()
        {
            var canvas = Obj("Canvas");
            var menu = Obj("MenuPanel", canvas);
            var shop = Obj("ShopPanel", canvas, false);
            var difficult = Obj("DifficultPanel", canvas, false);
            var sdkLoading = Obj("LoadingCanvas", canvas);
            Label("LoadingCanvasText", sdkLoading, "Loading...");
            Add<UI_MenuController>(Obj("MenuController"), ("canvasLoading", sdkLoading), ("panels", new[]
            {
                new UI_MenuController.Panel { state = UI_MenuController.GameState.menu, gameObjects = new[] { menu } },
                new UI_MenuController.Panel { state = UI_MenuController.GameState.shop, gameObjects = new[] { shop } },
                new UI_MenuController.Panel { state = UI_MenuController.GameState.difficult, gameObjects = new[] { difficult } },
            }));
            Add<GameManager>(Obj("GameManager"), ("adsVerisonStartMoney", StartMoney), ("moneyTexts", new[] { Label("Money", menu), Label("ShopMoney", shop) }));

            var tabs = Objs("ShopTab", 3, shop);
            Add<ShopTopPanelSwitcher>(Obj("ShopTabs", shop), ("panels", tabs), ("activatedImage", Art<Sprite>("TabOn")), ("notActivatedImage", Art<Sprite>("TabOff")),
                ("buttonsImages", Objs("ShopTabButton", 3, shop).Select(b => Add<Image>(b)).ToArray()));
            var slot = Obj("UpgradeSlot", tabs[1]);
            var upgrade = new ShopManager.UpgradeBars
            {
                name = "Damage",
                upgradePrices = Enumerable.Range(1, 10).Select(i => i * 100).ToArray(),
                slot = Add<UpgradeSlot>(slot, ("upgradeName", Label("UpgradeName", slot)), ("upgradeButton", Obj("UpgradeButton", slot)),
                    ("costText", Label("UpgradeCost", slot)), ("moneySymbol", Obj("MoneySymbol", slot)), ("activeSegment", Art<Sprite>("SegmentOn")),
                    ("notActiveSegment", Art<Sprite>("SegmentOff")), ("segments", Objs("Segment", 10, slot).Select(s => Add<Image>(s)).ToArray())),
            };
            var consumable = Obj("SmartBulletSlot", tabs[2]);
            var smartBullets = new ShopManager.Consumable
            {
                name = "SmartBullet",
                price = 200,
                slot = Add<ConsumableSlot>(consumable, ("countText", Label("SmartBulletCount", consumable)),
                    ("consumableName", Label("SmartBulletName", consumable)), ("priceText", Label("SmartBulletPrice", consumable))),
            };
            Add<ShopManager>(Obj("ShopManager", shop),
                ("items", Enumerable.Range(0, 6).Select(i => new ShopManager.Item { name = "Rifle " + (i + 1), price = i * 500, Texture = Art<Texture>("Rifle" + (i + 1)) }).ToArray()),
                ("upgradeBars", new[] { upgrade }), ("consumables", new[] { smartBullets }),
                ("itemCameraController", Add<ItemCameraController>(Obj("ItemCamera"), ("itemsPoints", Enumerable.Range(0, 6).Select(i => new Vector3(i * 2f, 0f, 5f)).ToArray()))),
                ("itemName", Label("ItemName", tabs[0])), ("itemPrice", Label("ItemPrice", tabs[0])),
                ("buyButton", Add<Button>(Obj("BuyButton", tabs[0])).gameObject), ("closeButton", Add<Button>(Obj("CloseButton", tabs[0])).gameObject));

            Add<DifficultPanel>(difficult, ("difficultPlates", new[] { "Tutorial", "Easy", "Medium", "Hard" }.Select((name, i) =>
            {
                var plate = Obj(name + "Plate", difficult);
                var cover = Obj(name + "Cover", plate);
                return new DifficultPanel.DifficultPlate
                {
                    selectButtons = Add<Button>(plate), CoverDifficultButtons = cover, needToOpen = i,
                    currenttNeedToOpenText = Label(name + "Lock", cover), diff = (MissionController.Difficult)i,
                };
            }).ToArray()));

            var rate = Obj("RatePanel", menu);
            Add<RateAs>(rate, ("starsOn", Objs("StarOn", 5, rate)), ("starsOff", Objs("StarOff", 5, rate)));
            Add<BtnUrl>(Obj("PolicyButton", menu));
            Add<BtnUrl>(Obj("MoreGamesButton", menu), ("isMoreGames", true));
            Add<CheatGUI>(Obj("CheatGUI"));
            Add<GameCenterInit>(Obj("GameCenterInit"));
            Common(canvas);
        }

        private static void GameScene()
        {
            var canvas = Obj("Canvas");
            var states = (GameManager.GameState[])Enum.GetValues(typeof(GameManager.GameState));
            var panels = states.Select(s => Obj(s + "Panel", canvas, s == GameManager.GameState.Game)).ToArray();
            foreach (var (panel, state) in panels.Zip(states)) Label(state + "Title", panel, state.ToString());
            var game = panels[(int)GameManager.GameState.Game];
            Add<GameManager>(Obj("GameManager"), ("adsVerisonStartMoney", StartMoney), ("moneyTexts", new[] { Label("Money", canvas) }),
                ("earnedMoneyCountTexts", new[] { Label("Earned", panels[(int)GameManager.GameState.Win]) }),
                ("panels", states.Select(s => new GameManager.Panel { state = s, gameObjects = new[] { panels[(int)s] } }).ToArray()));

            var tutorialRoot = Obj("TutorialRoot", canvas, false);
            var tutorial = Add<Tutorial>(Obj("Tutorial"), ("rootPanel", tutorialRoot), ("cam", Add<AS_ActionCamera>(Obj("ActionCamera"))),
                ("tutorials", Enumerable.Range(0, 3).Select(i => Label("Tutorial" + i, tutorialRoot, "Tutorial step " + i).gameObject).ToArray()),
                ("alreadyShowedTutorials", new bool[3]), ("showingNow", new bool[3]));
            Add<MissionController>(Obj("MissionController"), ("terroristAliveText", Label("Terrorists", canvas)), ("swatAliveText", Label("Swats", canvas)), ("tutorial", tutorial));
            Add<BotGenerator>(Obj("BotGenerator"), ("spawnPoints", new[]
            {
                Spawn(BotGenerator.BotType.terrorist, 15f, BotPrefab<Enemy>("Enemy")),
                Spawn(BotGenerator.BotType.swat, -10f, BotPrefab<Swat>("Swat")),
                Spawn(BotGenerator.BotType.hostages, 20f, BotPrefab<Hostage>("Hostage")),
            }));
            var penalty = Obj("PenaltyPanel", canvas);
            Add<BotController>(Obj("BotController"), ("rewardForTerrorist", 10),
                ("penaltyPanel", Add<PenaltyPanel>(Obj("Penalty"), ("penaltyText", Label("PenaltyText", penalty)), ("panel", penalty))));

            var gun = Obj("Gun", null, true, 0f, 1f, 0f);
            var gunHanddle = Add<GunHanddle>(gun);
            Add<GunSkinChanger>(gun, ("meshrenderer", Add<MeshRenderer>(gun)),
                ("skins", Enumerable.Range(1, 6).Select(i => new GunSkinChanger.Skin { materials = new[] { Art<Material>("Skin" + i) } }).ToArray()));
            Add<UIcrosshairController>(Obj("Crosshair", game), ("zoomScope", Obj("ZoomScope", game)), ("simpleScope", Obj("SimpleScope", game)), ("gunHanddle", gunHanddle));
            var bulletScreen = panels[(int)GameManager.GameState.SmartBullet];
            Add<SmartBulletScreen>(bulletScreen, ("gunHandle", gunHanddle), ("buttons", new[] { "TurnLeft", "TurnRight" }.Select(n => Add<Button>(Obj(n, bulletScreen))).ToArray()));
            var followCamera = Obj("BulletCamera");
            var cam = Add<Camera>(followCamera);
            cam.enabled = false;
            Add<SmartBulletCam>(followCamera, ("cam", cam), ("fpsCam", Add<Camera>(Obj("FpsCamera"))), ("gunCam", Add<Camera>(Obj("GunCamera"))));
            var bullet = Obj("SmartBullet", null, true, 0f, 1f, 0f);
            Add<Collider>(bullet, ("radius", 0.1f));
            Add<SmartBullet>(bullet, ("rb", Add<Rigidbody>(bullet)), ("maxDistance", 40f), ("bloodFx", Engine.Prefab(Obj("BloodFx"))), ("rockFx", Engine.Prefab(Obj("RockFx"))));
            var wall = Obj("Wall", null, true, 0f, 1f, 30f);
            wall.tag = "Finish";
            Add<Collider>(wall, ("radius", 1f));

            var building = Obj("Building");
            Add<MeshFilter>(building);
            Add<MeshRenderer>(building);
            var floors = Objs("Floor", 8, building);
            foreach (var floor in floors)
            {
                Add<MeshFilter>(floor);
                Add<MeshRenderer>(floor);
            }
            Add<Building>(building);
            var bakers = Obj("MeshBakers");
            foreach (var (part, i) in new[] { floors.Take(5), floors.Skip(5) }.Select((part, i) => (part, i + 1)))
            {
                var textureBaker = Obj("TextureBaker" + i, bakers);
                Add<MB3_TextureBaker>(textureBaker, ("objsToMesh", part.ToList()));
                Add<MB3_MultiMeshBaker>(Obj("MeshBaker" + i, textureBaker));
            }
            var levelLoading = Obj("LevelLoading", canvas);
            Label("LevelLoadingText", levelLoading, "Loading level...");
            Add<RestoreMeshBaker>(Obj("RestoreMeshBaker"), ("go", bakers), ("separator", 2), ("canvasLoading", levelLoading));
            Common(canvas);
        }

        /// <summary>Two start, generate and target points of a bot type, each a marker with a mesh.</summary>
        private static BotGenerator.SpawnPoint Spawn(BotGenerator.BotType type, float z, GameObject prefab)
        {
            Transform[] Points(string kind, float dz) => Enumerable.Range(0, 2).Select(i =>
            {
                var point = Obj(type + kind + (i + 1), null, true, i * 8f - 4f, 0f, z + dz);
                Add<MeshRenderer>(point);
                return point.transform;
            }).ToArray();
            return new BotGenerator.SpawnPoint
            {
                bottype = type, startPoint = Points("Start", 0f), generatePoint = Points("Generate", 8f), targetPoint = Points("Target", 3f),
                botTypePrefabs = new[] { prefab },
            };
        }

        private static GameObject BotPrefab<T>(string name) where T : Bot
        {
            var bot = Obj(name);
            bot.tag = "Bot";
            Add<NavMeshAgent>(bot);
            Add<Animator>(bot);
            Add<Collider>(bot, ("radius", 1f));
            Add<DamageManager>(bot);
            Add<T>(bot, ("shootParticle", Add<ParticleSystem>(Obj("ShootParticle", bot))));
            return Engine.Prefab(bot);
        }

        private static void TestAdsScene()
        {
            var canvas = Obj("Canvas");
            var loading = Obj("AdsLoading", canvas);
            Label("AdsLoadingText", loading, "Loading...");
            Add<TestAds>(Obj("TestAds"), ("loadingPanel", loading), ("charText", Label("CharText", canvas)));
            Add<SceneSwaper>(Obj("SceneSwaper"));
        }
    }
}
