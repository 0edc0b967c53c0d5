/*
 * Two tests run a fresh game through input lines and check that the first load ends on the main
 * menu and that starting the game enters the saved location. The second test goes to the next
 * location, then restarts on the same data folder and checks that the new location was kept.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstLoadShowsTheMainMenu()
        {
            using (var world = new World())
            {
                // The bar (241 wide) moves on between 50% and 90% while the Begin scene loads.
                var widths = new System.Collections.Generic.List<float>();
                // Sixty samples 0.03 seconds apart cover about 1.8 seconds of loading, so at least
                // one width can be read while the bar is mid-way.
                for (int i = 0; i < 60; i++)
                {
                    world.Do("wait 0.03");
                    widths.Add(LoadingScreen.instance.loaderProgress.rectTransform.sizeDelta.x);
                }
                // For a 241-wide bar, 50% is 120.5 and 90% is 216.9, so any width strictly between
                // 121 and 216 shows the bar partly filled rather than empty or full.
                Assert.Contains(widths, w => w > 121 && w < 216);
                string screen = world.Do("wait 8", "show");
                Assert.True(MainMenuWindow.Instance.enabled);
                Assert.False(LoadingScreen.instance.gameObject.activeSelf);
                // The boot log is added to the failure message, so a missing dog name shows what
                // the game printed while it started.
                Assert.True(screen.Contains("DogName \""), screen + world.Log);
                Assert.Contains("StartText \"", screen);
                Assert.True(DogsController.IsInit());
            }
        }

        [Fact]
        public void StartGameEntersTheSavedLocationAndAChangeIsKept()
        {
            using (var world = new World())
            {
                world.ToLocation();
                // A new data folder starts in location -1, and its background is named BG_-1.
                Assert.Equal(-1, LevelController.currentLevel);
                Assert.False(LoadingScreen.instance.gameObject.activeSelf);
                Assert.True(LoadingScreen.loadedMap);
                Assert.NotNull(GameObject.Find("BG_-1"));

                world.Do("tap Controllers LevelController.GoToNextLocation", "wait 1");
                Assert.True(GameObject.Find("MainMenuSource").GetComponent<AudioSource>().isPlaying);
                world.Do("wait 11");
                Assert.True(GameObject.Find("Dog/AmbientSource").GetComponent<AudioSource>().isPlaying);
                Assert.Equal(0, LevelController.currentLevel);
                Assert.NotNull(GameObject.Find("BG_0"));
                Assert.Null(GameObject.Find("BG_-1"));

                // Restart keeps DataPath but puts every static back to its first value, so level 0
                // here can only come from data written to the folder.
                world.Restart();
                world.ToLocation();
                Assert.Equal(0, LevelController.currentLevel);
            }
        }
    }
}
