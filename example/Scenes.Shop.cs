/*
 * Builds the in-game shop for the shop scene. ShopParts makes the goods with Good under a hidden
 * ShopGoods object and registers them with the inventory, special actions, daily bonus and billing
 * SDK. It then wires the DonatPopup and one entry per store product. Wears yields the wear assets,
 * built through EngineHost.MakeAsset. Good gives each good a new random guid, real-money currency,
 * a store id, and a localization key as its name.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization.Editor;
using Object = UnityEngine.Object;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The in-game shop: the window with an entry per store product, the goods it sells and
        /// offers (lying in "ShopGoods", as prefabs would), the ad slot and the controllers it calls.
        /// </summary>
        static partial void ShopParts(GameObject controllers, GameObject ui)
        {
            // The popup below takes its blur from the BlurEffect that Interface puts on the main
            // camera.
            var ic = Interface(ui);
            Need<VegetableAutoSleepController>(controllers);
            Need<AutoEatController>(controllers);
            Need<MultipleTrigger>(controllers);
            Need<LogOutputHandler>(controllers);
            Need<CrystalController>(controllers);
            Need<MoneyController>(controllers);
            Need<EnergyController>(controllers);
            Need<WearController>(controllers);
            var inventory = Need<InventoryItemsController>(controllers);
            // The pause panel answers the purchase blocker too; its placeholders until it is wired.
            Fill(ui.transform.Find("PausePanel").gameObject);

            // Hidden holder, so the goods sit in the scene without showing.
            var goods = Go("ShopGoods", controllers.transform, false).transform;
            var small = Good<CrystalsAsGoods>("CrystalsSmall", goods, "crystals_small", "UI.Donat.Name.1");
            var big = Good<CrystalsAsGoods>("CrystalsBig", goods, "crystals_big", "UI.Donat.Name.2");
            // Both crystal goods share one placeholder crystal sprite.
            small.sprite = big.sprite = Blank("crystal");
            var welcome = Good<ActionBehaviour>("WelcomeAction", goods, "welcome_action", "UI.Donat.WelcomeTitile");
            welcome.type = SPECIAL_ACTION_TYPES.UNLIM_ENERGY_CRYSTALS;
            welcome.crystalsCount = 40;
            welcome.welcomeBonus = true;
            var scroll = Good<ActionScrollBehaviour>("ScrollEnergy", goods, "scroll_energy", "UI.Kennel.Sticker6");
            // The type flags combine: this scroll gives energy and crystals, with 3 days of energy
            // and exactly 15 crystals because min equals max.
            scroll.type = ActionScrollBehaviour.ActionScrollTypes.ENERGY | ActionScrollBehaviour.ActionScrollTypes.CRYSTALS;
            scroll.energyDays = 3;
            scroll.crystalsMin = scroll.crystalsMax = 15;
            // The wear scroll gives the first wear not owned yet that raises the dog's food.
            var wearScroll = Good<ActionScrollBehaviour>("ScrollWear", goods, "scroll_wear", "UI.Kennel.Sticker6");
            wearScroll.type = ActionScrollBehaviour.ActionScrollTypes.WEAR | ActionScrollBehaviour.ActionScrollTypes.CRYSTALS;
            wearScroll.buff = BuffType.FOOD_MAX;
            // Min and max are equal, so this scroll always gives 5 crystals.
            wearScroll.crystalsMin = wearScroll.crystalsMax = 5;
            // Slots the scene already set are kept; only a null gets an empty array.
            if (inventory.slots == null) inventory.slots = new InventoryElement[0];
            // Only the two crystal goods and the welcome offer are donat items; the scrolls and
            // the full game are not.
            inventory.donatItems = new AbstractItem[] { small, big, welcome };
            var special = controllers.GetComponent<SpecialActionsController>();
            special.welcomeAction = welcome;
            // No special actions beyond the welcome one and the full game.
            special.actions = new ActionBehaviour[0];
            special.FullGameActionBehaviour = Good<FullGameActionBehaviour>("FullGame", goods, "full_game", "UI.Donat.FullGame.Title");

            // The billing SDK component sits on its own child object and gets a new, empty product
            // list.
            var tutti = Need<com.obdatec.brirevio.supersdk.TuttiApi>(Go("Tutti", controllers.transform));
            tutti.billingProducts = new System.Collections.Generic.List<com.obdatec.brirevio.supersdk.BillingProducts>();
            // The shop's goods and offers; the location is bought apart, through the location choice.
            foreach (var p in Products)
                if (p.productId != "location_1") tutti.billingProducts.Add(new com.obdatec.brirevio.supersdk.BillingProducts { id = tutti.billingProducts.Count + 1, storeId = p.productId, description = p.productId, price = "¥" + p.price / 100 });
            var daily = Need<DailyBonusController>(controllers);
            // The daily bonus gives small crystals, with counts 5 and 10.
            daily.dayItems = new AbstractItem[] { small };
            daily.dayCounts = new[] { 5, 10 };

            var go = ui.transform.Find("DonatPopup").gameObject;
            var popup = go.GetComponent<DonatPopup>();
            go.AddComponent<BlurBG>().LoadBlurEffect = ic.mainCamera.GetComponent<BlurEffect>();
            go.AddComponent<RectTransform>();
            popup.noTrashParent = ui.transform;
            popup.scale = Vector3.one;
            popup.animation = go.AddComponent<SkeletonAnimation>();
            popup.animation.skeletonDataAsset = Skeleton("DonatPopup");
            popup.title = Add<Text>("Title", go.transform);
            popup.title.gameObject.AddComponent<LocalizedText>();
            popup.screenBlocker = Go("ScreenBlocker", go.transform, false);
            popup.crystalSprite = Blank("crystal");
            // The popup lists only the two crystal goods, with the welcome offer as its action
            // item.
            popup.items = new AbstractItem[] { small, big };
            Set(popup, "_actionBuyableItem", welcome);
            var slot = Go("AdSlot", go.transform).transform;
            // One object for each ad state, all under AdSlot.
            popup.donatAvailable = new[] { Go("AdAvailable", slot) };
            popup.donatNotAvailable = new[] { Go("AdNotAvailable", slot) };
            popup.donatNotEnabled = new[] { Go("AdNotEnabled", slot) };
            popup.bonusContent = Go("bonusContent", go.transform);
            popup.dailyBonusItem = Add<Image>("DailyItem", popup.bonusContent.transform);
            popup.dailyBonusItem.gameObject.AddComponent<AspectRatioFitter>();
            // Eleven progress images, Day0 to Day10, under bonusContent.
            popup.pbElements = new Image[11];
            for (int i = 0; i < 11; i++) popup.pbElements[i] = Add<Image>("Day" + i, popup.bonusContent.transform);
            popup.sa_doubleWear = Go("sa_doubleWear", go.transform);
            popup.sa_doubleWearImage = Add<Image>("WearImage", popup.sa_doubleWear.transform);
            popup.sa_doubleWearImage.gameObject.AddComponent<AspectRatioFitter>();
            popup.welcomeBonusContent = Go("welcomeBonusContent", go.transform);
            var timer = Add<Text>("Timer", popup.welcomeBonusContent.transform);
            // The welcome offer's countdown; its ActionTimer writes into this same Text.
            timer.gameObject.AddComponent<ActionTimer>().welcomeActionTimer = true;
            timer.GetComponent<ActionTimer>().text = timer;
            // Fill comes before the entry loop, which parents the entries under
            // popup.donatContent, a field not set here.
            Fill(go);
            // One entry per store product in Products order, with no filter, unlike the billing
            // list.
            var list = new DonatWindowElement[Products.Length];
            for (int i = 0; i < list.Length; i++)
            {
                var e = list[i] = Add<DonatWindowElement>("Element_" + Products[i].productId, popup.donatContent.transform);
                e.lbl_name = Add<Text>("Name", e.transform);
                e.lbl_name.gameObject.AddComponent<LocalizedText>();
                e.lbl_price = Add<Text>("Price", e.transform);
                e.lbl_descr = Add<Text>("Count", e.transform);
                e.animator = e.gameObject.AddComponent<Animator>();
                e.gameObject.AddComponent<Button>().onClick.AddListener(e.Buy);
                // The entry's item is the good whose storeID equals the product id; Array.Find
                // gives null when none of the six goods matches.
                e.item = System.Array.Find(new AbstractItem[] { small, big, welcome, scroll, wearScroll, special.FullGameActionBehaviour }, g => g.storeID == Products[i].productId);
                Wired.Add(e);
            }
            popup.elements = list;
        }

        /// <summary>
        /// The wears, shipped in the dogs' bundle: the skeleton slot each goes in and its bonuses.
        /// </summary>
        static IEnumerable<Object> Wears()
        {
            // Each tuple is name, skeleton slot, food bonus and bag bonus: the hat goes on the
            // head with food 2 and bag 3. yield return builds the assets only when the sequence is
            // walked, and again on each walk.
            foreach (var (name, slot, food, bag) in new[] { ("Hat", "head", 2, 3), ("Cap", "head", 1, 0), ("Collar", "body", 0, 1) })
                yield return EngineHost.MakeAsset(() =>
                {
                    var go = Go("Wear_" + name);
                    // A fixed guid per wear, such as wear-Hat, unlike Good's random one.
                    Set(go.AddComponent<GuidForObject>(), "guid", "wear-" + name);
                    var wear = go.AddComponent<WearBehaviour>();
                    wear.RealSlot = slot;
                    // The wear's name also serves as its attach name.
                    wear.attach = name;
                    wear.icon = Blank(name);
                    wear.FoodModifyVersion.newValue = food;
                    wear.BagModifyVersion.newValue = bag;
                    return go;
                });
        }

        static T Good<T>(string name, Transform parent, string storeID, string key) where T : AbstractItem
        {
            var go = Go(name, parent);
            // A new random guid on each call, so goods made here get different guids on each
            // build.
            Set(go.AddComponent<GuidForObject>(), "guid", System.Guid.NewGuid().ToString());
            go.AddComponent<BuyAbleItem>().Currency = BuyAbleItem.CurrencyType.Real;
            var item = go.AddComponent<T>();
            item.storeIDAsc = storeID;
            // Name holds the localization key, not the text shown.
            item.Name = key;
            return item;
        }
    }
}
