/*
 * Covers the main menu: the dog carousel and its start button, buying a dog with crystals or
 * through the shop, and trial dogs started by an ad. It also covers the daily box with its double
 * bonus, and the crystal shop. Helpers read labels and active flags of objects found through
 * Example.Player, and read or write DBController parameter records. The tests treat id 100 as
 * crystals and 200 as gold. World.Restart on the kept data checks that choices, purchases and
 * dates reach the next run.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MainMenuTests
    {
        static string Text(string name) => Player.Find(name).GetComponent<Text>().text;

        static bool Active(string name) => Player.Find(name).activeSelf;

        /// <summary>
        /// −1 means no record at all, which the shop test uses to see that an unpaid purchase wrote
        /// no crystals.
        /// </summary>
        static int Param(int id) => Singleton<DBController>.Instance.GetParamData(id, 0)?.IntValue ?? -1;

        static void SetCrystals(int count)
        {
            // Creates the crystals record when none exists, so it can be set before any crystals
            // were saved.
            var data = Singleton<DBController>.Instance.GetParamData(100, 0) ?? new DBParametrData(100, 0);
            data.IntValue = count;
            Singleton<DBController>.Instance.AddObject(data, false);
        }

        static void ToDog(World world, string name)
        {
            // Steps right until the named dog is current. The loop has no exit if no dog carries
            // that name.
            while (DogsChoiser.Instance.CurrentDog.DogName != name)
                world.Do("tap DogsChoiser DogsChoiser.ClickNextButton True False", "wait 1");
        }

        /// <summary>
        /// In the menu means the carousel exists and the menu is not waiting to close.
        /// </summary>
        static bool InMenu => GameObject.Find("DogsChoiser") != null && !MainMenuWindow.Instance.waitCloseTrigger;

        [Fact]
        public void CarouselChangesTheDogAndStartKeepsTheChoice()
        {
            using (var world = new World())
            {
                world.ToMainMenu();
                Assert.Equal("Play", Text("StartText"));
                // The next dog, pitbull-tt, costs 50 crystals. A 100-pixel swipe leaves the dog
                // unchanged. A 300-pixel leftward swipe moves on to bingo-tt, which offers a
                // trial.
                world.Do("tap DogsChoiser DogsChoiser.ClickNextButton True False", "wait 1");
                Assert.Equal("pitbull-tt", Text("DogName"));
                Assert.Equal("50", Text("StartText"));
                Assert.True(Active("_priceDogCrystalIcon"));
                world.Do("swipe 600 900 500 900", "wait 1");
                Assert.Equal("pitbull-tt", Text("DogName"));
                world.Do("swipe 800 900 500 900", "wait 1");
                Assert.Equal("bingo-tt", Text("DogName"));
                Assert.Equal("Try for free", Text("StartText"));

                // With every dog bought, swiping back picks pitbull-tt and Start begins the game.
                // The next run restores that dog in the carousel.
                foreach (var dog in DogsController.GetDogs()) DogsController.RegisterItemBuy(dog);
                world.Do("swipe 500 900 800 900", "wait 1", "click StartButton", "wait 12");
                Assert.False(InMenu);
                world.Restart();
                world.Do("wait 8");
                Assert.Equal("pitbull-tt", DogsChoiser.Instance.CurrentDog.DogName);
                Assert.Equal("pitbull-tt", Text("DogName"));

                // A saved dog and a worn wear that the bundle no longer has: the default dog, bare.
                var chosen = Singleton<DBController>.Instance.GetParamData(SaveController.CHOISED_DOG, 0);
                chosen.StringValue = "gone";
                Singleton<DBController>.Instance.AddObject(chosen, false);
                // Record 1900 holds the worn wears as JSON; here it lists one entry with a Guid no
                // wear has.
                var wears = new DBParametrData(1900, 0) { StringValue = LitJson.JsonMapper.ToJson(new[] { new WearController.WearSaveData { guid = "gone", state = WearState.Used } }) };
                Singleton<DBController>.Instance.AddObject(wears, false);
                world.Do("quit");
                world.Restart();
                world.Do("wait 8");
                Assert.True(DogsController.GetDog().defaultAnim);
                Assert.Equal(DogsController.GetDog().DogName, Text("DogName"));
            }
        }

        [Fact]
        public void BuyingADogTakesItsPriceOrOpensTheShop()
        {
            using (var world = new World())
            {
                world.ToMainMenu();
                ToDog(world, "pitbull-tt");
                // Without enough crystals, Start opens the shop popup instead, and the dog stays
                // unavailable.
                world.Do("click StartButton", "wait 1");
                Assert.True(Active("DonatPopupMainMenu"));
                Assert.False(DogsChoiser.Instance.CurrentDog.IsAvailableForUse());
                world.Do("click CloseShop", "wait 1");
                Assert.False(Active("DonatPopupMainMenu"));

                // Sixty crystals buy the 50-crystal dog, leaving 10. The button then reads Play
                // and the menu stays open; the purchase is kept across a restart.
                SetCrystals(60);
                world.Do("click StartButton", "wait 1");
                Assert.Equal(10, Param(100));
                Assert.Equal("Play", Text("StartText"));
                Assert.True(InMenu);
                world.Restart();
                world.ToMainMenu();
                ToDog(world, "pitbull-tt");
                Assert.Equal("Play", Text("StartText"));
            }
        }

        [Fact]
        public void AWatchedAdStartsTheTrialAndTheGame()
        {
            using (var world = new World())
            {
                world.Do("wait 8");
                // A first run shows bingo-tt with a trial. Start requests a video, and once it is
                // answered as watched the game starts, the trial key is stored and bingo-tt is the
                // current dog.
                Assert.Equal("bingo-tt", Text("DogName"));
                Assert.Equal("Try for free", Text("StartText"));
                world.Do("click StartButton", "wait 12");
                Assert.Contains("ShowVideo", ASCSDKInterface.Calls);
                Assert.False(InMenu);
                Assert.True(PlayerPrefs.HasKey("TrialManager_bingo-tt"));
                Assert.Equal("bingo-tt", DogsController.GetDog().DogName);
            }
        }

        [Fact]
        public void TrialRulesHold()
        {
            using (var world = new World())
            {
                world.Do("wait 8");
                var trial = TrialManager.Instance;
                // Owned and first dogs are never on trial.
                Assert.False(trial.IsTrialAvailable("Rex"));
                Assert.False(trial.IsTrialAvailable("pitbull-tt"));
                // StartTrial refuses a dog that is not eligible and returns false.
                Assert.False(trial.StartTrial("pitbull-tt"));
                Assert.True(trial.IsTrialAvailable("bingo-tt"));

                // An ad not watched starts nothing; the stand-in's later answer finds no caller.
                Player.Find("StartButton").GetComponent<Button>().onClick.Invoke();
                Assert.True(InMenu);
                ASCSDKManager.Instance.VideoCallback(false);
                world.Do("wait 3");
                Assert.True(InMenu);
                Assert.False(PlayerPrefs.HasKey("TrialManager_bingo-tt"));
            }
        }

        [Fact]
        public void DailyBoxGrantsOneAwardADay()
        {
            using (var world = new World())
            {
                // The daily box is checked on a second run after a visit to a location.
                world.ToLocation();
                world.Restart();
                world.Do("wait 8");
                Assert.True(Active("DailyBonus"));
                int crystals = Param(100), gold = Param(200);
                world.Do("click DailyBonus", "wait 1", "click Box0", "wait 1");
                Assert.True(Active("AwardMainMenuWindow"));
                // The award is judged by its icon name: a crystal icon adds 10 crystals, a gold
                // icon 100 gold. The box then hides, and stays hidden in a new run on the same
                // day.
                string icon = Player.Find("AwardIcon").GetComponent<Image>().sprite.name;
                Assert.Equal(icon.EndsWith("crystal") ? crystals + 10 : crystals, Param(100));
                Assert.Equal(icon.EndsWith("gold") ? gold + 100 : gold, Param(200));
                Assert.False(Active("DailyBonus"));

                world.Restart();
                world.Do("wait 8");
                Assert.False(Active("DailyBonus"));
                // The stored date is a local ToLongDateString. Setting it one day back offers the
                // box again on the next run.
                PlayerPrefs.SetString("last_date_daily", DateTime.Now.AddDays(-1).ToLongDateString());
                PlayerPrefs.Save();
                world.Restart();
                world.Do("wait 8");
                Assert.True(Active("DailyBonus"));

                // The item award waits in the bag.
                var awards = (System.Collections.Generic.List<DailyBonusMainMenuAward>)typeof(DailyBonusMainMenu)
                    .GetField("_awards", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(DailyBonusMainMenu.Instance);
                // Keeping only awards with an item makes Box0 give one. Reflection reaches the
                // private list.
                awards.RemoveAll(a => a.Item == null);
                world.Do("click DailyBonus", "wait 1", "click Box0", "wait 1");
                world.Restart();
                world.ToLocation();
                Assert.Contains(InventoryItemsController.Instance.slots, s => s.item != null && s.item.ItemGUIDString == Scenes.TntGuid);
            }
        }

        [Fact]
        public void DoubleBonusNeedsAnAdOnceAndTheBoxANewVersion()
        {
            using (var world = new World())
            {
                world.Do("wait 8");
                Assert.False(Active("DailyBonus"));
                // With GameVersion 2276 the box is not offered; with 2277 it is.
                PlayerPrefs.SetInt("GameVersion", 2276);
                PlayerPrefs.Save();
                world.Restart();
                world.Do("wait 8");
                Assert.False(Active("DailyBonus"));

                PlayerPrefs.SetInt("GameVersion", 2277);
                PlayerPrefs.Save();
                world.Restart();
                world.Do("wait 8", "click DailyBonus", "wait 1", "click Box0", "wait 6");
                // After a box, the double bonus is available. Clicking another box opens nothing.
                // DoubleBonusButton requests a video and shows the award again, and a later
                // TryGetDoubleBonus does not reopen it.
                Assert.True(DailyBonusMainMenu.Instance.CanGetDoubleBonus());
                Assert.True(Active("DoubleBonusButton"));
                world.Do("click Box1", "wait 1");
                Assert.False(Active("AwardMainMenuWindow"));
                world.Do("click DoubleBonusButton", "wait 1");
                Assert.Contains("ShowVideo", ASCSDKInterface.Calls);
                Assert.True(Active("AwardMainMenuWindow"));
                world.Do("wait 5", "tap DailyBonus DailyBonusMainMenu.TryGetDoubleBonus", "wait 1");
                Assert.False(Active("AwardMainMenuWindow"));

                // With the full game no ad is offered.
                PlayerPrefs.SetInt("full_game_active", 1);
                PlayerPrefs.SetString("last_date_daily", DateTime.Now.AddDays(-1).ToLongDateString());
                PlayerPrefs.Save();
                world.Restart();
                world.Do("wait 8", "click DailyBonus", "wait 1", "click Box0", "wait 6");
                // CanGetDoubleBonus is false, and TryGetDoubleBonus requests no video.
                Assert.False(DailyBonusMainMenu.Instance.CanGetDoubleBonus());
                world.Do("tap DailyBonus DailyBonusMainMenu.TryGetDoubleBonus", "wait 1");
                Assert.DoesNotContain("ShowVideo", ASCSDKInterface.Calls);
            }
        }

        [Fact]
        public void ShopShowsPricesAndCreditsOnlyAPaidPurchase()
        {
            using (var world = new World())
            {
                world.ToMainMenu();
                ToDog(world, "pitbull-tt");
                world.Do("click StartButton", "wait 1");
                // The shop shows yuan prices, and the first-launch offer timer starts just under
                // 24 hours.
                Assert.Equal("60 crystals", Text("Element_crystals_small/Name"));
                Assert.Equal("¥6", Text("Element_crystals_small/Price"));
                Assert.Equal("¥25", Text("Element_crystals_big/Price"));
                Assert.StartsWith("23:59:", Text("ActionTimer"));

                // An unpaid purchase calls Pay but credits nothing: no crystals record exists, so
                // Param returns −1.
                world.Do("click Element_crystals_small", "wait 1");
                Assert.Contains("Pay crystals_small", ASCSDKInterface.Calls);
                Assert.Equal(-1, Param(100));
                Assert.True(Active("DonatPopupMainMenu"));

                // Once payments answer as paid, the big pack credits 300. The award window opens,
                // the shop closes, and the big element hides after its purchase.
                ASCSDKInterface.AnswerPaid = true;
                world.Do("click Element_crystals_big", "wait 1");
                Assert.Equal(300, Param(100));
                Assert.True(Active("AwardMainMenuWindow"));
                Assert.False(Active("DonatPopupMainMenu"));
                Assert.False(Active("Element_crystals_big"));

                // The first-launch offer ends 24 hours after the first launch.
                PlayerPrefs.DeleteKey("buy_action_good");
                PlayerPrefs.SetString("action_first_launch", DateTime.UtcNow.AddHours(-25).ToBinary().ToString());
                PlayerPrefs.Save();
                world.Restart();
                world.ToMainMenu();
                ToDog(world, "pitbull-tt");
                // Zero crystals make Start open the shop again, so the offer elements can be
                // checked.
                SetCrystals(0);
                world.Do("click StartButton", "wait 1");
                Assert.True(Active("Element_crystals_small"));
                Assert.False(Active("Element_crystals_big"));
            }
        }
    }
}
