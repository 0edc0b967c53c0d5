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
        /// <summary>
        /// The loader's helpers, kept through every scene: the late-bound atlas loader and the log handler.
        /// </summary>
        public static void WorldLoader(GameObject root)
        {
            root.AddComponent<AtlasLoader>();
            root.AddComponent<LogOutputHandler>();
        }

        /// <summary>
        /// The main menu's birds and logo.
        /// </summary>
        public static void WorldMenu(GameObject managers)
        {
            var birds = Go("Birds", managers.transform, false);
            var spawner = birds.AddComponent<BirdSpawner>();
            spawner.bird = EngineHost.MakeAsset(() =>
            {
                var b = Go("MenuBird");
                var c = b.AddComponent<BirdController>();
                c.animation = b.AddComponent<Animation>();
                c.BirdAnimator = b.AddComponent<Animator>();
                c.spriteRenderer = b.AddComponent<SpriteRenderer>();
                return b;
            });
            spawner.animsBird = new[] { "Crow", "Sparrow" };
            spawner.entries = new[] { new BirdAnimationEntry { anim = "FlyAcross" }, new BirdAnimationEntry { anim = "FlyUnder", animFlip = true, isUnderTitle = true } };
            spawner.underTitleTransform = Go("UnderTitle", birds.transform).transform;
            birds.SetActive(true);
            var logo = Go("Logo", managers.transform, false);
            logo.AddComponent<GameLogo>().nameUnderLogo = Add<Text>("LogoCaption", logo.transform);
            logo.SetActive(true);
        }

        /// <summary>
        /// The atlas the UI's sprites are late-bound to; it ships in the "main" bundle.
        /// </summary>
        static SpriteAtlas WorldAtlas() => SpriteAtlas.Create("UIAtlas", new[] { Blank("ui_button") });

        static T Need<T>(GameObject go) where T : Component
        {
            T c = Object.FindObjectOfType<T>();
            return c != null ? c : go.AddComponent<T>();
        }

        static partial void WorldParts(GameObject controllers, GameObject ui)
        {
            controllers.GetComponent<BackgroundController>().worldSpaceCanvas = Go("WorldCanvas", controllers.transform).transform;
            Need<WearController>(controllers);
            Need<EnergyController>(controllers);
            Need<CrystalController>(controllers);
            Need<VegetableAutoSleepController>(controllers);
            Need<AutoEatController>(controllers).miskPrefab = EngineHost.MakeAsset(() => Go("Misk"));
            var w = Go("World", null, false);
            var t = w.transform;
            w.AddComponent<DogWearParamsController>();

            var birds = Go("GameBirds", t).AddComponent<GameBirdsSpawner>();
            birds.birdPrefab = EngineHost.MakeAsset(() =>
            {
                var b = Go("Bird").AddComponent<GameBird>();
                b.SpriteRenderer = b.gameObject.AddComponent<SpriteRenderer>();
                b.animator = b.gameObject.AddComponent<Animator>();
                b.yOfsset = 8;
                return b.gameObject;
            }).GetComponent<GameBird>();
            birds.birdsAnim = new[] { "Crow", "Butterfly" };
            birds.birdsBool = new[] { true, false };

            // Sounds placed around the dog's spawn point (0, 0), each 4 units away.
            var clip = Clip("Ambient", 600);
            AudioSource Src(string n, float x, float y)
            {
                var s = Add<AudioSource>(n, t);
                s.transform.position = new Vector3(x, y);
                s.clip = clip;
                s.loop = true;
                return s;
            }
            var a1 = Src("DistanceSource", 4, 0);
            var d1 = a1.gameObject.AddComponent<AudioDistanceSource>();
            d1.source = a1; d1.maxDistance = 10;
            var a2 = Src("Beacon", -4, 0);
            var d2 = a2.gameObject.AddComponent<AudioSourceDistanceBeacon>();
            d2.source = a2; d2.maxDistance = 10; d2.curve = AnimationCurve.Linear(0, 0, 1, 1);
            var a3 = Src("RandomSource", 0, 4);
            var d3 = a3.gameObject.AddComponent<RandomAudioSourceDistance>();
            d3.source = a3; d3.maxDistance = 10; d3.randomClips = new[] { clip };
            var a4 = Src("Tractor", 0, -4);
            var d4 = a4.gameObject.AddComponent<PersonalCrutchableTractorAudioSource>();
            d4.source = a4; d4.maxDistance = 10; d4.maxVolume = 0.5f;
            d2.dogTransform = d3.dogTransform = d4.dogTransform = GameObject.Find("Dog").transform;
            var man = Go("Man", t).AddComponent<ManAudioController>();
            man.source = man.gameObject.AddComponent<AudioSource>();
            man.sounds = new[] { AudioTypes.CLICK, AudioTypes.GET_REWARD };
            Src("OutputSetter", 0, 0).gameObject.AddComponent<AudioSourceOutputSetter>().type = SoundsController.OutputTypes.AMBIENT;

            var heal = Go("HealScreen", t, false);
            var spine = heal.AddComponent<SkeletonAnimation>();
            spine.skeletonDataAsset = Skeleton("heal");
            var hs = heal.AddComponent<HealScreenController>();
            hs.anim = spine;
            hs.smokeAnimator = Go("Smoke", t, false);

            var dogAnim = GameObject.Find("Dog/DogAnimator").GetComponent<DogAnimator>();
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
            var stickers = Go("Stickers", wui).AddComponent<StickersManager>();
            var list = new List<StickerWidget>();
            foreach (StickerType s in new[] { StickerType.ACHIEVEMENTS, StickerType.PORTAL, StickerType.BAG })
            {
                var g = Go("Sticker_" + s, stickers.transform);
                Go("Button", g.transform).AddComponent<Button>();
                list.Add(new StickerWidget { StickerTypeValue = s, GO = g });
            }
            Set(stickers, "_stickers", list);
            Set(stickers, "_arrowPrefab", EngineHost.MakeAsset(() => UiGo("StickerArrow", null)));

            var balloon = Go("Balloon", t).AddComponent<BalloonController>();
            balloon.particles = Add<ParticleEmitter>("Particles", balloon.transform);
            balloon.particles.gameObject.AddComponent<ParticleRenderer>();
            balloon.BalloonTransform = Go("BalloonAnchor", t).transform;
            var hanger = Go("Hanger", t);
            hanger.AddComponent<HangerGhost>().Rigidbody2D = hanger.AddComponent<Rigidbody2D>();
            hanger.AddComponent<HangerSwayer>();
            var speed = Go("AnimSpeed", t).AddComponent<AnimSpeedDisabled>();
            speed.Animator = speed.gameObject.AddComponent<Animator>();
            speed.posAnim = true;
            speed.go = Go("AnimSpeedPart", speed.transform);
            var key = Go("KeySticker", wui).AddComponent<KeyStickerElement>();
            Go("KeyAnim", key.transform).AddComponent<AnimatorTrigger>().element = key;
            var bullet = Go("FreezBullet", t);
            bullet.transform.position = new Vector3(30, 5);
            bullet.AddComponent<Rigidbody2D>();
            bullet.AddComponent<BoxCollider2D>();
            bullet.AddComponent<FreezBullet>();
            var chest = Go("ChestPopup", t).AddComponent<ChestPopupTrigger>();
            chest.animator = chest.gameObject.AddComponent<Animator>();
            Go("HomeTrigger", t).AddComponent<ComeHomeLowEnergyTrigger>();

            var stats = Go("Stats", wui).AddComponent<StatsController>();
            stats.scareAnimation = stats.gameObject.AddComponent<Animation>();
            var fear = Add<Image>("FearBar", wui).gameObject.AddComponent<CircleBarBehaviour>();
            fear.Circle = fear.GetComponent<Image>();
            fear.isScare = true;
            var bar = Go("ProgressBar", wui).AddComponent<ProgressBarController>();
            bar.progressBar = Go("Bar", bar.transform);
            bar.group = bar.gameObject.AddComponent<CanvasGroup>();
            bar.progressBarImage = Add<Image>("Fill", bar.progressBar.transform);
            bar.waitTime = 3;
            bar.action = new UnityEvent();
            bar.action.AddListener(() => Debug.Log("ProgressBar: action"));

            Go("CrystalLabel", t).AddComponent<CrystalTextMeshSyncPanel>().Text = Add<TextMesh>("CrystalText", t);
            Go("CrystalPanel", wui).AddComponent<CrystalMeshSyncPanel>().Text = Add<Text>("CrystalCount", wui);
            ScrollRect Scroll(string n)
            {
                var r = UiGo(n, wui).AddComponent<ScrollRect>();
                r.content = UiGo(n + "Content", r.transform).GetComponent<RectTransform>();
                for (int i = 0; i < 5; i++) UiGo("Item" + i, r.content);
                return r;
            }
            var snapper = Scroll("Snapper").gameObject.AddComponent<DragSnapperTwo>();
            snapper.scrollRect = snapper.GetComponent<ScrollRect>();
            snapper.speed = snapper.autoSnapSpeed = 0.5f;
            var snap = Scroll("ScrollSnap").gameObject.AddComponent<HorizontalScrollSnap>();
            snap.scrollRect = snap.GetComponent<ScrollRect>();
            snap.scrollParent = snap.scrollRect.content;
            snap.speed = 2;
            var image = UiGo("AutoImage", wui).AddComponent<Image>();
            image.sprite = Sprite.Create(new Texture2D(200, 100) { name = "wide" }, new Rect(0, 0, 200, 100), Vector2.zero, 100);
            image.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            image.gameObject.AddComponent<ImageAutoScaler>();
            var angle = UiGo("Angle", wui).AddComponent<AngleLimiter>();
            angle.RectTransform = angle.GetComponent<RectTransform>();

            Fill(w);
            Fill(wui.gameObject);
            w.SetActive(true);
            wui.gameObject.SetActive(true);
            // The UI's sprites name a late-bound atlas: the engine asks the game for it.
            SpriteAtlasManager.RequestAtlas("UIAtlas");
        }
    }
}
