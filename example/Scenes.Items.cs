/*
 * Builds the bag's useable items and their field counterparts and hands them to the item, bag and
 * panel controllers. It also lays out location 0's gate and hidden-TNT template. UseableItem makes
 * each item asset with its id, price and icon. FieldItem makes a pickup version that carries the
 * same guid. Beacon caches one beacon prefab per controllers object, so the achievement part and
 * the item part of one scene share it. ItemParts fills the box pools and the six bag slots, and
 * ItemLocationParts applies only to pre-created locations.
 */
using System.Collections.Generic;
using System.Linq;
using DiggyDog.Gates;
using PCGeneration;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Item ids are this prefix followed by a two-character suffix, such as "01" for the
        /// beacon.
        /// </summary>
        const string ItemGuid = "6a1f3c52-0b7e-4a43-9d35-1c2b0f4e8a";
        public const string TntGuid = "3e0b77f5-a475-4adb-bbe2-775be236cf06", EnergyGuid = "e270eb43-8b06-470a-b21c-8eedb17b6b97";

        // A useable item of the bag: its behaviour, id, price (gold) and icon.
        static GameObject UseableItem<T>(string name, string guid, int price, System.Action<GameObject> more = null) where T : AbstractItem
        {
            // The more callback runs after the standard components exist, so it can fetch T with
            // GetComponent.
            return EngineHost.MakeAsset(() =>
            {
                var go = Go(name);
                var item = go.AddComponent<T>();
                Set(go.AddComponent<GuidForObject>(), "guid", guid);
                go.AddComponent<BuyAbleItem>().Price = price;
                go.AddComponent<SpriteRenderer>().sprite = Blank(name);
                Set(item, "icon", Blank(name));
                if (more != null) more(go);
                return go;
            });
        }

        // The bag's beacon, one per scene: the location task that counts its uses names this same prefab.
        static GameObject beaconPrefab, beaconScene;
        static GameObject Beacon(GameObject controllers)
        {
            // The cache is keyed on the controllers object. A new scene's controllers build a
            // fresh beacon, while repeated calls for the same scene return the first one.
            if (beaconScene != controllers) (beaconScene, beaconPrefab) = (controllers, UseableItem<BeaconBehaviour>("Beacon", ItemGuid + "01", 100));
            return beaconPrefab;
        }

        // The item lying in the field, picked up through its Pickup child.
        static GameObject FieldItem(GameObject item)
        {
            return EngineHost.MakeAsset(() =>
            {
                var go = Go("Field" + item.name);
                // The field item carries the bag item's guid, which links the two.
                Set(go.AddComponent<GuidForObject>(), "guid", item.GetComponent<GuidForObject>().ItemGUIDString);
                go.AddComponent<Rigidbody2D>();
                go.AddComponent<SpriteRenderer>().sprite = Blank(item.name);
                var pickup = Go("Pickup", go.transform);
                pickup.AddComponent<BoxCollider2D>();
                pickup.AddComponent<ItemPickupTrigger>();
                // The collider and pickup trigger sit on the Pickup child, not on the item body.
                go.AddComponent<ItemBehaviour>().PickupTrigger = pickup;
                return go;
            });
        }

        static partial void ItemParts(GameObject controllers, GameObject ui)
        {
            Interface(ui);
            var beacon = Beacon(controllers);
            var tnt = UseableItem<TNTBehaviour>("TNT", TntGuid, 200);
            var lighter = UseableItem<LighterBehaviour>("Lighter", ItemGuid + "03", 150, go =>
            {
                var l = go.GetComponent<LighterBehaviour>();
                l.fireEffect = new List<GameObject> { Add<SpriteRenderer>("Fire", go.transform).gameObject };
                l.lightArea = Go("LightArea", go.transform).transform;
                go.AddComponent<LightFault>();
            });
            var pointer = UseableItem<PointerBehaviour>("Pointer", ItemGuid + "04", 50);
            var rocket = UseableItem<RocketBehaviour>("Rocket", ItemGuid + "05", 250, go => go.AddComponent<Rigidbody2D>());
            var energy = UseableItem<EnergyBehaviour>("Energy", EnergyGuid, 80,
                go => go.GetComponent<EnergyBehaviour>().boostPrefab = EngineHost.MakeAsset(() => Add<SpriteRenderer>("Food").gameObject));
            var scroll = UseableItem<ActionScrollBehaviour>("Scroll", ItemGuid + "07", 0);
            // Maps prefabs to their AbstractItem components, keeping the given order.
            AbstractItem[] A(params GameObject[] g) => g.Select(x => x.GetComponent<AbstractItem>()).ToArray();

            var useable = Need<UseableItemController>(controllers);
            // All seven useable items are listed, including the scroll, which has no field
            // version.
            useable.Prefabs = new[] { beacon, tnt, lighter, pointer, rocket, energy, scroll };
            useable.returnToBagButton = EngineHost.MakeAsset(() =>
            {
                var r = Add<ReturnToBagButtonBehaviour>("ReturnToBag");
                r.gameObject.AddComponent<Button>().onClick.AddListener(r.OnClick);
                return r.gameObject;
            }).GetComponent<ReturnToBagButtonBehaviour>();
            useable.LighterCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            useable.parentForBeacons = Go("Beacons", controllers.transform).transform;
            useable.simpleBoxItems = A(pointer, beacon, lighter, energy, tnt);
            useable.expBoxItems = A(rocket, tnt);
            useable.expBoxItemsInSecondIteration = A(pointer, beacon, lighter, energy, tnt, rocket);
            useable.randomBoxItemReplaceItems = A(lighter, beacon);

            var items = Need<ItemsController>(controllers);
            items.ItemsInField = Go("ItemsInField", controllers.transform).transform;
            // Only six field items exist, because the scroll is left out.
            items.Prefabs = new[] { beacon, tnt, lighter, pointer, rocket, energy }.Select(FieldItem).ToArray();
            Need<GateManager>(controllers);

            var bag = Need<InventoryItemsController>(controllers);
            bag.RandomDefaultItem = A(pointer)[0];
            bag.RandomReplaceDefaultItems = A(beacon, lighter);
            bag.randomItems = A(rocket, lighter);
            // The scroll is appended to any existing donat items rather than replacing them.
            bag.donatItems = (bag.donatItems ?? new AbstractItem[0]).Concat(A(scroll)).ToArray();
            var screen = Add<Image>("BagScreen", ui.transform).gameObject.AddComponent<BagScreenClickhandler>();
            var panel = Go("BagPanel", ui.transform, false).AddComponent<NewBagPanel>();
            panel.animation = panel.gameObject.AddComponent<Animation>();
            // Six slots, Slot0 to Slot5. Each click lambda captures its own slot.
            bag.slots = Enumerable.Range(0, 6).Select(i =>
            {
                var slot = Add<InventoryElement>("Slot" + i, panel.transform);
                slot.icon = Add<Image>("Icon", slot.transform);
                slot.lockIcon = Go("Lock", slot.transform);
                slot.gameObject.AddComponent<PressurePointerUpHandler>();
                slot.gameObject.AddComponent<Button>().onClick.AddListener(() => ItemPanelController.OnClickToSlot(slot));
                return slot;
            }).ToArray();
            var itemPanel = Need<ItemPanelController>(controllers);
            itemPanel.bagPanel = panel;
            bag.itemPanelController = itemPanel;
            var down = Go("DownPanel", ui.transform);
            down.AddComponent<CanvasGroup>();
            down.AddComponent<NewBagPanelDependCanvasGroup>();
            Add<Button>("BagButton", down.transform).onClick.AddListener(itemPanel.Open);
            // The game has no screen of its own that opens a box: this button rolls a simple box
            // and hands its items over as a box's roll does.
            Add<Button>("BoxButton", down.transform).onClick.AddListener(() =>
            {
                // Each guid the simple box yields is fetched and granted as a roll of one.
                foreach (string guid in useable.GetItemsForBoxSpawn(BoxTypes.SIMPLE))
                    useable.GetItem(guid).GetComponent<AbstractItem>().OnGetByRoll(1, true);
            });
        }

        // Location 0 is laid out by a template: two gates of number 1 and a hidden TNT.
        static partial void ItemLocationParts(GameObject go, AbstractLocationData data, int index)
        {
            // Only location 0's PreCreatedLocationData gets a template. Other indexes return
            // untouched.
            var pre = data as PreCreatedLocationData;
            if (pre == null) return;
            data.graphicPack = go.AddComponent<LocationGraphicPack>();
            var gate = Go("Gate", go.transform, false);
            data.graphicPack.gatePrefab = gate.AddComponent<GateBehaviour>();
            Set(gate.AddComponent<GuidForObject>(), "guid", ItemGuid + "10");
            data.graphicPack.gatePrefab.gateCloseObject = Add<SpriteRenderer>("GateClose", gate.transform);
            data.graphicPack.gatePrefab.gateIndicatorClose = Add<SpriteRenderer>("GateIndicator", gate.transform);
            gate.AddComponent<Animation>();
            Add<Button>("GateButton", gate.transform).onClick.AddListener(data.graphicPack.gatePrefab.UseGate);
            var template = Go("GateTemplate", go.transform, false).AddComponent<GateBehaviour>();
            // Both gates share this one parameter list, setting number to "1".
            var number = new List<KeyValuePairSer> { new KeyValuePairSer { key = "number", value = "1" } };
            pre.template = new GenerateTemplate();
            // The gates are placed at (3,-5) and (15,-12), and the hidden TNT at (6,-3) carries
            // TntGuid.
            foreach (var at in new[] { new Vector2(3, -5), new Vector2(15, -12) })
                pre.template.objects.Add(new GenerateTemplate.TemplateObject { prefab = template, position = at, parameters = number });
            var hidden = Go("HiddenTNT", go.transform, false).AddComponent<LocationItemData>();
            Set(hidden.gameObject.AddComponent<GuidForObject>(), "guid", TntGuid);
            pre.template.objects.Add(new GenerateTemplate.TemplateObject { prefab = hidden, position = new Vector2(6, -3) });
            // An empty items array gives the pre-created location no extra counted items.
            pre.items = new ItemCountEntry[0];
        }
    }
}
