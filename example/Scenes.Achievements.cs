/*
 * Builds a location's achievement setup. It first makes sure the shared interface and several
 * controllers exist, then adds the location task controller and four achievements whose stages all
 * award the same crystals item. Buttons, an achievements window with a panel prefab, and an award
 * window are wired to the achievements controller. The method then adds the grandma, the light,
 * the social button and a bird, and moves the dog. Window, Achievement and Condition are helpers
 * that build a closed window, an achievement object under the root, and one stage with its award.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using T = AchievementConditionTypes;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The achievements of a location: the controller with its achievement set, the location
        /// tasks, the achievements and award windows, the grandma, the light, the sign-in and a bird.
        /// </summary>
        static partial void AchievementParts(GameObject controllers, GameObject ui)
        {
            Interface(ui);
            Need<VegetableAutoSleepController>(controllers);
            Need<AutoEatController>(controllers);
            Need<MultipleTrigger>(controllers);
            Need<CrystalController>(controllers);
            // Before the achievements: a claim moves the task on before the next stage takes progress.
            var tasks = controllers.AddComponent<TaskLocationController>();
            var root = Go("Achievements");
            var ach = root.AddComponent<AchievementsController>();
            // One crystals item is made through MakeAsset and shared by every condition below as
            // its award.
            var crystals = EngineHost.MakeAsset(() => Go("Crystals")).AddComponent<CrystalsAsGoods>();
            crystals.sprite = Blank("crystal");
            // Arguments after the name are the game-center number, set-instead-of-add and
            // low-instead-of-high. The bird's first stage needs 1 sighting, and its second needs 3
            // and carries earlier progress over.
            AchievementData bird = Achievement(root, "bird", 1, false, false,
                Condition(T.LOOK_FOR_BIRD, 1, "ach_bird_1", crystals, 5), Condition(T.LOOK_FOR_BIRD, 3, "ach_bird_2", crystals, 10, true));
            // Home sets its progress instead of adding to it and counts low values. Its stages
            // target 20 and then 5.
            AchievementData home = Achievement(root, "home", 2, true, true,
                Condition(T.COME_TO_HOME_WITH_LOW_ENERGY, 20, "ach_home_1", crystals, 3), Condition(T.COME_TO_HOME_WITH_LOW_ENERGY, 5, "ach_home_2", crystals, 3));
            AchievementData use = Achievement(root, "beacon", 3, false, false, Condition(T.USE_ITEM, 2, "ach_beacon_1", crystals, 2));
            // Beacon returns the same prefab to ItemParts for these controllers, so the counted
            // item is the very one the bag uses.
            use.conditions[0].item = Beacon(controllers).GetComponent<BeaconBehaviour>();
            AchievementData fb = Achievement(root, "fb", 4, false, false, Condition(T.FBLOGIN, 1, "ach_fb_1", crystals, 1));
            ach.achievements = new List<AchievementData> { bird, home, use, fb };
            // The first bird stage is not set up on the service yet: the service lists it only once unlocked.
            PlayGamesPlatform.ListAchievements(ach.achievements.SelectMany(a => a.conditions).Select(c => c.AndroidID).Where(id => id != "ach_bird_1"));
            // i%2 alternates the stage: entries 0 to 4 become bird stage 0, bird stage 1, home
            // stage 0, home stage 1 and beacon stage 0, all in location 0.
            tasks.tasks = new[] { bird, bird, home, home, use }.Select((a, i) => new TaskLocationQuestData { location = 0, achievement = a, stageIndex = i % 2 == 1 ? 1 : 0 }).ToList();

            var button = Go("AchievementsButton", ui.transform);
            // The button and the sticker both open the same window.
            button.AddComponent<Button>().onClick.AddListener(ach.ShowWindow);
            ach.sticker = Go("AchievementsSticker", button.transform);
            ach.sticker.AddComponent<Button>().onClick.AddListener(ach.ShowWindow);

            var window = Window<AchievementWindow>("AchievementWindow", ui);
            // The panel prefab is built once through MakeAsset, with its GetAward button wired
            // before Fill.
            window.panelPrefab = EngineHost.MakeAsset(() =>
            {
                var panel = Go("AchievementPanel").AddComponent<AchievementWindowPanel>();
                panel.getAwardButton = Go("GetAward", panel.transform);
                panel.getAwardButton.AddComponent<Button>().onClick.AddListener(panel.GetAward);
                Fill(panel.gameObject);
                return panel.gameObject;
            }).GetComponent<AchievementWindowPanel>();
            Go("CloseButton", window.transform).AddComponent<Button>().onClick.AddListener(window.Close);
            ach.windowInfo = window;

            var award = Window<QuestAwardWindow>("QuestAwardWindow", ui);
            // The award window has one icon slot and one count slot, matching the single award
            // entry per condition.
            award.awardIcons = new[] { Add<Image>("AwardIcon", award.transform) };
            award.awardCounts = new[] { Add<Text>("AwardCount", award.transform) };
            award.claimButton = Go("ClaimButton", award.transform);
            award.claimButton.AddComponent<Button>().onClick.AddListener(award.Claim);
            Go("AwardCloseButton", award.transform).AddComponent<Button>().onClick.AddListener(award.Hide);
            ach.windowAward = award;

            Go("Grandma").AddComponent<GrandmaCharacterController>().transform.position = new Vector3(12, 2);
            controllers.AddComponent<LightController>();
            var social = Go("GameCenter").AddComponent<GameCenterController>();
            social.buttonSocial = Go("SocialButton", ui.transform);
            social.buttonSocial.AddComponent<Button>().onClick.AddListener(social.ShowAchievementsPanel);
            // The dog starts above ground, where it sees the birds.
            GameObject.Find("Dog").transform.position = new Vector3(10, 1);
            var gameBird = Go("GameBird").AddComponent<GameBird>();
            gameBird.isBird = true;
            // It flies in from the location's far edge, so it stays in the sky for a minute.
            gameBird.transform.position = new Vector3(60, 5);
            foreach (var go in new[] { controllers, ui, root, gameBird.gameObject, social.gameObject, GrandmaCharacterController.Instance.gameObject }) Fill(go);
        }

        /// <summary>
        /// A closed window: it wakes when it first opens, on the UI root while shown.
        /// </summary>
        static W Window<W>(string name, GameObject ui) where W : Component
        {
            // Deactivating before AddComponent keeps the window's Awake from running until it is
            // first shown. SetParent with false keeps its local layout.
            var go = new GameObject(name, typeof(RectTransform));
            go.SetActive(false);
            go.transform.SetParent(ui.transform, false);
            var window = go.AddComponent<W>();
            Set(window, "noTrashParent", ui.transform);
            return window;
        }

        static AchievementData Achievement(GameObject root, string guid, int number, bool set, bool low, params AchievementCondition[] conditions)
        {
            // Each achievement is a child of the root named "Achievement_" plus its guid.
            var data = Go("Achievement_" + guid, root.transform).AddComponent<AchievementData>();
            data.Guid = guid;
            data.numberInGameCenter = number;
            data.SetInsteadOfAddProgress = set;
            data.LowInsteadOfHightProgress = low;
            data.conditions = conditions;
            return data;
        }

        static AchievementCondition Condition(T type, int max, string id, AbstractItem award, int count, bool carry = false)
        {
            var entry = new AchivementAwardEntry { item = award };
            // count is set by reflection through Set rather than through an initializer.
            Set(entry, "count", count);
            // carry maps to CanGetPreviousProgress. Every stage has exactly one award entry.
            return new AchievementCondition { type = type, maxProgress = max, AndroidID = id, award = new[] { entry }, CanGetPreviousProgress = carry };
        }
    }
}
