/*
 * Checks the in-game ad controller. It covers per-source cooldowns and their saved parameter
 * records, and the showing flag and muted volume while a video is pending. It also covers the
 * free-crystals video with its countdown and daily cap, and the banner's close and reopen. ShowAd
 * presses the ad button without running a frame, so the SDK has not answered yet. World.Do then
 * runs time forward and returns a log that the tests search. ASCSDKInterface.Calls and
 * ASCSDKManager.VideoCallback let tests see and answer video requests directly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Ad = InGameAdController.AD_SOURCES;

namespace Tests
{
    public class AdTests
    {
        static DBParametrData Stamp(Ad source)
        {
            // Each source's cooldown record is parameter 5800 plus the source's enum value, at
            // index 0. Null means no stamp was written. Tests overwrite its DateTimeValue to move
            // the cooldown.
            return Singleton<DBController>.Instance.GetParamData((int)source + 5800, 0);
        }

        /// <summary>
        /// The ad button pressed, with no frame run yet: the SDK has not answered.
        /// </summary>
        static void ShowAd(Ad source)
        {
            Example.Player.Find("AdButton").GetComponent<Example.AdButton>().Show(source);
        }

        [Fact]
        public void AWatchedRollAdStartsItsCooldownAndASecondIsRefused()
        {
            using (var world = new World())
            {
                world.ToLocation();
                ShowAd(Ad.ROLL);
                // While the video is pending, the controller reports an ad showing and has set the
                // listener volume to 0.
                Assert.True(InGameAdController.IsADShowing());
                Assert.Equal(0f, AudioListener.volume);
                // After one second the video is answered. A second ROLL request then gets "3599 s
                // left": the hour's 3600 seconds less the one waited.
                string log = world.Do("wait 1", "tap AdButton AdButton.Show ROLL", "wait 1");
                Assert.Contains("Ad ROLL watched: True", log);
                Assert.Contains("Ad ROLL refused: 3599 s left", log);
                Assert.False(InGameAdController.IsADShowing());
                Assert.Equal(1f, AudioListener.volume);
                // The refused request does not reach the SDK, so only one video was asked for.
                Assert.Equal(1, ASCSDKInterface.Calls.Count(c => c == "ShowVideo"));
            }
        }

        [Fact]
        public void CooldownsAreSavedAndExpireWhileReviveAdsKeepNone()
        {
            using (var world = new World())
            {
                world.ToLocation();
                // The stamps are checked after pause and resume, then read back in a new run on
                // the same data.
                world.Do("tap AdButton AdButton.Show ROLL", "wait 1", "tap AdButton AdButton.Show ENERGY", "wait 1",
                    "tap AdButton AdButton.Show REVIVE_SPEED_ONE", "wait 1", "pause", "resume");
                Assert.NotNull(Stamp(Ad.ROLL));
                Assert.NotNull(Stamp(Ad.ENERGY));

                world.Restart();
                world.ToLocation();
                // The stored stamps survive the restart, so both sources are still cooling down.
                Assert.False(InGameAdController.CanShowAD(Ad.ROLL));
                Assert.False(InGameAdController.CanShowAD(Ad.ENERGY));
                // Revive ads have no cooldown: the two timers stay in step, with no stamp to copy.
                Assert.Null(Stamp(Ad.REVIVE_SPEED_ONE));
                Assert.Null(Stamp(Ad.REVIVE_SPEED_TWO));
                Assert.True(InGameAdController.CanShowAD(Ad.REVIVE_SPEED_ONE));
                Assert.True(InGameAdController.CanShowAD(Ad.REVIVE_SPEED_TWO));
                Assert.Equal(InGameAdController.GetLeftTime(Ad.REVIVE_SPEED_ONE), InGameAdController.GetLeftTime(Ad.REVIVE_SPEED_TWO));

                // Two hours later the hour of ROLL is over, the four of ENERGY are not.
                Stamp(Ad.ROLL).DateTimeValue = DateTime.UtcNow.AddHours(-2);
                Stamp(Ad.ENERGY).DateTimeValue = DateTime.UtcNow.AddHours(-2);
                Assert.True(InGameAdController.CanShowAD(Ad.ROLL));
                Assert.True(InGameAdController.GetLeftTime(Ad.ROLL) < 0);
                Assert.False(InGameAdController.CanShowAD(Ad.ENERGY));
                Assert.InRange(InGameAdController.GetLeftTime(Ad.ENERGY), 7190, 7200);
                Assert.Contains("Ad ROLL watched: True", world.Do("tap AdButton AdButton.Show ROLL", "wait 1"));
            }
        }

        [Fact]
        public void AnUnwatchedAdGivesNoRewardAndNoCooldown()
        {
            using (var world = new World())
            {
                world.ToLocation();
                int crystals = Singleton<CrystalController>.Instance.Crystals;
                ShowAd(Ad.ROLL);
                // Answers the pending video as not watched, before any frame runs.
                ASCSDKManager.Instance.VideoCallback(false);
                string log = world.Do("wait 1");
                Assert.Contains("Ad ROLL watched: False", log);
                Assert.DoesNotContain("watched: True", log);
                Assert.True(InGameAdController.CanShowAD(Ad.ROLL));
                Assert.False(InGameAdController.IsADShowing());

                // An unwatched free-crystals video credits nothing. The video stays ready, and no
                // daily count key is created.
                ASCSDKManager.Instance.ShowFreeCrystalVideo();
                ASCSDKManager.Instance.VideoCallback(false);
                world.Do("wait 1");
                Assert.Equal(crystals, Singleton<CrystalController>.Instance.Crystals);
                Assert.True(ASCSDKManager.Instance.IsReadyFreeCrystals());
                Assert.False(PlayerPrefs.HasKey("asc_free_crystals_count"));
            }
        }

        [Fact]
        public void TheFreeCrystalsVideoCreditsCountsDownAndIsCappedADay()
        {
            using (var world = new World())
            {
                world.ToLocation();
                int crystals = Singleton<CrystalController>.Instance.Crystals;
                Assert.Contains("_ascSDKButtonText \"观看广告\"", world.Do("tap DonatPopup DonatPopup.Show", "wait 2", "show DonatPopup/_ascSDKButtonText"));
                // A watched free-crystals video credits one crystal and starts the wait.
                world.Do("tap DonatPopup DonatPopup.ASCSDKShowFreeCrystalvideo", "wait 3");
                Assert.Equal(crystals + 1, Singleton<CrystalController>.Instance.Crystals);
                Assert.False(ASCSDKManager.Instance.IsReadyFreeCrystals());

                string shown = world.Do("tap DonatPopup DonatPopup.Show", "wait 2", "show DonatPopup/_ascSDKButtonText");
                // The countdown starts at five minutes. The pattern also accepts 4:50–4:59 for
                // seconds already passed.
                Assert.Matches("_ascSDKButtonText \"等待(5:00|4:5[0-9])\"", shown);
                world.Do("tap DonatPopup DonatPopup.ASCSDKShowFreeCrystalvideo", "wait 3");
                Assert.Equal(crystals + 1, Singleton<CrystalController>.Instance.Crystals);

                // The time is stored as DateTime.ToBinary text. Moving it 90 seconds back leaves
                // 3:30 of the five minutes, and the open popup updates within the one-second wait.
                PlayerPrefs.SetString("asc_free_crystals_time", UnbiasedTime.UtcNow().AddSeconds(-90).ToBinary().ToString());
                Assert.Contains("_ascSDKButtonText \"等待3:30\"", world.Do("wait 1", "show DonatPopup/_ascSDKButtonText"));

                // Five minutes later the popup's countdown ends and the button offers a video again.
                PlayerPrefs.SetString("asc_free_crystals_time", UnbiasedTime.UtcNow().AddMinutes(-5).ToBinary().ToString());
                Assert.Contains("_ascSDKButtonText \"观看广告\"", world.Do("wait 1", "show DonatPopup/_ascSDKButtonText"));

                // The fifth video of the day is the last.
                PlayerPrefs.SetInt("asc_free_crystals_count", 5);
                Assert.Contains("_ascSDKButtonText \"次日恢复\"", world.Do("tap DonatPopup DonatPopup.Show", "wait 2", "show DonatPopup/_ascSDKButtonText"));
                world.Do("tap DonatPopup DonatPopup.ASCSDKShowFreeCrystalvideo", "wait 3");
                Assert.Equal(crystals + 1, Singleton<CrystalController>.Instance.Crystals);

                // The shop asked for while the video waits stays the shop when the wait ends.
                PlayerPrefs.SetString("asc_free_crystals_time", UnbiasedTime.UtcNow().ToBinary().ToString());
                world.Do("tap DonatPopup DonatPopup.Show DONAT", "wait 2");
                PlayerPrefs.SetString("asc_free_crystals_time", UnbiasedTime.UtcNow().AddMinutes(-5).ToBinary().ToString());
                Assert.Contains("Title \"Shop\"", world.Do("wait 1", "show DonatPopup"));
            }
        }

        [Fact]
        public void TheBannerClosesToItsBoneAndOpensAgain()
        {
            using (var world = new World())
            {
                world.ToLocation();
                // Closing stores banner_is_closed as 1, scales the banner to zero and slides the
                // bone container to x = −175.
                world.Do("tap Banner BannerButton.CloseButtonClick", "wait 2");
                Assert.Equal(1, PlayerPrefs.GetInt("banner_is_closed"));
                Assert.Equal(Vector3.zero, Example.Player.Find("BannerContainer").transform.localScale);
                Assert.Equal(-175f, ((RectTransform)Example.Player.Find("BoneContainer").transform).anchoredPosition.x);

                // The bone button reverses this: the flag becomes 0, the banner scale 1, and the
                // bone container is hidden.
                world.Do("tap Banner BannerButton.BoneButtonClick", "wait 2");
                Assert.Equal(0, PlayerPrefs.GetInt("banner_is_closed"));
                Assert.Equal(Vector3.one, Example.Player.Find("BannerContainer").transform.localScale);
                Assert.False(Example.Player.Find("BoneContainer").activeSelf);
            }
        }
    }
}
