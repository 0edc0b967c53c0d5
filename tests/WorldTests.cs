/*
 * Tests for single game features, each on a fresh game, mostly entered through Location. Location
 * boots a World, walks it to the saved location and registers Got for achievement progress events,
 * so the shared progress list collects only what happens after entry. The tests move the dog, call
 * component methods, send tap, click, trigger, drag and wait lines, and then read component state,
 * printed screens, saved data or progress. A few tests call static helpers without any game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExEvent;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;
using static Example.Player;

namespace Tests
{
    public class WorldTests
    {
        /// <summary>
        /// The list is static and shared by all tests; Listen clears it. The assembly-wide setting
        /// that turns off parallel tests keeps two games from filling it at once.
        /// </summary>
        static readonly List<(AchievementConditionTypes, float)> progress = new List<(AchievementConditionTypes, float)>();
        static void Got(AchievementEvents.OnProgressAdd e) => progress.Add((e.type, e.value));

        static World Location()
        {
            var world = new World();
            world.ToLocation();
            // Listen runs only after the location is entered, so progress starts empty when the
            // test begins acting.
            Listen();
            return world;
        }

        static T Get<T>(string name) => Find(name).GetComponent<T>();
        static void Listen()
        {
            progress.Clear();
            // Got is private and static, so reflection finds it with the Static and NonPublic
            // flags, and the dispatcher calls it for each OnProgressAdd message.
            EventDispatcher.Instance.RegisterMessageHandler(typeof(AchievementEvents.OnProgressAdd), false, null, typeof(WorldTests).GetMethod(nameof(Got), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
        }

        static float Vol(string name) => Get<AudioSource>(name).volume;
        /// <summary>
        /// Only x and y are set; the two-argument Vector3 constructor puts the dog at z 0.
        /// </summary>
        static void Dog(float x, float y) => GameObject.Find("Dog").transform.position = new Vector3(x, y);

        [Fact]
        public void BackgroundSpawnsTopObjectsPortalAndWalls()
        {
            using var world = Location();
            var bg = BackgroundController.Instance;
            Assert.Equal("Link_ROLL", bg.GetLinkFromTopObjectPlace(TopObjectTypes.ROLL).name);
            Assert.Equal("WorldCanvas", bg.GetTopObject(TopObjectTypes.PORTAL_CLOUD).transform.parent.name);
            Assert.NotNull(Find("Portal(Clone)"));
            var walls = GameObject.Find("Controllers").GetComponentsInChildren<Transform>().Select(t => t.name).ToList();
            // The walls are counted along each side including both ends, so a side 20 units long
            // would give 20 / 5 + 1 = 5 walls.
            Assert.Equal(MapController.MAP_HEIGTH / 5 + 1, walls.Count(n => n == "LeftWall(Clone)"));
            Assert.Equal(MapController.MAP_WIDTH / 5 + 1, walls.Count(n => n == "DownWall(Clone)"));
        }

        [Fact]
        public void BirdsFlyAndOnlyALongLookCounts()
        {
            using var world = new World();
            // The main-menu birds are checked before entering, while they still use the menu's
            // animator controller.
            world.Do("wait 9");
            var birds = Find("Birds").GetComponentsInChildren<BirdController>();
            Assert.NotEmpty(birds);
            Assert.All(birds, b => Assert.Equal("MainWindowBirdAnim", b.BirdAnimator.runtimeAnimatorController.name));
            world.ToLocation();
            Listen();
            Dog(10, 1);
            var bird = Get<GameBirdsSpawner>("GameBirds").GetComponentInChildren<GameBird>();
            bird.transform.position = new Vector3(30, 8);
            // A visible object that is not a bird gives no progress even after 11 seconds.
            bird.isBird = false;
            bird.OnBecameVisible();
            world.Do("wait 11");
            Assert.Empty(progress);
            bird.isBird = true;
            // The bird is seen for 5 seconds, then lost and seen again. There is still nothing
            // after 9 more seconds, but one LOOK_FOR_BIRD step arrives by 11 seconds. The look
            // time must therefore be unbroken, and it restarts when the bird leaves view.
            bird.OnBecameVisible();
            world.Do("wait 5");
            bird.OnBecameInvisible();
            bird.OnBecameVisible();
            world.Do("wait 9");
            Assert.Empty(progress);
            world.Do("wait 2");
            Assert.Equal((AchievementConditionTypes.LOOK_FOR_BIRD, 1f), progress.Single());
            var pool = Find("GameBirds").transform;
            int count = pool.childCount;
            // Every pooled bird is moved to x 70, far from the dog. The loop then waits up to 500
            // steps of 0.03 seconds, about 15 seconds, while all of them are inactive.
            foreach (Transform b in pool) b.position = new Vector3(70, 0);
            world.Do("wait 0.1");
            for (int i = 0; i < 500 && pool.Cast<Transform>().All(b => !b.gameObject.activeSelf); i++) world.Do("wait 0.03");
            // The pool has the same number of children with at least one active again, so birds
            // come back from the pool and none are added.
            Assert.Equal(count, pool.childCount);
            Assert.Contains(pool.Cast<Transform>(), b => b.gameObject.activeSelf);
        }

        [Fact]
        public void SoundsFadeWithTheDogsDistance()
        {
            using var world = Location();
            Dog(0, 0);
            world.Do("tap RandomSource RandomAudioSourceDistance.StartPlay", "wait 2");
            // The dog stands on the sources, so each is at its full volume to three decimals: 0.6,
            // or 0.3 for the tractor.
            Assert.Equal(0.6f, Vol("DistanceSource"), 3);
            Assert.Equal(0.6f, Vol("Beacon"), 3);
            Assert.Equal(0.6f, Vol("RandomSource"), 3);
            Assert.Equal(0.3f, Vol("Tractor"), 3);
            Dog(15, 0);
            world.Do("wait 1");
            // At 15 units from the sources the distance-based volumes have dropped to zero. The
            // beacon is not checked here.
            Assert.Equal(0f, Vol("DistanceSource"));
            Assert.Equal(0f, Vol("RandomSource"));
            Assert.Equal(0f, Vol("Tractor"));
            Dog(30, 0);
            world.Do("wait 1");
            Dog(0, 0);
            world.Do("wait 1");
            // Switched off out of range, the source plays again back in range.
            Assert.True(Get<AudioSource>("DistanceSource").isPlaying);
            Assert.Equal(0.6f, Vol("DistanceSource"), 3);
            Assert.Equal(0.6f, Vol("Beacon"), 3);

            // The dog touching the man makes him play his Talk animation and a sound from his
            // audio source.
            world.Do("trigger Man Dog");
            Assert.Equal("Talk", OnGroundCharacterController.Instance.anim.AnimationName);
            var man = Get<ManAudioController>("Man").source;
            Assert.True(man.isPlaying);
            Assert.Contains(man.clip.name, new[] { "CLICK", "GET_REWARD" });
            Assert.Equal("AMBIENT", Get<AudioSource>("OutputSetter").outputAudioMixerGroup.name);
            // The output setter gives its source the AMBIENT mixer group and then removes itself,
            // so the component lookup finds nothing.
            Assert.Null(Get<AudioSourceOutputSetter>("OutputSetter"));
        }

        [Fact]
        public void PaidWearScrollsPutOnWearsWithTheirBonuses()
        {
            using var world = Location();
            world.Do("tap Controllers LevelController.GoToNextLocation", "wait 12");
            var buffs = new List<BuffType>();
            BuffController.onChangeBuff += buffs.Add;
            var p = DogWearParamsController.Instance;
            ASCSDKInterface.AnswerPaid = true;
            // One purchase: open the wear scroll from the panel, buy it in the popup, and wait for
            // the wear to be put on.
            string[] buy = { "tap ScrollWear ActionScrollBehaviour.ClickFromPanel", "wait 1.5", "tap DonatPopup DonatPopup.BuyScrollAction", "wait 3" };
            world.Do(buy);
            // After the first buy, food is 20, the bag is 3 and six slots are open. The second
            // wear replaces it with food 10, bag 0 and four slots, and each buy raises BAG_MAX
            // once.
            Assert.Equal((20, 3, 6), (p.Food, p.Bag, InventoryItemsController.Instance.OpenedSlotsCount));
            world.Do(buy);
            Assert.Equal((10, 0, 4), (p.Food, p.Bag, InventoryItemsController.Instance.OpenedSlotsCount));
            Assert.Equal(new[] { BuffType.BAG_MAX, BuffType.BAG_MAX }, buffs);
            // The saved wear list is read back from the game database and deserialized. The first
            // wear is now Sold and the second is Used.
            var saved = DBController.DeserializeObject<List<WearController.WearSaveData>>(DBController.Instance.GetParamData(1900, 0).StringValue);
            Assert.Equal(new[] { "wear-Hat Sold", "wear-Cap Used" }, saved.Select(w => w.guid + " " + w.state));
        }

        [Fact]
        public void HealScreenChainsInIdolAndOut()
        {
            using var world = Location();
            var heal = HealScreenController.Instance;
            // Showing plays "in" first; a second later the overlay has gone on to Idol or Action.
            world.Do("tap HealScreen HealScreenController.Show True", "wait 0.5");
            Assert.Equal("in", heal.anim.AnimationName);
            world.Do("wait 1");
            Assert.Contains(heal.anim.AnimationName, new[] { "Idol", "Action" });
            world.Do("tap HealScreen HealScreenController.Hide False", "wait 0.5");
            Assert.Equal("Out", heal.anim.AnimationName);
            // Hiding plays Out, with the smoke object shown during it.
            Assert.True(Find("Smoke").activeSelf);
            // Shown again while Out plays, the overlay stays and starts over.
            world.Do("tap HealScreen HealScreenController.Show True", "wait 1");
            // Showing during Out keeps the overlay active and starts from in again. Only a full
            // hide deactivates it.
            Assert.True(heal.gameObject.activeSelf);
            Assert.Contains(heal.anim.AnimationName, new[] { "in", "Idol" });
            world.Do("tap HealScreen HealScreenController.Hide False", "wait 1.5");
            Assert.False(heal.gameObject.activeSelf);
        }

        [Fact]
        public void FoodLoopHoldsUntilStopThenLeavesAMisk()
        {
            using var world = Location();
            var skeleton = Get<DogAnimator>("DogAnimator").baseAnimations;
            world.Do("tap DogAnimator DogFoodAnimLooper.StartLoop");
            // The animation name is set by hand after the loop has started, so the looper then
            // acts on the FoodIsComing track.
            skeleton.AnimationName = "FoodIsComing";
            Assert.DoesNotContain("Exception", world.Do("wait 3"));
            // After 3 seconds the track time is still between 0.29 and 0.81, so the loop holds it
            // in that span instead of letting it run on.
            Assert.InRange(skeleton.state.GetCurrent(0).TrackTime, 0.29f, 0.81f);
            // Once the loop is stopped, the finish callback leaves a Misk behind.
            world.Do("tap DogAnimator DogFoodAnimLooper.StopLoop", "wait 1", "tap DogAnimator DogFoodAnimLooper.OnFinishEatAnimation");
            Assert.NotNull(GameObject.Find("Misk(Clone)"));
        }

        [Fact]
        public void StickerArrowUntilTappedAndRemembered()
        {
            using var world = Location();
            // The arrow is a spawned child of the sticker, so it is looked up under the sticker's
            // own transform.
            Transform Arrow(string sticker) => Find(sticker).transform.Find("StickerArrow(Clone)");
            // The pause hides the stickers with the background; one shown again has its arrow.
            world.Do("click PauseButton", "wait 1", "tap Stickers StickersManager.ActivateSticker PORTAL");
            Assert.NotNull(Arrow("Sticker_PORTAL"));
            world.Do("click Sticker_PORTAL/Button", "wait 0.1");
            Assert.Null(Arrow("Sticker_PORTAL"));
            Assert.Equal(1, PlayerPrefs.GetInt("StickersShow_PORTAL"));
            // The tap stored 1 under StickersShow_PORTAL. After the restart the PORTAL sticker
            // stays without an arrow, while BAG, never tapped, still has one.
            world.Restart();
            world.ToLocation();
            world.Do("click PauseButton", "wait 1", "click UnpauseButton", "wait 2");
            Assert.Null(Arrow("Sticker_PORTAL"));
            Assert.NotNull(Arrow("Sticker_BAG"));
        }

        [Fact]
        public void TriggersAndBarsAroundTheDog()
        {
            using var world = Location();
            world.Do("tap KeyAnim AnimatorTrigger.Action", "tap AnimSpeed AnimSpeedDisabled.Disable", "trigger HomeTrigger Dog", "trigger FreezBullet Dog");
            Assert.Null(GameObject.Find("KeySticker"));
            Assert.False(Get<AnimSpeedDisabled>("AnimSpeed").go.activeSelf);
            Assert.Null(GameObject.Find("FreezBullet"));
            // Of the four actions, only entering the home trigger reports progress:
            // COME_TO_HOME_WITH_LOW_ENERGY with 100.
            Assert.Equal((AchievementConditionTypes.COME_TO_HOME_WITH_LOW_ENERGY, 100f), progress.Single());

            world.Do("tap FearBar CircleBarBehaviour.SetValue 0.05 False True", "wait 0.2");
            // A value of 0.05 with the last flag True fills the bar to 0.05 and starts the Scare
            // pulse.
            Assert.True(StatsController.instance.scareAnimation.IsPlaying("Scare"));
            Assert.Equal(0.05f, Get<CircleBarBehaviour>("FearBar").Circle.fillAmount, 3);
            // A pulse cut short by a new value leaves the next pulse free to play.
            world.Do("wait 1.5", "tap FearBar CircleBarBehaviour.SetValue 0.05 False True", "tap FearBar CircleBarBehaviour.SetValue 0.1 False False", "wait 1.5");
            Assert.False(StatsController.instance.scareAnimation.IsPlaying("Scare"));
            world.Do("tap FearBar CircleBarBehaviour.SetValue 0.05 False True", "wait 0.2");
            Assert.True(StatsController.instance.scareAnimation.IsPlaying("Scare"));

            var fire = new GameObject("Fire").AddComponent<SpriteRenderer>();
            var lighter = new GameObject("Lighter").AddComponent<LighterBehaviour>();
            lighter.fireEffect = new List<GameObject> { fire.gameObject };
            // The lighter's LightFault starts on a new fire sprite that has no scene wiring.
            lighter.GetComponent<LightFault>().StartFault(lighter);
            float least = 1;
            // About 3.15 seconds are sampled, and the lowest alpha is kept. The flicker must dip
            // below 0.1 and end above 0.9.
            for (int i = 0; i < 105; i++) { world.Do("wait 0.03"); least = Math.Min(least, fire.color.a); }
            Assert.True(least < 0.1f && fire.color.a > 0.9f);

            var bar = Get<ProgressBarController>("ProgressBar");
            bar.gameObject.SetActive(false);
            // Turning the bar off and on again runs its disable and enable paths. Sleeping must
            // then print no bar action and leave the bar hidden.
            bar.gameObject.SetActive(true);
            Assert.DoesNotContain("ProgressBar: action", world.Do("tap Controllers SleepController.Sleep", "wait 4"));
            Assert.False(bar.gameObject.activeSelf);
        }

        [Fact]
        public void AtlasRequestIsAnsweredFromALoadedBundle()
        {
            using var world = new World();
            var got = new List<SpriteAtlas>();
            // The handler is attached before entering, so the atlas registered while loading is
            // seen first, and the answer to the unknown request comes second as null.
            SpriteAtlasManager.atlasRegistered += got.Add;
            world.ToLocation();
            SpriteAtlasManager.RequestAtlas("Missing");
            world.Do("wait 1");
            Assert.Equal("UIAtlas", got[0].name);
            Assert.Null(got[1]);
        }

        [Fact]
        public void TheLogoLoadsItsSpriteAndClearsItsCaption()
        {
            using var world = new World();
            world.ToMainMenu();
            string logo = world.Do("show Logo");
            // The logo prints its sprite name in brackets, and its caption has no quoted text
            // left.
            Assert.Contains("Logo [logo]", logo);
            Assert.DoesNotContain("LogoCaption \"", logo);
        }

        [Fact]
        public void CrystalCountersShowTheCrystals()
        {
            using var world = Location();
            // On a new data folder the count starts at zero, so both counters show exactly the
            // seven added.
            CrystalController.Instance.AddCrystals(7);
            Assert.Equal("7", Get<CrystalMeshSyncPanel>("CrystalPanel").Text.text);
            Assert.Equal("7", Get<CrystalTextMeshSyncPanel>("CrystalLabel").Text.text);
        }

        [Fact]
        public void ScrollsSnapToAPage()
        {
            using var world = Location();
            var snapper = Get<DragSnapperTwo>("Snapper");
            var items = new List<int>();
            snapper.OnFinishAutoScroll += items.Add;
            world.Do("drag Snapper 300 50 60 50", "drag ScrollSnap 400 50 20 50", "wait 1");
            Assert.Equal(0.5f, Get<ScrollRect>("Snapper").horizontalNormalizedPosition, 3);
            // Each view settles on its own page after the drags: 0.5 for the snapper and 1 for
            // ScrollSnap.
            Assert.Equal(1f, Get<ScrollRect>("ScrollSnap").horizontalNormalizedPosition, 3);
            // An elastic view lets a drag pull the content past its last item; the drag ends there.
            snapper.scrollRect.horizontalNormalizedPosition = 1.2f;
            snapper.OnEndDrag(new PointerEventData(EventSystem.current));
            world.Do("wait 1");
            Assert.Equal(1f, snapper.scrollRect.horizontalNormalizedPosition, 3);
            // The snapper reports item 2 for its snap to 0.5 and item 4 for the snap back to 1
            // from the overshoot.
            Assert.Equal(new[] { 2, 4 }, items);
        }

        [Fact]
        public void AnImageFitsItsSprite()
        {
            using var world = Location();
            var image = Get<Image>("AutoImage");
            Assert.Equal(new Vector2(100, 50), image.rectTransform.sizeDelta);
            image.sprite = Sprite.Create(new Texture2D(100, 100) { name = "square" }, new Rect(0, 0, 100, 100), Vector2.zero, 100);
            world.Do("tap AutoImage ImageAutoScaler.Scale");
            // The image starts at 100 by 50; after a 100 by 100 sprite is set and Scale is called,
            // it is 80 by 80.
            Assert.Equal(new Vector2(80, 80), image.rectTransform.sizeDelta);
        }

        [Fact]
        public void AnAngleIsClampedBothWays()
        {
            using var world = Location();
            var angle = Get<RectTransform>("Angle");
            // Going over either limit is clamped: 75 becomes 60, and -110 becomes -60, which
            // eulerAngles reads as 300.
            foreach (var (from, to) in new[] { (75f, 60f), (-110f, 300f) })
            {
                angle.localRotation = Quaternion.Euler(0, 0, from);
                world.Do("wait 0.1");
                Assert.Equal(to, angle.localRotation.eulerAngles.z, 2);
            }
        }

        [Fact]
        public void PictureUrlHasItsQuery()
        {
            // The id goes into the path, and the width goes into the query with redirect=false.
            Assert.Equal("/7/picture?g&width=50&redirect=false", FBController.GetPictureURL("7", 50));
        }

        [Fact]
        public void RandomPicksDistinctElementsAndNoMoreThanThereAre()
        {
            Assert.Equal(new[] { 1, 2, 3 }, new[] { 1, 2, 3 }.Random(3).OrderBy(i => i));
            // Random is enumerated lazily, so ToList is needed for asking two elements of one to
            // throw.
            Assert.Throws<ArgumentException>(() => new[] { 1 }.Random(2).ToList());
        }
    }
}
