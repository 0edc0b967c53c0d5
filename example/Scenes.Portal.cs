/*
 * Lays out the portal scene: PortalParts wires the controllers and UI, and the other helpers build
 * portal assets through EngineHost.MakeAsset. PartPrefabs makes one pickup item per part and
 * PortalPrefab one ground slot per part, both counted by PartsCount and both using the sprite name
 * part_i, so slot i shows part i. PartGuid gives each part of each location its own fixed guid.
 * Next, Comic and Trigger are small builders used by the others.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The number of parts a portal takes; it sizes both the part prefabs and the portal's
        /// ground slots.
        /// </summary>
        public const int PartsCount = 10;

        // The portal parts, the award screen and sticker, the man by the portal and the location choice.
        static partial void PortalParts(GameObject controllers, GameObject ui)
        {
            // Interface first, so the shared cameras and panels exist whichever part runs first.
            Interface(ui);
            Need<MultipleTrigger>(controllers);
            Need<ItemsController>(controllers).ItemsInField = Go("ItemsInField").transform;
            Need<LightController>(controllers);
            Need<TutorialSceneCameraScaler>(controllers);
            var portal = controllers.AddComponent<PortalController>();
            // The award screen starts hidden, with an icon, a count text and an Animation.
            var award = Go("RollAwardScreen", ui.transform, false).AddComponent<RollAwardScreen>();
            award.icon = Add<Image>("AwardIcon", award.transform);
            award.countText = Add<Text>("AwardCount", award.transform);
            award.animation = award.gameObject.AddComponent<Animation>();
            portal.AwardScreen = award;
            var sticker = Go("PortalSticker", ui.transform, false).AddComponent<Animation>();
            // The same sticker Animation fills both sticker fields.
            Set(portal, "_sticker", sticker);
            Set(portal, "_sticker2277", sticker);
            portal.portalPB = Go("PortalPB", controllers.transform, false).AddComponent<ProgressBarController>();
            portal.man = Add<OnGroundCharacterController>("Man", controllers.transform);
            portal.man.anim = portal.man.gameObject.AddComponent<SkeletonAnimation>();
            portal.man.anim.skeletonDataAsset = Skeleton("Man");
            // Happy and Talk are added only when no animation is named Happy, so repeated builds
            // do not add them twice; the check looks at Happy alone.
            if (portal.man.anim.skeletonDataAsset.animations.All(a => a.Name != "Happy"))
                portal.man.anim.skeletonDataAsset.animations.AddRange(new[] { new Spine.Animation("Happy", 1f), new Spine.Animation("Talk", 1f) });
            // The man's voice in the world: the dog coming near starts his talk.
            Found<ManAudioController>().man = portal.man;

            // controllers must carry a BackgroundController whose prefab list has a PORTAL_CLOUD
            // entry; First throws when none does.
            var cloud = controllers.GetComponent<BackgroundController>().objectsPrefabs.First(e => e.type == TopObjectTypes.PORTAL_CLOUD).go;
            // The cloud prefab gets a PortalCloudBehaviour pointed at a new Animation on the same
            // object.
            cloud.AddComponent<PortalCloudBehaviour>().animation = cloud.AddComponent<Animation>();

            // Two buyable locations for indexes 0 and 1; the second is sold as location_1.
            controllers.GetComponent<LevelController>().buyLocationItem = new List<LocationDonatItem>
            {
                new LocationDonatItem { storeID = "", location = Next(0) },
                new LocationDonatItem { storeID = "location_1", location = Next(1) },
            };
            var window = Go("LocationChoiseWindow", ui.transform, false).AddComponent<LocationChoiseWindow>();
            window.locationButtons = new Button[2];
            window.lockIcons = new GameObject[2];
            window.priceTexts = new Text[2];
            for (int i = 0; i < 2; i++)
            {
                // n copies i because one for-loop variable is shared by all the lambdas: without
                // the copy every button would call Choose(2) once the loop ends; with it Location1
                // calls Choose(1).
                int n = i;
                window.locationButtons[i] = Add<Button>("Location" + i, window.transform);
                window.locationButtons[i].onClick.AddListener(() => window.Choose(n));
                // Each button holds its own lock icon and price text, at the same index in the
                // arrays.
                window.lockIcons[i] = Go("Lock" + i, window.locationButtons[i].transform);
                window.priceTexts[i] = Add<Text>("Price" + i, window.locationButtons[i].transform);
            }
        }

        static NextLocationEntry Next(int index)
        {
            // none is set to false, and the asset is looked up by the same index.
            return new NextLocationEntry { none = false, index = index, asset = AbstractLocationData.GetAsset(index) };
        }

        /// <summary>
        /// A location's portal parts: field items the dog picks up, in the order of the portal's slots.
        /// </summary>
        static List<ItemBehaviour> PartPrefabs(int index)
        {
            // A new asset for each part index from 0 to 9; index, the location, only enters the
            // guid.
            return Enumerable.Range(0, PartsCount).Select(i => (ItemBehaviour)EngineHost.MakeAsset(() =>
            {
                var go = Go("Part_" + i);
                go.AddComponent<SpriteRenderer>().sprite = Blank("part_" + i);
                go.AddComponent<Rigidbody2D>();
                // Fixed per location and part, so the same part of the same location always gets
                // the same guid.
                Set(go.AddComponent<GuidForObject>(), "guid", PartGuid(index, i));
                var part = go.AddComponent<PortalPartItem>();
                // The pickup trigger and its BoxCollider2D sit on a child, apart from the part's
                // own Rigidbody2D.
                part.PickupTrigger = Go("PickupTrigger", go.transform);
                part.PickupTrigger.AddComponent<ItemPickupTrigger>();
                part.PickupTrigger.AddComponent<BoxCollider2D>();
                return go;
            }).GetComponent<PortalPartItem>()).ToList();
        }

        public static string PartGuid(int location, int part)
        {
            // Writes (location + 10) * 100 + part as twelve digits at the end: location 0, part 3
            // gives 1003, written 000000001003. Parts stay below 100 (PartsCount is 10), so no two
            // pairs give the same number.
            return "00000000-0000-0000-0000-" + ((location + 10) * 100 + part).ToString("D12");
        }

        /// <summary>
        /// The portal the background spawns: a ground slot per part, the full portal and the two
        /// world triggers (placing parts, viewing the portal).
        /// </summary>
        static GameObject PortalPrefab()
        {
            return EngineHost.MakeAsset(() =>
            {
                var go = Go("Portal");
                var portal = go.AddComponent<LevelPortalBehaviour>();
                // Slot i uses the same part_i sprite as part prefab i.
                portal.PartsOnGround = Enumerable.Range(0, PartsCount).Select(i =>
                {
                    var slot = Add<SpriteRenderer>("Slot_" + i, go.transform);
                    slot.sprite = Blank("part_" + i);
                    return slot.gameObject;
                }).ToArray();
                // The full portal and its effect start hidden; NotFullPortalPlace starts shown.
                portal.fullPortalSprite = Go("FullPortal", go.transform, false);
                portal.fullPortalEffects = new[] { Go("FullPortalEffect", go.transform, false) };
                portal.notFullPortalPlace = Go("NotFullPortalPlace", go.transform);
                Trigger<PortalTrigger>(go);
                Trigger<PortalViewTrigger>(go);
                return go;
            });
        }

        /// <summary>
        /// The comics shown when the first part is set on the portal (2) and when it is full (4).
        /// </summary>
        static Object[] PortalComics()
        {
            // Indexes 2 and 4 only name the two objects, Comics_2 and Comics_4.
            return new Object[] { Comic(2), Comic(4) };
        }

        static GameObject Comic(int index)
        {
            return EngineHost.MakeAsset(() => Add<ComicsBehaviour>("Comics_" + index).gameObject);
        }

        static void Trigger<T>(GameObject portal) where T : WorldButtonTrigger
        {
            // The trigger object is named after its type and gets a BoxCollider2D and a child
            // Button.
            var trigger = Go(typeof(T).Name, portal.transform).AddComponent<T>();
            trigger.gameObject.AddComponent<BoxCollider2D>();
            trigger.button = Add<Button>(typeof(T).Name + "Button", trigger.transform);
            // Both triggers use the same button offset of (0, 2).
            trigger.buttonPosition = new Vector2(0, 2);
        }
    }
}
