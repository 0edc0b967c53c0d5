/*
 * Exercises the shop popup in location 0: its display modes, paid and unpaid purchases, restores,
 * one payment callback and the daily bonus. Each test calls Shop() to move from the starting
 * location to level 0, then asserts on screen dumps and on balances read from the controllers
 * before and after. ASCSDKInterface answers payment requests, unpaid until a test sets AnswerPaid,
 * and records each request in Calls. Several tests wait again after a credit and check the balance
 * once more, so a grant counted twice would show.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The in-game shop in location 0 (purchasing is off in the tutorial location).
    /// </summary>
    public class ShopTests
    {
        static World Shop()
        {
            var world = new World();
            world.ToLocation();
            // Moving on and waiting 12 seconds for the load leaves the game in level 0, where
            // purchasing works.
            world.Do("tap Controllers LevelController.GoToNextLocation", "wait 12");
            Assert.Equal(0, LevelController.currentLevel);
            return world;
        }

        static int Crystals => CrystalController.Instance.Crystals;

        /// <summary>
        /// Gold is parameter 200, the same value the pause menu's GetMoney sets.
        /// </summary>
        static int Gold => DBController.Instance.GetParamData(200, 0).IntValue;

        /// <summary>
        /// The end of unlimited energy is parameter 300; MaxValue means it has no end.
        /// </summary>
        static System.DateTime UnlimitedEnergyEnd => DBController.Instance.GetParamData(300, 0).DateTimeValue;

        static GameObject Popup => DonatPopup.Instance.gameObject;

        static void Closes(World world)
        {
            // Hiding starts the Out_big clip and restores time at once; the popup is inactive only
            // after the 1.5-second wait.
            world.Do("tap DonatPopup DonatPopup.Hide");
            Assert.Equal("Out_big", DonatPopup.Instance.animation.AnimationName);
            Assert.Equal(1f, Time.timeScale);
            world.Do("wait 1.5");
            Assert.False(Popup.activeSelf);
            Assert.False(InterfaceController.instance.IsAnyWindowsOpened());
        }

        [Fact]
        public void WindowOpensInTwoModesWithTitlesAndPricesThenClosesAndTheGameResumes()
        {
            using (var world = Shop())
            {
                // Show without a mode opens the ad-video content, with an ad available, and stops
                // time.
                string screen = world.Do("tap DonatPopup DonatPopup.Show", "wait 1.5", "show DonatPopup");
                Assert.Contains("Title \"钻石奖励\"", screen);
                Assert.Contains("_ascSDKVideoContent", screen);
                Assert.DoesNotContain("donatContent", screen);
                Assert.Contains("AdAvailable", screen);
                Assert.DoesNotContain("AdNotEnabled", screen);
                Assert.Equal(0f, Time.timeScale);
                Closes(world);

                // The DONAT mode lists products with names and prices instead of the video
                // content.
                screen = world.Do("tap DonatPopup DonatPopup.Show DONAT", "wait 1.5", "show DonatPopup");
                Assert.Contains("Title \"Shop\"", screen);
                Assert.DoesNotContain("_ascSDKVideoContent", screen);
                Assert.Contains("Name \"60 crystals\"", screen);
                Assert.Contains("Price \"¥6\"", screen);
                Assert.Contains("Price \"¥25\"", screen);
                Assert.DoesNotContain("Exception", screen);
                Assert.Equal(0f, Time.timeScale);
                Closes(world);

                // ShowAsBuyNextLocation shows its own content in place of the action content.
                screen = world.Do("tap DonatPopup DonatPopup.ShowAsBuyNextLocation", "wait 1.5", "show DonatPopup");
                Assert.Contains("Title \"Open the next location\"", screen);
                Assert.Contains("buyNextLocationContent", screen);
                Assert.DoesNotContain("actionContent", screen);
                Closes(world);
            }
        }

        [Fact]
        public void AnUnpaidPurchaseChangesNothingAndClearsTheBlocker()
        {
            using (var world = Shop())
            {
                world.Do("tap DonatPopup DonatPopup.Show DONAT", "wait 1.5");
                int crystals = Crystals;
                // The element's button is invoked directly. The purchase flag and screen blocker
                // are set at once, before any answer arrives.
                Player.Find("Element_crystals_small").GetComponent<Button>().onClick.Invoke();
                Assert.True(BillingController.PurchaseNow);
                Assert.True(DonatPopup.Instance.screenBlocker.activeSelf);
                // During the wait the unpaid answer comes back: both flags clear, the balance is
                // unchanged and the shop stays open.
                world.Do("wait 1");
                Assert.Contains("Pay crystals_small", ASCSDKInterface.Calls);
                Assert.False(BillingController.PurchaseNow);
                Assert.False(DonatPopup.Instance.screenBlocker.activeSelf);
                Assert.Equal(crystals, Crystals);
                Assert.True(Popup.activeSelf);

                // A product the store does not sell: no payment, no blocker left behind.
                world.Do("tap Controllers BillingController.BuyItem nothing");
                Assert.False(BillingController.PurchaseNow);
                Assert.False(DonatPopup.Instance.screenBlocker.activeSelf);
                Assert.DoesNotContain("Pay nothing", ASCSDKInterface.Calls);
                Closes(world);
            }
        }

        [Fact]
        public void APaidShopItemCreditsItsCrystalsOnce()
        {
            using (var world = Shop())
            {
                world.Do("tap DonatPopup DonatPopup.Show DONAT", "wait 1.5");
                int crystals = Crystals;
                ASCSDKInterface.AnswerPaid = true;
                // The big crystal pack adds 300 and shows the award screen; three more seconds add
                // nothing more.
                world.Do("click Element_crystals_big", "wait 1");
                Assert.Equal(crystals + 300, Crystals);
                Assert.Contains("awardScreen", world.Do("show"));
                world.Do("wait 3");
                Assert.Equal(crystals + 300, Crystals);
                Assert.True(Popup.activeSelf);
            }
        }

        [Fact]
        public void APaidScrollCreditsItsCrystalsAndEnergyOnce()
        {
            using (var world = Shop())
            {
                // The scroll offer shows 3 days of energy and 15 crystals for its price.
                string screen = world.Do("tap ScrollEnergy ActionScrollBehaviour.ClickFromPanel", "wait 1.5", "show DonatPopup");
                Assert.Contains("Title \"Scroll offer\"", screen);
                Assert.Contains("sa_doubleEnergyText \"3 days\"", screen);
                Assert.Contains("sa_doubleCrystalsText \"15\"", screen);
                Assert.Contains("sa_doublePrice \"¥6\"", screen);
                int crystals = Crystals;
                ASCSDKInterface.AnswerPaid = true;
                world.Do("tap DonatPopup DonatPopup.BuyScrollAction", "wait 3");
                Assert.Equal(crystals + 15, Crystals);
                // The range allows for time passing between the purchase and this check: 3 days
                // from now, plus or minus 0.1.
                Assert.InRange(UnlimitedEnergyEnd, System.DateTime.UtcNow.AddDays(2.9), System.DateTime.UtcNow.AddDays(3.1));
                Assert.False(Popup.activeSelf);
            }
        }

        [Fact]
        public void APaidWelcomeOfferCreditsOnceAndEndsTheOffer()
        {
            using (var world = Shop())
            {
                // Without Location's backdated stamp, closing the pause opens the welcome offer,
                // whose timer shows 23 to 24 hours left.
                string screen = world.Do("click PauseButton", "wait 1", "click UnpauseButton", "wait 3", "show DonatPopup");
                Assert.Contains("Title \"Welcome offer\"", screen);
                Assert.Contains("welcomeBonusPrice \"¥3\"", screen);
                Assert.Matches("Timer \"2[34]:[0-5][0-9]:[0-5][0-9]\"", screen);
                int crystals = Crystals;
                ASCSDKInterface.AnswerPaid = true;
                world.Do("tap DonatPopup DonatPopup.BuyAction", "wait 3");
                // Buying it adds 40 crystals, makes energy unlimited with no end, sets the bought
                // pref and clears the offer's timer.
                Assert.Equal(crystals + 40, Crystals);
                Assert.Equal(System.DateTime.MaxValue, UnlimitedEnergyEnd);
                Assert.True(PlayerPrefs.HasKey(DonatPopup.BUY_ACTION_GOOD_PLAYERPREF));
                Assert.Null(SpecialActionsController.Instance.GetTimerTime());
                Assert.False(Popup.activeSelf);
            }
        }

        [Fact]
        public void APaidFullGameGivesGoldAndCrystalsOnceAndTurnsAdsOff()
        {
            using (var world = Shop())
            {
                string screen = world.Do("tap DonatPopup DonatPopup.Show FULL_GAME", "wait 1.5", "show DonatPopup");
                Assert.Contains("Title \"Full game\"", screen);
                int crystals = Crystals, gold = Gold;
                ASCSDKInterface.AnswerPaid = true;
                // The full game adds 25 crystals and 3000 gold and turns roll ads off. The shop
                // list then shows the ad as not enabled.
                world.Do("tap DonatPopup DonatPopup.BuyFullGame", "wait 3");
                Assert.Equal(crystals + 25, Crystals);
                Assert.Equal(gold + 3000, Gold);
                Assert.True(SpecialActionsController.IsFullGameActive());
                Assert.False(InGameAdController.CanShowAD(InGameAdController.AD_SOURCES.ROLL));
                screen = world.Do("tap DonatPopup DonatPopup.Show DONAT", "wait 1.5", "show DonatPopup");
                Assert.Contains("AdNotEnabled", screen);
                Assert.DoesNotContain("AdAvailable", screen);
            }
        }

        [Fact]
        public void AnswersKeptWhileLoadingAreGrantedOnceByRestore()
        {
            using (var world = Shop())
            {
                world.Do("tap DonatPopup DonatPopup.Show DONAT", "wait 1.5");
                int crystals = Crystals;
                ASCSDKInterface.AnswerPaid = true;
                // While the loading flag is set, paid answers are held instead of granted, so the
                // balance has not moved yet.
                LoadingScreen.IS_LOADING_NOW = true;
                world.Do("tap Controllers BillingController.BuyItem crystals_small", "tap Controllers BillingController.BuyItem welcome_action");
                LoadingScreen.IS_LOADING_NOW = false;
                Assert.Equal(crystals, Crystals);

                // The restore grants the held answers. After it the balance is up 60 in total,
                // energy is unlimited and restoredProducts is empty, and the second tap adds
                // nothing.
                world.Do("tap PausePanel PausePanel.StartRestorePurchases", "tap PausePanel PausePanel.StartRestorePurchases", "wait 2");
                Assert.Equal(crystals + 60, Crystals);
                Assert.Equal(System.DateTime.MaxValue, UnlimitedEnergyEnd);
                Assert.Empty(Purchaser.Instance.restoredProducts);
            }
        }

        [Fact]
        public void TheRestoreOfThePauseMenuGrantsAHeldAnswerOnceWithTheShopClosed()
        {
            using (var world = Shop())
            {
                int crystals = Crystals;
                ASCSDKInterface.AnswerPaid = true;
                LoadingScreen.IS_LOADING_NOW = true;
                world.Do("tap Controllers BillingController.BuyItem crystals_small");
                LoadingScreen.IS_LOADING_NOW = false;
                // A restore from the pause menu grants the held pack without opening the shop: 60
                // crystals, once across two taps.
                world.Do("click PauseButton", "wait 1", "tap PausePanel PausePanel.StartRestorePurchases", "tap PausePanel PausePanel.StartRestorePurchases");
                Assert.False(Popup.activeSelf);
                Assert.Equal(crystals + 60, Crystals);
            }
        }

        [Fact]
        public void ATuttiPaymentResultCreditsOnlyWhenPaid()
        {
            using (var world = Shop())
            {
                world.Do("tap DonatPopup DonatPopup.Show DONAT", "wait 1.5");
                int crystals = Crystals;
                var tutti = GameObject.Find("Tutti").GetComponent<com.obdatec.brirevio.supersdk.TuttiApi>();
                // payResult takes a JSON answer. A failed one with a cancel reason credits
                // nothing, and a successful one for index 1 adds 60 after the wait.
                tutti.payResult("{\"result\":false,\"failReason\":\"cancel\",\"payIndex\":1}");
                world.Do("wait 0.1");
                Assert.Equal(crystals, Crystals);
                tutti.payResult("{\"result\":true,\"payIndex\":1}");
                world.Do("wait 2");
                Assert.Equal(crystals + 60, Crystals);
            }
        }

        [Fact]
        public void TheDailyBonusIsClaimedOnceADayAndGrowsOnDaysInARow()
        {
            using (var world = Shop())
            {
                Assert.Contains("Title \"Daily bonus: day 1\"", world.Do("tap DonatPopup DonatPopup.Show BONUS", "wait 1.5", "show DonatPopup/Title"));
                int crystals = Crystals;
                // Claiming day 1 adds 5. The second claim on the same day adds nothing, so the
                // total stays 5.
                world.Do("tap DonatPopup DonatPopup.GetDailyBonus", "wait 2", "tap DonatPopup DonatPopup.Show BONUS", "wait 1.5");
                Assert.Equal(crystals + 5, Crystals);
                world.Do("tap DonatPopup DonatPopup.GetDailyBonus", "wait 2");
                Assert.Equal(crystals + 5, Crystals);

                // Setting the last-claim date to yesterday makes today the next day in a row. Day
                // 2 is worth 10, and the double claim adds 2 × 10 = 20, for 25 in total.
                PlayerPrefs.SetString("daily_bonus_date", UnbiasedTime.Now().Date.AddDays(-1).ToBinary().ToString());
                Assert.Contains("Title \"Daily bonus: day 2\"", world.Do("tap DonatPopup DonatPopup.Show BONUS", "wait 1.5", "show DonatPopup/Title"));
                world.Do("tap DonatPopup DonatPopup.GetDoubleDailyBonus", "wait 2");
                Assert.Equal(crystals + 5 + 2 * 10, Crystals);
            }
        }
    }
}
