/*
 * Tests that play the tutorial through triggers, clicks, keys and waits, checking which hint
 * objects are active after each stage. Record attaches a handler to the tutorial state event after
 * the location is entered, so the list holds only stage changes from that point on, each as "type
 * state". The first test runs every stage in order and ends in location 0, which must survive a
 * restart. The second test checks that a trigger starts a stage only for the dog and only for the
 * current stage, and that it does so once.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// GameObject.Find returns only active objects, so this is false both for an object that is
        /// hidden and for one that does not exist.
        /// </summary>
        static bool Active(string name) => GameObject.Find(name) != null;

        static List<string> Record()
        {
            var events = new List<string>();
            // The lambda captures the returned list, so each state change is appended to it, for
            // example "FIRST_ITEM_MAN_DIALOG STARTED".
            TutorialSceneController.OnSceneTutorialStateChange += (type, state) => events.Add(type + " " + state);
            return events;
        }

        [Fact]
        public void TheStagesRunInOrderAndTheTutorialEndsInLocation0()
        {
            using (var world = new World())
            {
                world.ToLocation();
                // On a new data folder the tutorial is running, with only the first stage's arrow
                // and fence shown and the portal hint still hidden.
                Assert.True(LevelController.ISTutorialStarted());
                var events = Record();
                Assert.True(Active("Arrow_FIRST_ITEM_MAN_DIALOG"));
                Assert.True(Active("ManFence"));
                Assert.False(Active("PortalHint"));

                // The dog entering the first trigger opens the speech cloud at its first line and
                // moves the arrow to its second place.
                string screen = world.Do("trigger Trigger_FIRST_ITEM_MAN_DIALOG Dog", "wait 1", "show BG_-1");
                Assert.Contains("CloudText \"Woof! Help me", screen);
                Assert.True(Active("ArrowSecond_FIRST_ITEM_MAN_DIALOG"));
                screen = world.Do("click TutorialSceneCloudDisabler", "wait 2", "show BG_-1");
                Assert.Contains("CloudText \"Thank you!", screen);
                Assert.True(Active("ArrowThird_FIRST_ITEM_MAN_DIALOG"));
                // The third click ends the dialog: the cloud and the fence go away, and the arrow
                // now points at the portal stage's trigger.
                world.Do("click TutorialSceneCloudDisabler", "wait 2");
                Assert.False(Active("TutorialSceneCloud"));
                Assert.False(Active("ManFence"));
                Assert.True(Active("Arrow_ONLY_SHOW_PORTAL"));

                // The portal stage opens the map screen with the portal hint. Closing the map and
                // then the cloud leaves the hint visible.
                world.Do("trigger Trigger_ONLY_SHOW_PORTAL Dog", "wait 1");
                Assert.True(Active("TutorialSceneMapScreen"));
                Assert.True(Active("PortalHint"));
                world.Do("click CloseButton", "wait 1");
                Assert.False(Active("TutorialSceneMapScreen"));
                world.Do("click TutorialSceneCloudDisabler", "wait 2");
                Assert.True(Active("PortalHint"));

                // The second dialog runs to its end, and then tapping FirstContainer opens the
                // location choice.
                world.Do("trigger Trigger_SECOND_ITEM_MAN_DIALOG Dog", "wait 1", "click TutorialSceneCloudDisabler", "wait 2", "click FirstContainer", "wait 1");
                Assert.True(Active("LocationChoiseWindow"));
                // In the tutorial, back leaves the location choice open.
                world.Do("key Escape", "wait 1");
                Assert.True(Active("LocationChoiseWindow"));
                // The second man dialog has started but has not finished at this point, and no
                // stage was reported twice.
                Assert.Equal(new[]
                {
                    "FIRST_ITEM_MAN_DIALOG STARTED", "FIRST_ITEM_MAN_DIALOG FINISHED",
                    "ONLY_SHOW_PORTAL STARTED", "ONLY_SHOW_PORTAL FINISHED", "SECOND_ITEM_MAN_DIALOG STARTED"
                }, events);

                // Picking location 0 loads it and ends the tutorial. After the restart, entering
                // again lands in location 0, so both changes were saved.
                world.Do("click Location0", "wait 12");
                Assert.Equal(0, LevelController.currentLevel);
                Assert.False(LevelController.ISTutorialStarted());
                world.Restart();
                world.ToLocation();
                Assert.Equal(0, LevelController.currentLevel);
            }
        }

        [Fact]
        public void OnlyTheDogAtTheCurrentStagesTriggerStartsItOnce()
        {
            using (var world = new World())
            {
                world.ToLocation();
                var events = Record();
                // One line is the right trigger entered by a collider other than the dog, and the
                // other is the dog entering a later stage's trigger; neither starts a stage.
                world.Do("trigger Trigger_ONLY_SHOW_PORTAL Dog", "trigger Trigger_FIRST_ITEM_MAN_DIALOG PortalTrigger", "wait 1");
                Assert.Empty(events);
                Assert.False(Active("TutorialSceneCloud"));
                Assert.False(Active("TutorialSceneMapScreen"));

                world.Do("trigger Trigger_FIRST_ITEM_MAN_DIALOG Dog", "trigger Trigger_FIRST_ITEM_MAN_DIALOG Dog", "wait 1");
                // The dog enters the same trigger twice, yet only one STARTED event is raised.
                Assert.Equal(new[] { "FIRST_ITEM_MAN_DIALOG STARTED" }, events);

                // Out of the tutorial, back closes the location choice.
                world.Do("tap Controllers LevelController.GoToNextLocation", "wait 12", "tap LocationChoiseWindow LocationChoiseWindow.Show", "wait 1");
                // After the tutorial has ended by moving to the next location, Escape closes the
                // window, unlike during the tutorial.
                Assert.True(Active("LocationChoiseWindow"));
                world.Do("key Escape", "wait 1");
                Assert.False(Active("LocationChoiseWindow"));
            }
        }
    }
}
