/*
 * Lays out the game's scenes and assets in code. BuildFirst makes the loader scene, BuildBegin the
 * main menu and BuildMain a playable location. BuildMain calls the partial part methods in a fixed
 * order, so later parts can find what earlier ones made. Billing adds the store components to both
 * the menu and the location. Location prefabs are built on demand and cached by index, and each
 * one registers a background scene of its own. Dogs lazily yields one asset per playable dog, and
 * Skeleton fills an empty skeleton asset with named animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SmartLocalization.Editor;
using Object = UnityEngine.Object;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The animations the game plays on dogs and other skeletons, with their lengths.
        /// </summary>
        public static SkeletonDataAsset Skeleton(string name)
        {
            var data = Resources.Load<SkeletonDataAsset>("skeletons/" + name);
            // The list is filled only while it is empty, so repeated calls for the same skeleton
            // add no duplicates. Each animation gets a length of one second.
            if (data.animations.Count == 0)
            {
                foreach (string a in new[] { "Idle", "Idol", "in", "Action", "Out", "In_big", "Out_big", "Walk", "Dig", "Fly", "Sleep", "FoodIsComing" })
                    data.animations.Add(new Spine.Animation(a, 1f));
                data.slotNames.AddRange(new[] { "PNG/Viv", "PNG/Viv_Shad", "head", "body", "eyes" });
            }
            return data;
        }

        // ---------- the first scene: the loader ----------

        static void BuildFirst()
        {
            var root = Go("Loader");
            root.AddComponent<SceneChanger>();
            root.AddComponent<AssetLoadingManager>();
            var sounds = root.AddComponent<SoundsController>();
            // The mixer's groups are named after every SoundsController.OutputTypes value. The six
            // further names follow them.
            sounds.mixer = AudioMixer.Create("Mixer", Enum.GetNames(typeof(SoundsController.OutputTypes)),
                new[] { "Normal", "Sleep", "Slow", "Comics", "Pause", "Window" });
            sounds.loaderMusic = Clip("LoaderMusic", 60);
            // An EventSystem in the loader gives Player's Drag an EventSystem.current to build
            // pointer data with.
            Go("EventSystem", root.transform).AddComponent<EventSystem>();

            var screen = Go("LoadingScreen", root.transform);
            var loading = screen.AddComponent<LoadingScreen>();
            loading.canvasGroup = screen.AddComponent<CanvasGroup>();
            loading.camera = Add<Camera>("LoadingCamera", screen.transform);
            loading.loadingBG = Go("LoadingBG", screen.transform, false);
            loading.progressText = Add<Text>("Advice", loading.loadingBG.transform);
            loading.progressText.gameObject.AddComponent<LocalizedText>();
            loading.loaderProgress = Add<Image>("ProgressBar", screen.transform);
            loading.loaderProgress.gameObject.AddComponent<RectTransform>();
            loading.bird = Add<SpriteRenderer>("Bird", screen.transform);
            loading.bird.sprite = Blank("bird");
            // The world loader is added before Fill runs on the loader root.
            WorldLoader(root);
            Fill(root);
        }

        // ---------- the main menu ----------

        static void BuildBegin()
        {
            var db = Go("DB");
            db.AddComponent<DBController>();

            var managers = Go("MainMenu");
            managers.AddComponent<SaveController>();
            var level = managers.AddComponent<LevelController>();
            // Index -1 is the tutorial location. For that index Background also builds the
            // tutorial scene.
            level.tutorialLocation = LocationPrefab(-1).GetComponent<UniLocationData>();
            level.buyLocationItem = new List<LocationDonatItem>();
            managers.AddComponent<DogsController>();
            managers.AddComponent<MainMenuWindow>();
            Go("TrialManager").AddComponent<TrialManager>();

            var choiser = Go("DogsChoiser", managers.transform).AddComponent<DogsChoiser>();
            choiser.currentDog = Add<SkeletonAnimation>("CurrentDog", choiser.transform);
            choiser.nextDog = Add<SkeletonAnimation>("NextDog", choiser.transform);
            choiser.dogName = Add<Text>("DogName", choiser.transform).gameObject.AddComponent<LocalizedText>();
            var start = Go("StartButton", choiser.transform);
            start.AddComponent<Button>().onClick.AddListener(choiser.StartGame);
            choiser.buttonText = Add<Text>("StartText", start.transform).gameObject.AddComponent<LocalizedText>();
            choiser.bgBlocker = Go("BgBlocker", choiser.transform, false);
            Billing(managers);
            choiser.DonatPopupMainMenuScript = Go("DonatPopupMainMenu", managers.transform, false).AddComponent<DonatPopupMainMenu>();
            managers.AddComponent<BackButtonBehaviour>();
            Go("LocationChoiseWindow", managers.transform, false).AddComponent<LocationChoiseWindow>();
            // The menu parts come after the choiser and billing objects exist, and before Fill.
            MenuParts(managers);
            WorldMenu(managers);
            Fill(managers);
            Fill(db);
        }

        // Each job's part of a scene lives in a file of its own (Scenes.<Part>.cs).
        static partial void MenuParts(GameObject managers);
        /// <summary>
        /// A partial method with no implementing declaration is dropped by the language along with
        /// every call to it, so a scene builds without that part.
        /// </summary>
        static partial void ShopParts(GameObject controllers, GameObject ui);
        static partial void AdParts(GameObject controllers, GameObject ui);
        static partial void AchievementParts(GameObject controllers, GameObject ui);
        static partial void PortalParts(GameObject controllers, GameObject ui);
        static partial void ItemParts(GameObject controllers, GameObject ui);
        static partial void PauseParts(GameObject controllers, GameObject ui);
        static partial void WorldParts(GameObject controllers, GameObject ui);
        static partial void TutorialParts(GameObject controllers, GameObject ui);
        static partial void ItemLocationParts(GameObject go, AbstractLocationData data, int index);

        // ---------- a location ----------

        static void BuildMain()
        {
            // The order here matters. The dog exists before AchievementParts looks it up by name,
            // Billing runs before the shop and ad parts, and PauseParts runs last, after the
            // controllers and the dog are filled.
            var controllers = Go("Controllers");
            var level = controllers.AddComponent<LevelController>();
            level.tutorialLocation = LocationPrefab(-1).GetComponent<UniLocationData>();
            level.buyLocationItem = new List<LocationDonatItem>();
            controllers.AddComponent<MapController>();
            Go("Map").AddComponent<Map>();
            var walls = controllers.AddComponent<AdminWallController>();
            walls.LeftWall = Add<SpriteRenderer>("LeftWall", controllers.transform).gameObject;
            walls.RightWall = Add<SpriteRenderer>("RightWall", controllers.transform).gameObject;
            walls.downWall = Add<SpriteRenderer>("DownWall", controllers.transform).gameObject;
            controllers.AddComponent<TopObjectRegistrator>();
            controllers.AddComponent<NewShopController>();
            controllers.AddComponent<SleepController>();
            controllers.AddComponent<DeathContoller>();
            controllers.AddComponent<ComicsController>();
            controllers.AddComponent<CrystalController>();
            controllers.AddComponent<MoneyController>();
            var bg = controllers.AddComponent<BackgroundController>();
            // Gives one top-object prefab for each TopObjectTypes value.
            bg.objectsPrefabs = TopObjects();

            var dog = Go("Dog");
            dog.AddComponent<PlayerController>();
            dog.AddComponent<Rigidbody2D>();
            dog.AddComponent<BoxCollider2D>();
            dog.AddComponent<DogBehaviour>();
            Go("DogAnimator", dog.transform).AddComponent<DogAnimator>();
            Go("GroundCheck", dog.transform).AddComponent<GroundCheckBehaviour>();

            Billing(controllers);
            var ui = Go("UI");
            WorldParts(controllers, ui);
            var pause = Go("PausePanel", ui.transform);
            pause.AddComponent<PausePanel>();
            Fill(pause);
            Go("DonatPopup", ui.transform, false).AddComponent<DonatPopup>();
            ShopParts(controllers, ui);
            AdParts(controllers, ui);
            AchievementParts(controllers, ui);
            PortalParts(controllers, ui);
            ItemParts(controllers, ui);
            TutorialParts(controllers, ui);
            Fill(controllers);
            Fill(dog);
            PauseParts(controllers, ui);
        }

        /// <summary>
        /// The store's products and the components that sell them, in both scenes.
        /// </summary>
        static void Billing(GameObject root)
        {
            root.AddComponent<ASCSDKManager>();
            root.AddComponent<BillingController>();
            root.AddComponent<SpecialActionsController>();
            root.AddComponent<InGameAdController>();
            var purchaser = root.AddComponent<Purchaser>();
            // Every purchaser gets the same shared Products array.
            Set(purchaser, "_ascBillData", Products);
        }

        /// <summary>
        /// One entry per store product id. coinNum is the amount granted per purchase, and the
        /// second-location product grants none.
        /// </summary>
        public static readonly AscBillData[] Products =
        {
            new AscBillData { productId = "crystals_small", productName = "60 crystals", price = 600, buyNum = 1, coinNum = 60 },
            new AscBillData { productId = "crystals_big", productName = "300 crystals", price = 2500, buyNum = 1, coinNum = 300 },
            new AscBillData { productId = "welcome_action", productName = "Welcome offer", price = 300, buyNum = 1, coinNum = 40 },
            new AscBillData { productId = "scroll_energy", productName = "Scroll", price = 600, buyNum = 1, coinNum = 15 },
            new AscBillData { productId = "scroll_wear", productName = "Wear scroll", price = 600, buyNum = 1, coinNum = 5 },
            new AscBillData { productId = "full_game", productName = "Full game", price = 1800, buyNum = 1, coinNum = 25 },
            new AscBillData { productId = "location_1", productName = "Second location", price = 1200, buyNum = 1, coinNum = 0 },
        };

        /// <summary>
        /// Sets a serialized private field, as the inspector does.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            // GetField searches only the runtime type, so a private field declared on a base class
            // is not found. An unknown name makes SetValue throw on the null result.
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .SetValue(target, value);
        }


        static List<BgObjectEntry> TopObjects()
        {
            // Each prefab is made through MakeAsset and named "Top_" plus the enum value.
            return Enum.GetValues(typeof(TopObjectTypes)).Cast<TopObjectTypes>().Select(t => new BgObjectEntry
            {
                type = t,
                go = EngineHost.MakeAsset(() => Go("Top_" + t))
            }).ToList();
        }

        // ---------- bundles ----------

        static readonly Dictionary<int, GameObject> locations = new Dictionary<int, GameObject>();

        public static GameObject LocationPrefab(int index)
        {
            GameObject go;
            // An entry whose object has been destroyed compares equal to null, so it is rebuilt
            // and stored again.
            if (!locations.TryGetValue(index, out go) || go == null) locations[index] = go = Location(index);
            return go;
        }

        static GameObject Location(int index)
        {
            // Location repeats the cache check, so it can also be called directly without building
            // twice.
            if (locations.TryGetValue(index, out var made) && made != null) return made;
            return locations[index] = EngineHost.MakeAsset(() =>
            {
                var go = Go("UniLocation_" + index);
                var uni = go.AddComponent<UniLocationData>();
                // Location 0 gets PreCreatedLocationData and every other index gets LocationData.
                // ItemLocationParts acts only on the first kind.
                var data = (AbstractLocationData)Go("Location", go.transform).AddComponent(index == 0 ? typeof(PreCreatedLocationData) : typeof(LocationData));
                data.SaveID = index;
                data.Width = 20;
                data.Height = 30;
                data.DownStonesHeight = 5;
                data.startPosition = new Vector2(10, 1);
                data.bgData = new LocationBGData { portalPrefab = PortalPrefab() };
                // The background's bundle and scene name both come from the index. Background
                // registers the scene under that name.
                data.bgData.BGScene.assetbundle = AbstractLocationData.GetAsset(index);
                data.bgData.BGScene.assetName = Background(index);
                // Only indexes below 1 get a next location: -1 leads to 0, and 0 leads to 1.
                // Location 1 keeps whatever the default is.
                if (index < 1)
                {
                    data.nextLocation = new NextLocationEntry { none = false, index = index + 1, asset = AbstractLocationData.GetAsset(index + 1) };
                }
                data.partsPrefabs = PartPrefabs(index);
                // There is one location version, for GOOGLE_PLAY with version 0.
                uni.locations = new[] { new LocationVersionEntry { location = data, version = new List<PlatformVersionEntry> { new PlatformVersionEntry { platform = Platforms.GOOGLE_PLAY, version = 0 } } } };
                uni.chests = new ChestBehaviour[0];
                uni.locationItems = new LocationItemData[0];
                // The item parts run before prefabList is set, while data is already fully laid
                // out.
                ItemLocationParts(go, data, index);
                uni.prefabList = new List<PrefabLibrary.PrefabData>();
                return go;
            });
        }

        static string Background(int index)
        {
            string name = "BG_" + index;
            // The scene builder is registered under "BG_" plus the index each time this runs. The
            // returned name is what the location data stores.
            EngineHost.RegisterScene(name, () =>
            {
                var root = Go(name);
                foreach (TopObjectTypes t in Enum.GetValues(typeof(TopObjectTypes)))
                {
                    // Each TopObjectTypes value gets a place with a link child, matching the
                    // top-object prefabs from TopObjects.
                    var place = Go("Place_" + t, root.transform).AddComponent<TopObjectPlace>();
                    place.type = t;
                    place.linkToSomeObject = Go("Link_" + t, place.transform);
                }
                if (index == -1) TutorialScene(root);
            });
            return name;
        }

        /// <summary>
        /// The iterator is lazy, so no dog asset exists until the sequence is enumerated.
        /// </summary>
        static IEnumerable<Object> Dogs()
        {
            string[] names = { "Rex", "pitbull-tt", "bingo-tt" };
            int[] prices = { 0, 50, 120 };
            for (int i = 0; i < names.Length; i++)
            {
                // Copying i into n gives each lambda its own index. The loop variable itself is
                // shared across iterations.
                int n = i;
                yield return EngineHost.MakeAsset(() =>
                {
                    var go = Go("Dog_" + names[n]);
                    var dog = go.AddComponent<DogAnimation>();
                    dog.DogName = names[n];
                    // Prices are 0, 50 and 120 crystals. Only the first dog is the default, and
                    // minimum versions run 2200, 2201 and 2202.
                    dog.PriceInCrystals = prices[n];
                    dog.defaultAnim = n == 0;
                    dog.DogMinVersion = 2200 + n;
                    go.AddComponent<SkeletonAnimation>().skeletonDataAsset = Skeleton(names[n]);
                    go.AddComponent<GuidForObject>();
                    // The guid is set by reflection as "dog-" plus the index.
                    Set(go.GetComponent<GuidForObject>(), "guid", "dog-" + n);
                    return go;
                });
            }
        }
    }
}
