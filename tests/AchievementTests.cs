/*
 * Drives the achievement system through a scripted World. Stages get progress in two ways: from
 * game commands passed to World.Do, or directly through AchievementEvents.OnProgressAdd. They are
 * then read back from AchievementsController's stage list and from the achievements window's
 * printout. InLocation moves a fresh game into location 0 before each test, Stage picks the stage
 * of an achievement by its Guid, and Claim clicks through the window to collect a completed stage.
 * Several tests quit and restart the World on the same data to check that stage index, progress,
 * crystals and the sign-in state carry into the next run.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using T = AchievementConditionTypes;
using S = AchievementStageStatus;

namespace Tests
{
    public class AchievementTests
    {
        /// <summary>
        /// A tap command on the bird. Followed by "wait 11", it fills the bird stage, whose label
        /// speaks of ten seconds of watching.
        /// </summary>
        const string BirdSeen = "tap GameBird GameBird.OnBecameVisible";

        /// <summary>
        /// A fresh game in location 0 (the tutorial before it has no achievements).
        /// </summary>
        static World InLocation()
        {
            var world = new World();
            world.ToLocation();
            // GoToNextLocation followed by 12 seconds of simulated time leaves the tutorial. The
            // tests assume the move has finished by then.
            world.Do("tap Controllers LevelController.GoToNextLocation", "wait 12");
            return world;
        }

        /// <summary>
        /// Single throws when no stage, or more than one, carries the Guid. After a claim, a new
        /// call returns the achievement's following stage (indexInAchievement 1). Tests that check
        /// the claimed stage therefore keep the reference they got before claiming.
        /// </summary>
        static AchievementStage Stage(string guid)
        {
            return AchievementsController.instance.GetStages().Single(s => s.achievementData.Guid == guid);
        }

        /// <summary>
        /// Raises the progress event directly, skipping gameplay. Whether the value adds to the
        /// progress or replaces it depends on the achievement, as the set-or-add test shows.
        /// </summary>
        static void Add(T type, float value)
        {
            AchievementEvents.OnProgressAdd.Call(type, value);
        }

        /// <summary>
        /// Opens the achievements window, claims the completed stage and closes the window.
        /// </summary>
        static string Claim(World world)
        {
            // The click chain needs a completed stage: GetAward opens the award window,
            // ClaimButton pays out, and the refreshed achievements window is printed and then
            // closed. The returned printout is ignored by most callers.
            return world.Do("click AchievementsButton", "wait 2", "click GetAward", "wait 1", "click ClaimButton", "wait 1",
                "show AchievementWindow", "click CloseButton", "wait 2");
        }

        [Fact]
        public void ProgressCompletesAStageAndTheClaimAwardsAndStartsTheNextKeptInASecondRun()
        {
            using (var world = InLocation())
            {
                // Four stages before any play, one per achievement. The window test counts only
                // three panels, because the sign-in achievement gets none.
                Assert.Equal(4, AchievementsController.instance.GetStages().Count);
                world.Do(BirdSeen, "wait 11");
                AchievementStage first = Stage("bird");
                Assert.Equal(S.COMPLETED, first.status);
                // Read after completion, so the +5 checked below measures the claim alone.
                int crystals = CrystalController.Instance.Crystals;

                Claim(world);
                // The first bird stage pays 5 crystals. The achievement then moves to stage index
                // 1, which starts at progress 1 of its target 3 (the window test shows "1/3").
                Assert.Equal(crystals + 5, CrystalController.Instance.Crystals);
                Assert.Equal(S.AWARDED, first.status);
                Assert.Equal(1, Stage("bird").indexInAchievement);
                Assert.Equal(1f, Stage("bird").progress);

                // Quit then Restart keeps the stored data. The next run must rebuild the same
                // stage index, progress and crystal count, and start in location 0 rather than the
                // tutorial.
                world.Do("quit");
                world.Restart();
                world.ToLocation();
                Assert.Equal(0, LevelController.currentLevel);
                Assert.Equal(1, Stage("bird").indexInAchievement);
                Assert.Equal(1f, Stage("bird").progress);
                Assert.Equal(crystals + 5, CrystalController.Instance.Crystals);
            }
        }

        [Fact]
        public void OnlyTheCurrentLocationTaskTakesProgressAndAClaimStartsTheNextTask()
        {
            using (var world = InLocation())
            {
                var tasks = TaskLocationController.Instance;
                // Assert.Same checks that the current location task holds the very stage object
                // the controller lists, not an equal copy.
                Assert.Same(Stage("bird"), tasks.GetCurrentTaskQuestData().AchievementStageLink);
                // Home progress sent while bird is the current task is dropped: progress stays 0
                // and the status stays IN_PROGRESS.
                Add(T.COME_TO_HOME_WITH_LOW_ENERGY, 10);
                Assert.Equal(0f, Stage("home").progress);
                Assert.Equal(S.IN_PROGRESS, Stage("home").status);

                world.Do(BirdSeen, "wait 11");
                Assert.Equal(TaskLocationState.COMPLETED, tasks.GetStateOfCurrentTask());
                // Further bird progress on a completed stage leaves its progress at 1.
                Add(T.LOOK_FOR_BIRD, 1);
                Assert.Equal(1f, Stage("bird").progress);

                Claim(world);
                // The claim restarts the task, still linked to bird because the achievement has a
                // later stage. There, the carried 1 plus 2 reaches the target of 3.
                Assert.Equal(TaskLocationState.STARTED, tasks.GetStateOfCurrentTask());
                Assert.Same(Stage("bird"), tasks.GetCurrentTaskQuestData().AchievementStageLink);
                Add(T.LOOK_FOR_BIRD, 2);
                Assert.Equal(S.COMPLETED, Stage("bird").status);
                Claim(world);
                Assert.Equal(S.AWARDED, Stage("bird").status);
                // Only once the last bird stage is awarded does the task move to home. The same 10
                // that was dropped earlier now completes it.
                Assert.Same(Stage("home"), tasks.GetCurrentTaskQuestData().AchievementStageLink);
                Add(T.COME_TO_HOME_WITH_LOW_ENERGY, 10);
                Assert.Equal(S.COMPLETED, Stage("home").status);
            }
        }

        [Fact]
        public void TheWindowShowsAPanelPerAchievementButTheSignInOneAndRefreshesAfterAClaim()
        {
            using (var world = InLocation())
            {
                string screen = world.Do("click AchievementsButton", "wait 2", "show AchievementWindow");
                // Three panels for four stages. The label names the first target, 1, progress
                // shows "0/1", and there is no GetAward button until the stage is completed.
                Assert.Equal(3, screen.Split('\n').Count(l => l.Contains("AchievementPanel(Clone)")));
                Assert.Contains("\"Birds watched for 10 seconds: 1\"", screen);
                Assert.Contains("\"0/1\"", screen);
                Assert.DoesNotContain("GetAward", screen);
                Assert.True(InterfaceController.instance.IsAnyWindowsOpened());

                world.Do("click CloseButton", "wait 2");
                // CloseButton deactivates the window, and the interface controller no longer
                // counts any window as open.
                Assert.False(AchievementWindow.Instance.gameObject.activeSelf);
                Assert.False(InterfaceController.instance.IsAnyWindowsOpened());

                world.Do(BirdSeen, "wait 11");
                screen = world.Do("click AchievementsButton", "wait 2", "show AchievementWindow");
                // Once completed, the panel offers GetAward and shows "1/1".
                Assert.Contains("GetAward", screen);
                Assert.Contains("\"1/1\"", screen);
                screen = world.Do("click GetAward", "wait 1", "show QuestAwardWindow", "click ClaimButton", "wait 1", "show AchievementWindow");
                // After the claim, the award window showed 5. The refreshed panel names the next
                // target, 3, with the carried progress "1/3". The award window has closed itself.
                Assert.Contains("AwardCount \"5\"", screen);
                Assert.Contains("\"Birds watched for 10 seconds: 3\"", screen);
                Assert.Contains("\"1/3\"", screen);
                Assert.False(QuestAwardWindow.Instance.gameObject.activeSelf);
            }
        }

        /// <summary>
        /// Keeps the code of the most recent analytics event. The attribute ties OnEvent to
        /// SocialEvents.AnaliticsEvent.
        /// </summary>
        class AnalyticsListener : ExEvent.EventBehaviour
        {
            public string code;

            [ExEvent.ExEventHandler(typeof(SocialEvents.AnaliticsEvent))]
            public void OnEvent(SocialEvents.AnaliticsEvent e)
            {
                code = e.code;
            }
        }

        [Fact]
        public void SignInReportsCompletedStagesAndResendsThemOnceAfterLoad()
        {
            using (var world = InLocation())
            {
                // Reaching the location has signed in and shown the social button. The completed
                // bird stage is unlocked on the platform at once, before any claim.
                Assert.True(GameCenterController.socialInited);
                Assert.NotNull(GameObject.Find("SocialButton"));
                world.Do(BirdSeen, "wait 11");
                Assert.Equal(new[] { "ach_bird_1" }, PlayGamesPlatform.UnlockedAchievements);
                var listener = new GameObject("Listener").AddComponent<AnalyticsListener>();
                // ReportEvent with ACTION_BUY reaches the listener as code BUY_ACTION. No wait
                // runs before the assertion, so the delivery happens within the call.
                GameCenterController.ReportEvent(GameCenterController.ACTION_BUY, new System.Collections.Hashtable());
                Assert.Equal("BUY_ACTION", listener.code);
                Claim(world);

                // A new run on the same data: the service is asked afresh and the done stage resent,
                // though the service does not list it.
                world.Do("quit");
                world.Restart();
                world.ToLocation();
                // Two seconds give the restarted run time to sign in and resend the done stage.
                world.Do("wait 2");
                Assert.Equal(new[] { "ach_bird_1" }, PlayGamesPlatform.UnlockedAchievements);

                // After a failed sign-in no further one is tried.
                GameCenterController.RegisterNoAccAction();
                world.Do("quit");
                world.Restart();
                world.ToLocation();
                world.Do("wait 2");
                Assert.False(GameCenterController.socialInited);
                Assert.Null(GameObject.Find("SocialButton"));
                Assert.Empty(PlayGamesPlatform.UnlockedAchievements);
            }
        }

        [Fact]
        public void ProgressIsSetOrAddedAndLowerOrHigherIsBetterAsTheAchievementSays()
        {
            using (var world = InLocation())
            {
                // Every test that checks home's lower-is-better rule sets GameVersion 2277 before
                // sending home progress.
                PlayerPrefs.SetInt("GameVersion", 2277);
                // Home keeps the value sent rather than a sum: 50 then 40 leaves 40. It completes
                // once a value at or below its target of 20 arrives.
                Add(T.COME_TO_HOME_WITH_LOW_ENERGY, 50);
                Add(T.COME_TO_HOME_WITH_LOW_ENERGY, 40);
                Assert.Equal(40f, Stage("home").progress);
                Assert.Equal(S.IN_PROGRESS, Stage("home").status);
                Add(T.COME_TO_HOME_WITH_LOW_ENERGY, 20);
                Assert.Equal(S.COMPLETED, Stage("home").status);

                // Bird adds instead: 0.5 plus 0.5 reaches its target of 1.
                Add(T.LOOK_FOR_BIRD, 0.5f);
                Assert.Equal(S.IN_PROGRESS, Stage("bird").status);
                Add(T.LOOK_FOR_BIRD, 0.5f);
                Assert.Equal(S.COMPLETED, Stage("bird").status);

                // Items used from the bag count for their own USE_ITEM stage only.
                AbstractItem beacon = UseableItemController.Instance.Prefabs.Select(p => p.GetComponent<AbstractItem>()).First(i => i is BeaconBehaviour);
                AbstractItem pointer = UseableItemController.Instance.Prefabs.Select(p => p.GetComponent<AbstractItem>()).First(i => i is PointerBehaviour);
                // Puts the item in the first free slot (-1) and clicks that slot in the opened
                // bag.
                void Use(AbstractItem item)
                {
                    InventoryItemsController.Instance.SetItemToSlot(item, false, -1);
                    int slot = InventoryItemsController.Instance.slots.First(s => s.item == item).slotNumber;
                    world.Do("click BagButton", "wait 0.2", "click Slot" + slot, "wait 1.2");
                }
                // Using a pointer leaves the beacon stage at 0. Two beacon uses complete it.
                Use(pointer);
                Assert.Equal(0f, Stage("beacon").progress);
                Use(beacon);
                Use(beacon);
                Assert.Equal(S.COMPLETED, Stage("beacon").status);
            }
        }

        [Fact]
        public void ALowerIsBetterStageShowsNoProgressUntilDoneThenAll()
        {
            using (var world = InLocation())
            {
                PlayerPrefs.SetInt("GameVersion", 2277);
                // A value of 100, above the target 20, shows as "0/20" rather than as a partial
                // value. Once 10 arrives, the panel shows the full target "20/20", not the value
                // sent.
                Add(T.COME_TO_HOME_WITH_LOW_ENERGY, 100);
                Assert.Contains("\"0/20\"", world.Do("click AchievementsButton", "wait 2", "show AchievementWindow", "click CloseButton", "wait 2"));
                Add(T.COME_TO_HOME_WITH_LOW_ENERGY, 10);
                Assert.Contains("\"20/20\"", world.Do("click AchievementsButton", "wait 2", "show AchievementWindow"));
            }
        }

        [Fact]
        public void ASecondClaimIsIgnoredProgressCarriesOnlyWhereAllowedAndTheStickerFollowsCompletedStages()
        {
            using (var world = InLocation())
            {
                PlayerPrefs.SetInt("GameVersion", 2277);
                // The sticker is active while a completed stage waits to be claimed.
                GameObject sticker = AchievementsController.instance.sticker;
                Add(T.COME_TO_HOME_WITH_LOW_ENERGY, 10);
                Assert.True(sticker.activeSelf);
                int crystals = CrystalController.Instance.Crystals;
                AchievementStage done = Stage("home");
                // The award event is called twice on the same stage. Crystals rise by 3, not 6, so
                // the second call pays nothing.
                AchievementEvents.OnGetAwardAchievementStage.Call(done);
                Assert.False(sticker.activeSelf);
                AchievementEvents.OnGetAwardAchievementStage.Call(done);
                world.Do("wait 1");
                Assert.Equal(crystals + 3, CrystalController.Instance.Crystals);
                // Home moves to index 1 with progress 0, so unlike bird its progress does not
                // carry over. The list still has four entries, so the claim replaced the stage
                // instead of adding one.
                Assert.Equal(1, Stage("home").indexInAchievement);
                Assert.Equal(0f, Stage("home").progress);
                Assert.Equal(4, AchievementsController.instance.GetStages().Count);

                Add(T.LOOK_FOR_BIRD, 1);
                // A newly completed bird stage turns the sticker back on.
                Assert.True(sticker.activeSelf);
            }
        }
    }
}
