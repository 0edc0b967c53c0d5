/*
 * Drives the pause panel, the back key and the window stack of a running game through World's
 * scripted commands, then checks object states, time scale, prefs and host flags. World.Do runs
 * click, tap, key, wait, pause and resume commands in order and returns a log or screen dump that
 * some asserts search. Each test builds its World in a using block, so it is disposed when the
 * test ends. All tests but the main-menu one start from Location(), which backdates the
 * first-launch stamp so that no welcome offer pops up over the pause.
 */
using System;
using Example;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PauseTests
    {
        /// <summary>
        /// A location on an install older than the welcome offer: none opens after the pause.
        /// </summary>
        static World Location()
        {
            var world = new World();
            world.ToLocation();
            // The stamp is stored as DateTime.ToBinary text. Two days back puts the install past
            // the welcome offer, which ShopTests, without this line, see open with a timer of 23
            // to 24 hours.
            PlayerPrefs.SetString("action_first_launch", DateTime.UtcNow.AddDays(-2).ToBinary().ToString());
            return world;
        }

        /// <summary>
        /// These properties read the singletons again on every access, so after a scene load they
        /// return the new instances. The wait loop in the back-key test relies on this.
        /// </summary>
        static PausePanel Pause => PausePanel.Instance;
        static InterfaceController UI => InterfaceController.instance;
        static GameObject Window => AchievementWindow.Instance.gameObject;
        static GameObject Popup => DonatPopup.Instance.gameObject;
        /// <summary>
        /// Open is the click script that opens the achievements window, used by several tests.
        /// </summary>
        const string Open = "click AchievementsButton", Close = "click CloseButton";

        [Fact]
        public void PauseOpensStopsTimeAndClosesAfterItsClip()
        {
            using (var world = Location())
            {
                // The pause button shows an interstitial first, which is the call the log records.
                // The wait lets the panel finish opening before its state is read.
                string log = world.Do("click PauseButton", "wait 1");
                Assert.Contains("Show IntersASCSDK", log);
                Assert.True(Pause.pauseGO.activeSelf);
                // While paused, time stops completely; the alert camera and the unpause button are
                // up, and the bottom panel and first background element are hidden.
                Assert.Equal(0f, Time.timeScale);
                Assert.True(UI.alertPopupCamera.activeSelf && Pause.ButtonUnpause.activeSelf);
                Assert.False(UI.downPanel.activeSelf || UI.backGroundElements[0].activeSelf);

                world.Do("click UnpauseButton");
                // Unpausing restores time at once, but the panel stays active while its closing
                // clip plays; the two-second wait outlasts that clip.
                Assert.Equal(1f, Time.timeScale);
                Assert.True(Pause.pauseGO.activeSelf);
                world.Do("wait 2");
                Assert.False(Pause.pauseGO.activeSelf);
                Assert.False(UI.alertPopupCamera.activeSelf);
                Assert.True(UI.downPanel.activeSelf && UI.backGroundElements[0].activeSelf);
                Assert.False(Pause.ButtonUnpause.activeSelf);
            }
        }

        [Fact]
        public void SoundVibroAndPushSettingsAreKept()
        {
            using (var world = Location())
            {
                // Each tap toggles one setting from its default: sound off, vibration off, pushes
                // off.
                world.Do("click PauseButton", "tap PausePanel PausePanel.ClickSoundButton",
                    "tap PausePanel PausePanel.SetActiveVibro", "tap PausePanel PausePanel.ChangePushesState");
                // The "prefs" command dumps PlayerPrefs, so this shows the mute is stored and not
                // only held in memory.
                Assert.Contains("SoundsMuted = True", world.Do("prefs"));
                Assert.Equal(0f, AudioListener.volume);
                Assert.True(Pause.musicMuteObject.activeSelf && Pause.VibroMuteObject.activeSelf);
                Assert.False(VibroController.GetActive() || PushNotifyController.PushesEnabled);

                // After the restart the mute and vibration icons and zero volume come back from
                // storage without any tap.
                world.Restart();
                world.ToLocation();
                Assert.True(SoundsController.instance.isMuted);
                Assert.Equal(0f, AudioListener.volume);
                Assert.True(Pause.musicMuteObject.activeSelf && Pause.VibroMuteObject.activeSelf);

                // Tapping the same two buttons again turns sound and vibration back on; the push
                // setting is left off.
                world.Do("tap PausePanel PausePanel.ClickSoundButton", "tap PausePanel PausePanel.SetActiveVibro");
                Assert.Contains("SoundsMuted = False", world.Do("prefs"));
                Assert.Equal(1f, AudioListener.volume);
                Assert.True(VibroController.GetActive() && !Pause.VibroMuteObject.activeSelf);
            }
        }

        [Fact]
        public void DebugActionsSignInAndQuit()
        {
            using (var world = Location())
            {
                // GetMoney sets parameter 200 to exactly 999, and EnergyZero drops energy to 0.
                world.Do("click PauseButton", "tap PausePanel PausePanel.GetMoney", "tap PausePanel PausePanel.EnergyZero");
                Assert.Equal(999, Singleton<DBController>.Instance.GetParamData(200, 0).IntValue);
                Assert.Equal(0f, Singleton<EnergyController>.Instance.Energy);

                // Activate makes Social use the Play Games platform, so the sign-in calls below go
                // through it. Logging out first makes ShowGoogleUI start from a signed-out state.
                PlayGamesPlatform.Activate();
                world.Do("tap PausePanel PausePanel.GoogleLogout", "tap PausePanel PausePanel.ShowGoogleUI", "wait 1");
                Assert.True(Social.localUser.authenticated && Pause.logOutButton.gameObject.activeSelf);
                world.Do("tap PausePanel PausePanel.GoogleLogout");
                Assert.False(Social.localUser.authenticated);

                // KillDog marks the player dead without a forced death, and it closes the pause
                // and its touch area while the pause button comes back.
                world.Do("tap PausePanel PausePanel.KillDog");
                Assert.False(Singleton<DeathContoller>.Instance.IsAlive || PlayerController.IsForceDie);
                Assert.False(Pause.pauseGO.activeSelf || Pause.touch.activeSelf);
                Assert.True(Pause.buttonPause.activeSelf);

                // ClearDB deletes the database file, drops the loaded parameters, clears the prefs
                // and asks the host to quit.
                world.Do("tap PausePanel PausePanel.ClearDB");
                Assert.True(EngineHost.QuitRequested);
                Assert.False(System.IO.File.Exists(System.IO.Path.Combine(world.DataPath, DBController.DB_FILE_NAME)));
                Assert.Null(Singleton<DBController>.Instance.GetParamData(200, 0));
                Assert.DoesNotContain("GameVersion", world.Do("prefs"));
            }
        }

        [Fact]
        public void DraggingOnThePauseClosesItThroughTheGameTouch()
        {
            using (var world = Location())
            {
                // The True argument opens the pause directly, without the button or its
                // interstitial.
                world.Do("tap PausePanel PausePanel.ShowPause True");
                Assert.True(Pause.ButtonUnpause.activeSelf);
                // Any position works; the handlers are called by hand, not through the event
                // system's raycasts.
                var e = new PointerEventData(EventSystem.current) { position = new Vector2(5, 5) };
                var drag = Pause.touch.GetComponent<PauseTouchBehaviour>();
                // Pointer down and begin drag on the touch area set the global pressure flag and
                // the pressed state, and show the pause button again.
                drag.OnPointerDown(e);
                drag.OnBeginDrag(e);
                Assert.True(TouchBehaviour.PRESSURE_TOUCH && TouchBehaviour.Instance.IsPressed && Pause.buttonPause.activeSelf);
                // The drag itself reaches the handler on the pause object, which closes the panel
                // and restarts time.
                Pause.pauseGO.GetComponent<PauseTouchHandler>().OnDrag(e);
                Assert.True(!Pause.pauseGO.activeSelf && Time.timeScale == 1f);
                drag.OnEndDrag(e);
                // Releasing clears the pressure flag and hides the touch area, so the game touch
                // does not stay pressed.
                drag.OnPointerUp(e);
                Assert.False(TouchBehaviour.PRESSURE_TOUCH || Pause.touch.activeSelf);
            }
        }

        [Fact]
        public void ComingBackInTheAirAndAliveShowsThePause()
        {
            using (var world = Location())
            {
                // Entering a location sets a 45 fps target and turns multi-touch off.
                Assert.True(Application.targetFrameRate == 45 && !Input.multiTouchEnabled);
                // An application pause and resume while the player is alive and not grounded opens
                // the pause panel.
                world.Do("pause", "resume");
                Assert.True(Pause.pauseGO.activeSelf && Pause.ButtonUnpause.activeSelf);
                world.Do("click UnpauseButton", "wait 2");

                // On the ground: the ground check reports a contact before the physics step.
                EngineHost.Send(Player.Find("GroundCheck"), "OnCollisionStay2D", new Collision2D(null));
                // One fixed step lets the reported contact count as grounded before the host
                // pauses and resumes.
                EngineHost.Step(Time.fixedDeltaTime);
                EngineHost.SetPaused(true);
                EngineHost.SetPaused(false);
                Assert.False(Pause.pauseGO.activeSelf);

                // A dead player gets no pause panel on resume either.
                Singleton<DeathContoller>.Instance.Die();
                world.Do("pause", "resume");
                Assert.False(Pause.pauseGO.activeSelf);
            }
        }

        [Fact]
        public void BackClosesTheTopWindowThenTheBagThenOpensThePause()
        {
            using (var world = Location())
            {
                // The wait lets the achievements window finish opening before the pause is stacked
                // over it.
                world.Do(Open, "wait 2", "click PauseButton");
                Assert.True(Window.activeSelf && Pause.pauseGO.activeSelf);
                // Each Escape closes only the topmost item. Pause first, then the window, and with
                // nothing open the third Escape opens the pause.
                world.Do("key Escape", "wait 2");
                Assert.True(!Pause.pauseGO.activeSelf && Window.activeSelf);
                world.Do("key Escape", "wait 2");
                Assert.False(Window.activeSelf);
                world.Do("key Escape");
                Assert.True(Pause.pauseGO.activeSelf);
                world.Do("key Escape", "wait 2");

                // A window closed under the top one stays in the stack: back closes the top one only.
                world.Do("tap LocationChoiseWindow LocationChoiseWindow.Show", "click PauseButton", "tap LocationChoiseWindow LocationChoiseWindow.Hide", "key Escape", "wait 2");
                // The location window was hidden directly but is still in the stack, so the next
                // Escape pops it without opening anything. Only the third Escape opens the pause.
                Assert.False(Pause.pauseGO.activeSelf);
                world.Do("key Escape");
                Assert.False(Pause.pauseGO.activeSelf);
                world.Do("key Escape");
                Assert.True(Pause.pauseGO.activeSelf);
                world.Do("key Escape", "wait 2");

                Singleton<ItemPanelController>.Instance.Open();
                Assert.True(Singleton<ItemPanelController>.Instance.IsOpened());
                world.Do("key Escape", "wait 2");
                // Back closes the item bag and does not open the pause in the same press.
                Assert.False(Singleton<ItemPanelController>.Instance.IsOpened() || Pause.pauseGO.activeSelf);

                // Moving on reloads the scene. The loop waits until a new PausePanel instance
                // exists, so the Escape below reaches the new scene during loading.
                var old = Pause;
                world.Do("tap Controllers LevelController.GoToNextLocation");
                while (Pause == null || ReferenceEquals(Pause, old)) world.Do("wait 0.1");
                Assert.True(LoadingScreen.IS_LOADING_NOW);
                world.Do("key Escape");
                // While the loading screen is up, Escape does not open the pause.
                Assert.False(Pause.pauseGO.activeSelf);
            }
        }

        [Fact]
        public void BackOnTheMainMenuClosesTheLocationWindowElseQuits()
        {
            using (var world = new World())
            {
                world.ToMainMenu();
                // On the main menu, the first Escape closes the open location window and does not
                // request a quit.
                world.Do("tap LocationChoiseWindow LocationChoiseWindow.Show", "key Escape");
                Assert.False(Singleton<LocationChoiseWindow>.Instance.gameObject.activeSelf || EngineHost.QuitRequested);
                world.Do("key Escape");
                // With no window left, Escape asks the host to quit.
                Assert.True(EngineHost.QuitRequested);
            }
        }

        [Fact]
        public void AWindowOpensAloneOverHiddenBackgroundAndGoesToTheTrash()
        {
            using (var world = Location())
            {
                // The shop blurs the game through the main camera while it is open.
                var blur = UI.mainCamera.GetComponent<BlurEffect>();
                // The DONAT argument opens the shop list; the 1.5-second wait covers its opening
                // clip.
                world.Do("tap DonatPopup DonatPopup.Show DONAT", "wait 1.5");
                Assert.True(Popup.activeSelf && UI.IsAnyWindowsOpened());
                // While open, the popup sits under its own noTrashParent. After closing it moves
                // under the trash transform, and the popup camera, blur and background are
                // restored.
                Assert.Equal(DonatPopup.Instance.noTrashParent, Popup.transform.parent);
                Assert.True(UI.popupCamera.activeSelf && blur.enabled);
                Assert.False(UI.backGroundElements[0].activeSelf);

                world.Do("tap DonatPopup DonatPopup.Hide", "wait 1.5");
                Assert.False(UI.IsAnyWindowsOpened() || UI.popupCamera.activeSelf || blur.enabled);
                Assert.True(UI.backGroundElements[0].activeSelf && Popup.transform.parent == UI.trashUITransform);

                // One window at a time, none while input is blocked.
                world.Do("tap LocationChoiseWindow LocationChoiseWindow.Show", Open, "wait 2");
                Assert.False(Window.activeSelf);
                world.Do("tap LocationChoiseWindow LocationChoiseWindow.Hide");
                // blockAnything is static, so it is set back to false below or it would carry into
                // later tests.
                ItemPanelController.blockAnything = true;
                world.Do(Open, "wait 2");
                Assert.False(Window.activeSelf);
                ItemPanelController.blockAnything = false;
            }
        }

        [Fact]
        public void AppPauseClosesAWindowUnlessAPurchaseRuns()
        {
            using (var world = Location())
            {
                world.Do(Open, "wait 2");
                // Starting a purchase marks one as running, and an application pause in that state
                // leaves the window open.
                BillingController.instance.BuyItem("crystals_small");
                EngineHost.SetPaused(true);
                Assert.True(Window.activeSelf);
                EngineHost.SetPaused(false);
                // The wait lets the unpaid answer arrive and end the purchase; Escape then closes
                // the window.
                world.Do("wait 1", "key Escape", "wait 2");

                // Without a purchase running, an application pause closes the open window and
                // brings back the bottom panel.
                world.Do("pause");
                Assert.False(Window.activeSelf || UI.IsAnyWindowsOpened());
                Assert.True(UI.downPanel.activeSelf);
                // As in the in-air test, the resume shows the pause, which this Escape closes; the
                // next Escape opens it again.
                world.Do("resume", "wait 1", "key Escape", "wait 2");
                Assert.False(Pause.pauseGO.activeSelf);
                world.Do("key Escape");
                Assert.True(Pause.pauseGO.activeSelf);
            }
        }
    }
}
