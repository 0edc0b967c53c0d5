/*
 * Exercises useable items. Tests place items from the bag, check their saved records and reload,
 * and check the full-bag drop and pickup. They also cover the box button's pair of items and gates
 * laid out by a location's template. Helpers read UseableItemController's prefab list, the bag's
 * slots and the items lying in the field. UseFromBag stores an item in the first free slot and
 * clicks it in the opened bag. Restarting World on the kept data checks that placed items, TNT and
 * opened gates come back.
 */
using System.Linq;
using DiggyDog.Gates;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ItemTests
    {
        /// <summary>
        /// First throws if no prefab carries a component of type T.
        /// </summary>
        static T Prefab<T>() where T : AbstractItem =>
            UseableItemController.Instance.Prefabs.Select(p => p.GetComponent<T>()).First(i => i != null);

        static InventoryItemsController Bag => InventoryItemsController.Instance;

        /// <summary>
        /// Counts filled slots; an empty slot has a null item.
        /// </summary>
        static int BagCount => Bag.slots.Count(s => s.item != null);

        static ItemBehaviour[] InField => ItemsController.Instance.ItemsInField.GetComponentsInChildren<ItemBehaviour>();

        /// <summary>
        /// Puts the item in the first free slot and uses it from the bag.
        /// </summary>
        static void UseFromBag(World world, AbstractItem item)
        {
            Bag.SetItemToSlot(item, false, -1);
            // The slot is found by item, so if the same prefab already sits in an earlier slot,
            // that earlier slot is the one clicked.
            int slot = Bag.slots.First(s => s.item == item).slotNumber;
            world.Do("click BagButton", "wait 0.2", "click Slot" + slot, "wait 1.2");
        }

        [Fact]
        public void UseableItemsArePlacedFromTheBagAndComeBackOnTheNextRun()
        {
            using (var world = new World())
            {
                world.ToLocation();
                // The action scroll is not among the useable prefabs.
                Assert.DoesNotContain(UseableItemController.Instance.Prefabs, p => p.GetComponent<ActionScrollBehaviour>() != null);
                UseFromBag(world, Prefab<BeaconBehaviour>());
                UseFromBag(world, Prefab<PointerBehaviour>());
                UseFromBag(world, Prefab<LighterBehaviour>());
                // The dog is flipped before the rocket, which is later expected to fly with
                // negative x velocity.
                DogBehaviour.instance.dogAnimator.transform.localScale = new Vector3(-1, 1, 1);
                UseFromBag(world, Prefab<RocketBehaviour>());
                UseFromBag(world, Prefab<EnergyBehaviour>());
                // Moving the dog to (10, −2) decides where the TNT lands. A block is expected at
                // that cell before the blast and none after the reload.
                DogBehaviour.instance.transform.position = new Vector3(10, -2);
                UseFromBag(world, Prefab<TNTBehaviour>());
                world.Do("pause", "resume");

                // Every used item left the bag, and the bag panel closed after use.
                Assert.Equal(0, BagCount);
                Assert.False(NewBagPanel.Instance.IsOpened());
                Assert.Equal(1, UseableItemController.Instance.GetBeaconsOnMap());
                Assert.NotNull(UseableItemController.Instance.GetBeaconsList()[0].button);
                Assert.NotNull(Object.FindObjectOfType<PointerBehaviour>().button);
                var lighter = Object.FindObjectOfType<LighterBehaviour>();
                // The lighter is lit with its area at scale 1. The energy item leaves a Food clone
                // in the scene.
                Assert.True(lighter.IsLightActive());
                Assert.Equal(Vector3.one, lighter.lightArea.localScale);
                Assert.True(Object.FindObjectOfType<RocketBehaviour>().GetComponent<Rigidbody2D>().velocity.x < 0);
                Assert.NotNull(GameObject.Find("Food(Clone)"));
                var tnt = Object.FindObjectOfType<TNTBehaviour>();
                Vector3 tntAt = tnt.transform.position;
                Assert.NotNull(MapController.getBC(Mathf.RoundToInt(tntAt.x), Mathf.RoundToInt(tntAt.y)));

                var saved = DBController.Instance.GetObjects<DBDataUseableItem>(LevelController.currentLevel);
                // Four records are saved: energy and rocket leave none. The TNT record holds its
                // prefab Guid and a positive IntValue.
                Assert.Equal(new[] { UseableItemsTypes.BEACON, UseableItemsTypes.LIGHTER, UseableItemsTypes.POINTER, UseableItemsTypes.TNT },
                    saved.Select(d => d.Type).OrderBy(t => t));
                Assert.Equal(Scenes.TntGuid, saved.Single(d => d.Type == UseableItemsTypes.TNT).Guid);
                Assert.True(saved.Single(d => d.Type == UseableItemsTypes.TNT).IntValue > 0);
                // A stored TNT whose prefab is gone is skipped at the load.
                const string gone = "00000000-0000-0000-0000-000000000000";
                DBController.Instance.AddObject(new DBDataUseableItem(LevelController.currentLevel) { Type = UseableItemsTypes.TNT, Guid = gone }, false);

                world.Restart();
                world.ToMainMenu();
                // Loading must log no exception, even with the extra TNT record.
                Assert.DoesNotContain("Exception", world.Do("click StartButton", "wait 12"));
                Assert.Equal(1, UseableItemController.Instance.GetBeaconsOnMap());
                Assert.NotNull(Object.FindObjectOfType<PointerBehaviour>());
                Assert.True(Object.FindObjectOfType<LighterBehaviour>().IsLightActive());
                // The TNT went on counting after the load and blew up its zone.
                Assert.Null(Object.FindObjectOfType<TNTBehaviour>());
                Assert.Null(MapController.getBC(Mathf.RoundToInt(tntAt.x), Mathf.RoundToInt(tntAt.y)));

                // The beacon's button takes it back to the bag; its record goes at the next save.
                world.Do("click ReturnToBag(Clone)", "wait 1", "pause", "resume");
                Assert.Equal(1, BagCount);
                // The test accepts either the beacon or the pointer as the one still placed.
                // Besides the extra record, two remain once the returned item's and the exploded
                // TNT's records are gone.
                Assert.Equal(1, UseableItemController.Instance.GetBeaconsOnMap() + Object.FindObjectsOfType<PointerBehaviour>().Length);
                Assert.Equal(2, DBController.Instance.GetObjects<DBDataUseableItem>(LevelController.currentLevel).Count(d => d.Guid != gone));
            }
        }

        [Fact]
        public void ABagReopenedWhileItClosesStaysOpen()
        {
            using (var world = new World())
            {
                world.ToLocation();
                // Hide False starts closing. Reopening 0.3 s later, before the close ends, must
                // leave the bag open at the end.
                world.Do("click BagButton", "wait 1", "tap BagPanel NewBagPanel.Hide False", "wait 0.3", "click BagButton", "wait 2");
                Assert.True(NewBagPanel.Instance.IsOpened());
            }
        }

        [Fact]
        public void AFullBagDropsTheItemByTheDogAndItIsPickedUpWhenASlotIsFree()
        {
            using (var world = new World())
            {
                world.ToLocation();
                var beacon = Prefab<BeaconBehaviour>();
                // Four bought beacons fill the bag. Slot 4 is blocked, so asking for it throws
                // instead of placing.
                for (int i = 0; i < 4; i++) beacon.OnBuy(false);
                Assert.False(Bag.IsHaveEmptySlotInInventory());
                Assert.True(Bag.IsBlocked(4));
                Assert.Throws<NotEnoughEmptySlotsException>(() => Bag.SetItemToSlot(beacon, false, 4));

                ((IBuyAble)beacon).OnBuy(true);
                var dropped = InField.Single();
                Assert.Equal(beacon.ItemGUIDString, dropped.ItemGUIDString);
                Assert.Equal((Vector2)DogBehaviour.instance.rigidbody2D.position, (Vector2)dropped.transform.position);
                Assert.False(dropped.IsContained);

                // A pickup with no free slot leaves the item lying. Once slot 2 is freed, the
                // pickup puts the same prefab there.
                world.Do("trigger Pickup Dog", "wait 0.2");
                Assert.Single(InField);
                Bag.RemoveFromSlot(2);
                world.Do("trigger Pickup Dog", "wait 0.2");
                Assert.Empty(InField);
                Assert.Same(beacon, Bag.slots[2].item);

                // Asleep, only food can be used from the bag.
                Bag.RemoveFromSlot(0);
                Bag.SetItemToSlot(Prefab<EnergyBehaviour>(), false, 0);
                SleepController.Instance.Sleep();
                // Slot 1 holds a beacon and slot 0 the energy. While asleep, clicking slot 1
                // changes nothing, and clicking slot 0 uses the food.
                world.Do("click BagButton", "wait 0.2", "click Slot1", "click Slot0", "wait 1");
                Assert.Same(beacon, Bag.slots[1].item);
                Assert.Null(Bag.slots[0].item);
                Assert.Equal(0, UseableItemController.Instance.GetBeaconsOnMap());
            }
        }

        [Fact]
        public void TheBoxButtonDeliversTwoItemsOfTheSimpleBoxBudgetAndAFullBagDropsThemByTheBox()
        {
            using (var world = new World())
            {
                world.ToLocation();
                world.Do("click BoxButton", "wait 0.5");
                AbstractItem[] got = Bag.slots.Select(s => s.item).Where(i => i != null).ToArray();
                Assert.Equal(2, got.Length);
                Assert.All(got, i => Assert.Contains(i, UseableItemController.Instance.simpleBoxItems));
                // The Pointer is swapped for a Beacon or Lighter; the budget of 300 holds before the swap, which adds at most 100.
                Assert.DoesNotContain(Prefab<PointerBehaviour>(), got);
                Assert.True(got.Sum(i => i.GetComponent<BuyAbleItem>().Price) <= 350);

                while (Bag.IsHaveEmptySlotInInventory()) Bag.SetItemToSlot(Prefab<PointerBehaviour>(), false, -1);
                world.Do("click BoxButton", "wait 0.5");
                Vector3 box = BackgroundController.Instance.GetLinkFromTopObjectPlace(TopObjectTypes.ROLL).transform.position;
                Assert.Equal(2, InField.Length);
                Assert.All(InField, item => Assert.Equal((Vector2)box, (Vector2)item.transform.position));
            }
        }

        [Fact]
        public void GatesAreLaidOutByTheTemplateOpenedAndKeptOpen()
        {
            using (var world = new World())
            {
                world.ToLocation();
                // The next location's template lays out the two gates checked here.
                world.Do("tap Controllers LevelController.GoToNextLocation", "wait 12");
                var gates = Object.FindObjectsOfType<GateBehaviour>().OrderBy(g => g.transform.position.x).ToArray();
                // Both gates carry number 1. The left one sits at (3, −5), where the map holds no
                // block while the cell to its right holds one.
                Assert.Equal(new[] { 1, 1 }, gates.Select(g => g.gateNum));
                Assert.Equal(new Vector3(3, -5, 0), gates[0].transform.position);
                Assert.Null(MapController.getBC(3, -5));
                Assert.NotNull(MapController.getBC(4, -5));
                // A TNT is hidden in the ground at (6, −3). Exploding the zone there frees it and
                // activates its pickup trigger.
                var hidden = InField.Single(i => i.ItemGUIDString == Scenes.TntGuid);
                Assert.True(hidden.IsContained);
                Assert.Equal(new Vector3(6, -3, 0), hidden.transform.position);
                MapController.Instance.ExplodeZone(0, new Vector2(6, -3), false, false, null, false, false, false, true);
                world.Do("wait 0.2");
                Assert.False(hidden.IsContained);
                Assert.True(hidden.PickupTrigger.activeSelf);

                // Clicking gate 1 opens it and fades its cover to alpha 0. A second click, with
                // gate 0 still closed, leaves the dog where it is.
                gates[1].GetComponentInChildren<Button>().onClick.Invoke();
                world.Do("wait 1");
                Assert.Equal(new[] { false, true }, gates.Select(g => g.isOpen));
                Assert.Equal(0f, gates[1].gateCloseObject.color.a);
                Vector2 dog = DogBehaviour.instance.rigidbody2D.position;
                gates[1].GetComponentInChildren<Button>().onClick.Invoke();
                Assert.Equal(dog, DogBehaviour.instance.rigidbody2D.position);
                world.Do("pause", "resume");

                world.Restart();
                world.ToLocation();
                gates = Object.FindObjectsOfType<GateBehaviour>().OrderBy(g => g.transform.position.x).ToArray();
                // The open state survives the restart. Two clicks on gate 0 send the dog to gate
                // 1, which is marked isOut. Clicking gate 1 then keeps the dog there.
                Assert.Equal(new[] { false, true }, gates.Select(g => g.isOpen));
                gates[0].GetComponentInChildren<Button>().onClick.Invoke();
                gates[0].GetComponentInChildren<Button>().onClick.Invoke();
                Assert.Equal((Vector2)gates[1].transform.position, DogBehaviour.instance.rigidbody2D.position);
                Assert.True(gates[1].isOut);
                gates[1].GetComponentInChildren<Button>().onClick.Invoke();
                Assert.Equal((Vector2)gates[1].transform.position, DogBehaviour.instance.rigidbody2D.position);
            }
        }
    }
}
