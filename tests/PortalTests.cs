/*
 * Checks the portal flow in location 0: parts are awarded into a bag, triggers place them or open
 * the stand, a full set opens the paid location choice, and all of it survives a restart. Each
 * test reaches location 0 through ToLocation0, then drives the game with World's commands and
 * reads PortalController and parameter 4900 from the database. Stored data is edited directly
 * through DBController in places, so that restarts and older version prefs can be set up without
 * playing.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PortalTests
    {
        static PortalController Portal => Singleton<PortalController>.Instance;

        /// <summary>
        /// ToLocation lands in a location the portal tests do not use. Moving on and waiting 12
        /// seconds for the load ends in level 0.
        /// </summary>
        static void ToLocation0(World world)
        {
            world.ToLocation();
            world.Do("tap Controllers LevelController.GoToNextLocation", "wait 12");
            Assert.Equal(0, LevelController.currentLevel);
        }

        /// <summary>
        /// GameObject.Find returns only active objects, so this is false for objects that exist but
        /// are inactive.
        /// </summary>
        static bool Active(string name) => GameObject.Find(name) != null;

        [Fact]
        public void APartPickedUpGoesToTheBagTheTriggerPlacesItAndASecondRunKeepsIt()
        {
            using (var world = new World())
            {
                ToLocation0(world);
                // The "show UI" dump lists the award icon for the first part and the portal
                // sticker that marks parts waiting in the bag.
                string screen = world.Do("tap PausePanel PausePanel.GetPortalPart", "wait 1", "show UI");
                Assert.Contains("AwardIcon [part_0]", screen);
                Assert.Contains("PortalSticker", screen);
                Assert.True(Portal.IsHavePartsInBag());

                // 2284: the view trigger opens an incomplete portal, the placing trigger does not.
                world.Do("trigger PortalViewTrigger Dog", "trigger PortalTrigger Dog", "wait 2");
                Assert.True(Active("PortalViewTriggerButton"));
                Assert.False(Active("PortalTriggerButton"));
                // Closing the comic places the bag's part on the stand: it counts as collected and
                // the bag is empty.
                world.Do("tap Comics_2(Clone) ComicsBehaviour.Close", "wait 1");
                Assert.True(Portal.CheckCollectedPart(Scenes.PartGuid(0, 0)));
                Assert.False(Portal.IsHavePartsInBag());
                // From 2277 on the stand shows parts only once the set is complete.
                Assert.False(Active("Slot_0"));

                // A second part goes into the bag, so a part is still in the bag when the stored
                // data is edited and the game restarts.
                world.Do("tap PausePanel PausePanel.GetPortalPart", "wait 1", "pause", "resume");
                // A stored part lying in the field is made again at the load; one the level lacks is not.
                var param = DBController.Instance.GetParamData(4900, 0);
                // The edit keeps the stored record but replaces its created-part list with an id
                // no level has and part 2 of location 0, then writes it back.
                var stored = (DBDataPortal)param.ObjectValue;
                stored.CREATED_PARTS_PARAM_ID = new[] { "gone", Scenes.PartGuid(0, 2) };
                param.SetObjectContinedObject(stored, typeof(DBDataPortal).ToString());
                DBController.Instance.AddObject(param, false);
                world.Restart();
                world.ToMainMenu();
                // Starting from the main menu must load without an exception despite the unknown
                // id, and it spawns Part_2.
                Assert.DoesNotContain("Exception", world.Do("click StartButton", "wait 12"));
                Assert.True(Active("Part_2(Clone)"));
                Assert.Equal(0, LevelController.currentLevel);
                Assert.True(Portal.CheckCollectedPart(Scenes.PartGuid(0, 0)));
                Assert.True(Portal.IsHavePartsInBag());
                Assert.False(Portal.AllPartsCollected());
                Assert.True(Active("PortalSticker"));
            }
        }

        [Fact]
        public void AFullPortalOpensTheChoiceAndOnlyAPaidLocationIsEntered()
        {
            using (var world = new World())
            {
                ToLocation0(world);
                // GetFullPortal fills the set. Closing the first comic and waiting 8 seconds lets
                // the stand show every slot up to Slot_9.
                world.Do("tap PausePanel PausePanel.GetFullPortal", "trigger PortalViewTrigger Dog", "trigger PortalTrigger Dog", "wait 2",
                    "tap Comics_2(Clone) ComicsBehaviour.Close", "wait 8", "show Portal(Clone)");
                Assert.True(Active("Slot_9"));
                Assert.True(Portal.AllPartsCollected());
                world.Do("tap Comics_4(Clone) ComicsBehaviour.Close", "wait 1");
                Assert.True(Active("LocationChoiseWindow"));
                Assert.True(Active("Lock1"));
                // Location 0 is open and location 1 is locked.
                Assert.False(Active("Lock0"));

                // With AnswerPaid still false, clicking location 1 sends a payment request whose
                // answer is unpaid, so the lock stays.
                world.Do("click Location1", "wait 1");
                Assert.Contains("Pay location_1", ASCSDKInterface.Calls);
                Assert.False(LevelController.IsBoughtSecondLocation("location_1"));
                Assert.True(Active("Lock1"));

                ASCSDKInterface.AnswerPaid = true;
                // Once paid, the first click only buys and unlocks; a third click enters location
                // 1 after its load.
                world.Do("click Location1", "wait 1");
                Assert.True(LevelController.IsBoughtSecondLocation("location_1"));
                Assert.False(Active("Lock1"));
                Assert.Equal(0, LevelController.currentLevel);

                world.Do("click Location1", "wait 12");
                Assert.Equal(1, LevelController.currentLevel);
                // The pause and resume before the restart come before the check that the level and
                // the purchase are restored from storage.
                world.Do("pause", "resume");
                world.Restart();
                world.ToLocation();
                Assert.Equal(1, LevelController.currentLevel);
                Assert.True(LevelController.IsBoughtSecondLocation("location_1"));
                // Location 0's stored portal, left full, counts as full.
                Assert.True(PortalController.CheckFullPortal(0));
            }
        }

        [Fact]
        public void BagFlagsStoredFullLevelsAndTheOlderVersionsTrigger()
        {
            using (var world = new World())
            {
                ToLocation0(world);
                // GetOnePartPortal puts part 0 of location 0 into the bag.
                world.Do("tap PausePanel PausePanel.GetOnePartPortal");
                string part = Scenes.PartGuid(0, 0);
                // Traced: the part shows only under true; that read empties it there, after which
                // it shows under false instead.
                Assert.Empty(Portal.GetPartsInBag(false));
                Assert.Equal(new[] { part }, Portal.GetPartsInBag(true));
                Assert.Empty(Portal.GetPartsInBag(true));
                Assert.Equal(new[] { part }, Portal.GetPartsInBag(false));

                Assert.False(PortalController.CheckFullPortal(0));
                // Level 0 holds one part and level 5 has no stored record, so neither is full.
                Assert.False(PortalController.CheckFullPortal(5));
                foreach (int count in new[] { 9, 10 })
                {
                    // Records with 9 and 10 empty part ids are stored under those levels: only the
                    // length counts, and 9 is not full while 10 is.
                    var param = new DBParametrData(4900, count);
                    param.SetObjectContinedObject(new DBDataPortal { COLLECTED_PARTS_PARAM_ID = new string[count] }, typeof(DBDataPortal).ToString());
                    Singleton<DBController>.Instance.AddObject(param, false);
                }
                Assert.False(PortalController.CheckFullPortal(9));
                Assert.True(PortalController.CheckFullPortal(10));

                // Before 2277 the placing trigger opens with parts in the bag and shows each part as it is set.
                PlayerPrefs.SetInt("GameVersion", 2276);
                // The comics_3 pref is set to 1 before the triggers run.
                PlayerPrefs.SetInt("comics_3", 1);
                world.Do("trigger PortalViewTrigger Dog", "trigger PortalTrigger Dog", "wait 2");
                Assert.False(Active("PortalViewTriggerButton"));
                Assert.True(Active("PortalTriggerButton"));
                // Here the view trigger's button stays off and the placing trigger's is on, and
                // only the first slot shows, matching the one part placed.
                Assert.True(Active("Slot_0"));
                Assert.False(Active("Slot_1"));
                Assert.False(Portal.IsHavePartsInBag());
            }
        }
    }
}
