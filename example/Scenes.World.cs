/*
 * Builds the loader's helpers, the main menu's birds and logo, the UI atlas and, in WorldParts,
 * the game world of "Main". WorldParts first makes sure the controllers are present, then builds
 * an inactive "World" root and an inactive "WorldUI" under ui. It wires ambient sounds around the
 * dog, the heal screen, the dog's skeleton, stickers and assorted UI. Only after both are built
 * does it run Fill on them and activate them, so each component wakes with its wired fields and
 * its placeholders in place.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.U2D;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public static partial class Scenes
    {
        // The loader's helpers, kept through every scene.
        public static void WorldLoader(GameObject root)
        {
            root.AddComponent<AtlasLoader>();
            root.AddComponent<LogOutputHandler>();
        }

        // The main menu's birds and logo.
        public static void WorldMenu(GameObject managers)
        {
            var birds = Add<BirdSpawner>("Birds", managers.transform);
            // The bird is built inside the callback handed to EngineHost.MakeAsset, and what that
            // returns is stored as the spawner's bird.
            birds.bird = EngineHost.MakeAsset(() =>
            {
                var b = Add<BirdController>("MenuBird");
                b.animation = b.gameObject.AddComponent<Animation>();
                b.BirdAnimator = b.gameObject.AddComponent<Animator>();
                b.spriteRenderer = b.gameObject.AddComponent<SpriteRenderer>();
                return b.gameObject;
            });
            birds.animsBird = new[] { "Crow", "Sparrow" };
            birds.entries = new[] { new BirdAnimationEntry { anim = "FlyAcross" }, new BirdAnimationEntry { anim = "FlyUnder", animFlip = true, isUnderTitle = true } };
            var logo = Add<GameLogo>("Logo", managers.transform);
            (logo.nameUnderLogo = Add<Text>("LogoCaption", logo.transform)).text = "caption";
        }

        // The atlas the UI's sprites are late-bound to; it ships in the "main" bundle.
        static SpriteAtlas WorldAtlas() => SpriteAtlas.Create("UIAtlas", new[] { Blank("ui_button") });

        static partial void WorldParts(GameObject controllers, GameObject ui)
        {
            // BackgroundController is read straight from controllers, so it must already be there;
            // unlike the controllers below, nothing adds it here.
            controllers.GetComponent<BackgroundController>().worldSpaceCanvas = Go("WorldCanvas", controllers.transform).transform;
            Need<WearController>(controllers);
            Need<EnergyController>(controllers);
            Need<CrystalController>(controllers);
            Need<VegetableAutoSleepController>(controllers);
            // Need returns either the existing AutoEatController or the new one, so the misk
            // prefab is set in both cases.
            Need<AutoEatController>(controllers).miskPrefab = EngineHost.MakeAsset(() => Go("Misk"));
            // World has no parent and starts inactive, so nothing built under it wakes until it is
            // activated at the end.
            var w = Go("World", null, false);
            var t = w.transform;
            w.AddComponent<DogWearParamsController>();

            var birds = Add<GameBirdsSpawner>("GameBirds", t);
            birds.birdPrefab = EngineHost.MakeAsset(() =>
            {
                var b = Add<GameBird>("Bird");
                b.SpriteRenderer = b.gameObject.AddComponent<SpriteRenderer>();
                b.animator = b.gameObject.AddComponent<Animator>();
                b.yOfsset = 8;
                return b.gameObject;
            }).GetComponent<GameBird>();
            // The two arrays are paired by index: Crow goes with true, Butterfly with false.
            birds.birdsAnim = new[] { "Crow", "Butterfly" };
            birds.birdsBool = new[] { true, false };

            // Sounds 4 units around the dog's spawn point (0, 0).
            var clip = Clip("Ambient", 600);
            // Each source hangs under World at its own point and loops the one shared clip. The
            // 600-second clip is 600 × 44100 = 26,460,000 mono samples.
            AudioSource Src(string n, float x, float y)
            {
                var s = Add<AudioSource>(n, t);
                s.transform.position = new Vector3(x, y);
                s.clip = clip;
                s.loop = true;
                return s;
            }
            // GameObject.Find only sees active objects, so an active object named "Dog" must exist
            // before this runs, or the .transform read throws.
            var dog = GameObject.Find("Dog").transform;
            // The four distance sources sit at (4, 0), (−4, 0), (0, 4) and (0, −4). Each points at
            // its own AudioSource and has a maxDistance of 10.
            var a = Src("DistanceSource", 4, 0);
            var d1 = a.gameObject.AddComponent<AudioDistanceSource>();
            d1.source = a; d1.maxDistance = 10;
            a = Src("Beacon", -4, 0);
            var d2 = a.gameObject.AddComponent<AudioSourceDistanceBeacon>();
            d2.source = a; d2.maxDistance = 10; d2.curve = AnimationCurve.Linear(0, 0, 1, 1); d2.dogTransform = dog;
            a = Src("RandomSource", 0, 4);
            var d3 = a.gameObject.AddComponent<RandomAudioSourceDistance>();
            d3.source = a; d3.maxDistance = 10; d3.randomClips = new[] { clip }; d3.dogTransform = dog;
            a = Src("Tractor", 0, -4);
            var d4 = a.gameObject.AddComponent<PersonalCrutchableTractorAudioSource>();
            d4.source = a; d4.maxDistance = 10; d4.maxVolume = 0.5f; d4.dogTransform = dog;
            Add<ManAudioController>("Man", t).sounds = new[] { AudioTypes.CLICK, AudioTypes.GET_REWARD };
            // This source sits at the origin and is routed to the ambient output.
            Src("OutputSetter", 0, 0).gameObject.AddComponent<AudioSourceOutputSetter>().type = SoundsController.OutputTypes.AMBIENT;

            var heal = Go("HealScreen", t, false).AddComponent<HealScreenController>();
            heal.anim = heal.gameObject.AddComponent<SkeletonAnimation>();
            heal.anim.skeletonDataAsset = Skeleton("heal");
            heal.smokeAnimator = Go("Smoke", t, false);

            // Only active children of the dog are searched, so its DogAnimator must be on an
            // active object.
            var dogAnim = dog.GetComponentInChildren<DogAnimator>();
            // A skeleton already wired in the scene is kept. Only a missing one is built, given
            // the "Rex" data and initialized with true so it builds from that data.
            if (dogAnim.baseAnimations == null)
            {
                dogAnim.baseAnimations = Add<SkeletonAnimation>("DogSkeleton", dogAnim.transform);
                dogAnim.baseAnimations.skeletonDataAsset = Skeleton("Rex");
                dogAnim.baseAnimations.Initialize(true);
            }
            var looper = dogAnim.gameObject.AddComponent<DogFoodAnimLooper>();
            looper.startLoopFrame = 9;
            looper.endLoopFrame = 24;

            var wui = Go("WorldUI", ui.transform, false).transform;
            // The stickers are background elements: windows and the pause hide them and show them again.
            var stickers = Add<StickersManager>("Stickers", wui);
            // Each type gets one sticker object with a Button child. It is recorded with its type,
            // so the list handed to Set pairs each type with its object.
            var list = new List<StickerWidget>();
            foreach (StickerType s in new[] { StickerType.ACHIEVEMENTS, StickerType.PORTAL, StickerType.BAG })
            {
                var g = Go("Sticker_" + s, stickers.transform);
                Go("Button", g.transform).AddComponent<Button>();
                list.Add(new StickerWidget { StickerTypeValue = s, GO = g });
            }
            Set(stickers, "_stickers", list);
            // The arrow prefab is a parentless RectTransform object made through
            // EngineHost.MakeAsset.
            Set(stickers, "_arrowPrefab", EngineHost.MakeAsset(() => UiGo("StickerArrow", null)));

            var balloon = Add<BalloonController>("Balloon", t);
            balloon.particles = Add<ParticleEmitter>("Particles", balloon.transform);
            balloon.particles.gameObject.AddComponent<ParticleRenderer>();
            Add<HangerGhost>("Hanger", t).gameObject.AddComponent<HangerSwayer>();
            Add<AnimSpeedDisabled>("AnimSpeed", t).posAnim = true;
            var key = Add<KeyStickerElement>("KeySticker", wui);
            Add<AnimatorTrigger>("KeyAnim", key.transform).element = key;
            Add<FreezBullet>("FreezBullet", t).transform.position = new Vector3(30, 5);
            Add<ChestPopupTrigger>("ChestPopup", t);
            Add<ComeHomeLowEnergyTrigger>("HomeTrigger", t);
            Add<StatsController>("Stats", wui);
            Add<CircleBarBehaviour>("FearBar", wui).isScare = true;
            var bar = Add<ProgressBarController>("ProgressBar", wui);
            bar.waitTime = 3;
            // A fresh UnityEvent is made here, so the logging listener is its only listener when
            // the scene starts.
            bar.action = new UnityEvent();
            bar.action.AddListener(() => Debug.Log("ProgressBar: action"));

            Add<CrystalTextMeshSyncPanel>("CrystalLabel", t);
            Add<CrystalMeshSyncPanel>("CrystalPanel", wui);
            // Each scroll view gets a 500 × 100 content rect holding five children, Item0 to
            // Item4, and that rect becomes the ScrollRect's content.
            ScrollRect Scroll(string n)
            {
                var r = UiGo(n, wui).AddComponent<ScrollRect>();
                r.content = UiGo(n + "Content", r.transform).GetComponent<RectTransform>();
                r.content.sizeDelta = new Vector2(500, 100);
                for (int i = 0; i < 5; i++) UiGo("Item" + i, r.content);
                return r;
            }
            var snapper = Scroll("Snapper").gameObject.AddComponent<DragSnapperTwo>();
            // This points at the ScrollRect that Scroll added on the same object. The chained
            // assignment gives speed and autoSnapSpeed the same 0.5.
            snapper.scrollRect = snapper.GetComponent<ScrollRect>();
            snapper.speed = snapper.autoSnapSpeed = 0.5f;
            var snap = Scroll("ScrollSnap").gameObject.AddComponent<HorizontalScrollSnap>();
            snap.scrollRect = snap.GetComponent<ScrollRect>();
            snap.scrollParent = snap.scrollRect.content;
            snap.speed = 2;
            var image = UiGo("AutoImage", wui).AddComponent<Image>();
            // The texture is 200 × 100, a 2:1 ratio, while the rect is 100 × 80, a 5:4 ratio.
            // ImageAutoScaler is added only after both are set.
            image.sprite = Sprite.Create(new Texture2D(200, 100) { name = "wide" }, new Rect(0, 0, 200, 100), Vector2.zero, 100);
            ((RectTransform)image.transform).sizeDelta = new Vector2(100, 80);
            image.gameObject.AddComponent<ImageAutoScaler>();
            var angle = UiGo("Angle", wui).AddComponent<AngleLimiter>();
            angle.RectTransform = (RectTransform)angle.transform;

            // Fill makes three passes, so a placeholder game component made in one pass has its
            // own null fields filled in the next. It runs while both roots are still inactive.
            Fill(w);
            Fill(wui.gameObject);
            // Activating only now lets every component wake with both its wired values and its
            // placeholders in place.
            w.SetActive(true);
            wui.gameObject.SetActive(true);
            // The UI's sprites name a late-bound atlas: the engine asks the game for it.
            SpriteAtlasManager.RequestAtlas("UIAtlas");
        }
    }
}
