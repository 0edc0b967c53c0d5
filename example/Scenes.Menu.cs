/*
 * Builds the main menu's award window, shop popup and daily bonus by hand under the MenuUI object,
 * creating each UI object and filling its references. MenuParts is the entry point; Ui, Button,
 * Goods and Element are helpers it calls to make a named child with a component, a clickable
 * image, a real-money crystals asset and one shop entry. The award window is made first because
 * the shop popup and the daily bonus window are both pointed at it. It is moved to the last
 * sibling at the end so it draws over them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SmartLocalization.Editor;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The main menu's shop popup, award popup and daily bonus, wired by hand (they lie
        /// outside the managers, which the scene's Fill gives placeholders).
        /// </summary>
        static partial void MenuParts(GameObject managers)
        {
            // Everything below hangs under MenuUI; the award window, the daily bonus blocker and
            // the daily bonus window start inactive through Ui's false argument.
            var ui = Go("MenuUI").transform;
            // Built first because the shop popup (_awardMainMenuWindow) and the daily bonus window
            // both get this same instance.
            var award = Ui<AwardMainMenuWindow>("AwardMainMenuWindow", ui, false);
            Set(award, "_iconAward", Ui<Image>("AwardIcon", award.transform));
            Set(award, "_countAward", Ui<Text>("AwardCount", award.transform));
            Set(award, "_sphereRectTransform", Ui<RectTransform>("Sphere", award.transform));
            Set(award, "_spotsRectTransform", Ui<RectTransform>("Spots", award.transform));

            // The shop: an entry of crystals and the first-launch offer with its countdown.
            var popup = managers.GetComponentInChildren<DogsChoiser>().DonatPopupMainMenuScript;
            // The popup already exists among the managers; false keeps its local position,
            // rotation and scale rather than its world ones when it moves under MenuUI.
            popup.transform.SetParent(ui, false);
            var image = Ui<RectTransform>("PopupImage", popup.transform);
            // The big crystals asset serves twice: as the popup's action item and as the second
            // shop entry, the only entry made with a timer.
            var offer = Goods("UI.Donat.Name.2", "crystals_big");
            Set(popup, "_awardMainMenuWindow", award);
            Set(popup, "_crystalSprite", Blank("crystal"));
            Set(popup, "_actionBuyableItem", offer);
            Set(popup, "_popupImage", image);
            Set(popup, "_closeButton", Button("CloseShop", popup.transform, popup.Hide).AddComponent<Animator>());
            // Both entries are children of PopupImage: small crystals without a timer, then the
            // offer with one.
            Set(popup, "_donatWindowElement", new[] { Element(image, Goods("UI.Donat.Name.1", "crystals_small"), false), Element(image, offer, true) });

            // The daily box, and its window of three boxes to open.
            var blocker = Ui<Image>("DailyBonusBlocker", ui, false);
            var window = Ui<DailyBonusMainMenuWindow>("DailyBonusWindow", ui, false);
            // Made with no action because the DailyBonusMainMenu component that the listener calls
            // is only added after the button exists.
            var bonus = Button("DailyBonus", ui, null).AddComponent<DailyBonusMainMenu>();
            bonus.GetComponent<Button>().onClick.AddListener(bonus.ShowDailyBonusMainMenuWindow);
            Set(bonus, "_dailyBonusBox", bonus.GetComponent<RectTransform>());
            Set(bonus, "_dailyBonusMainMenuWindow", window);
            Set(bonus, "_goldSprite", Blank("gold"));
            Set(bonus, "_crystalSprite", Blank("crystal"));
            // The TNT asset carries the fixed TntGuid, so the third award refers to the same item
            // on each build.
            var tnt = EngineHost.MakeAsset(() =>
            {
                var go = Go("TNT");
                go.AddComponent<TNTBehaviour>().icon = Blank("tnt");
                Set(go.AddComponent<GuidForObject>(), "guid", TntGuid);
                return go;
            }).GetComponent<TNTBehaviour>();
            // Three awards in this order: 100 gold, 10 crystals, then the TNT item.
            Set(bonus, "_awards", new List<DailyBonusMainMenuAward>
            {
                new DailyBonusMainMenuAward { Gold = 100 },
                new DailyBonusMainMenuAward { Crystals = 10 },
                new DailyBonusMainMenuAward { Item = tnt },
            });
            Set(window, "_bgBlocker", blocker);
            Set(window, "_awardMainMenuWindow", award);
            Set(window, "_closeButton", Button("CloseDailyBonus", window.transform, window.Hide));
            Set(window, "_doubleBonusButton", Button("DoubleBonusButton", window.transform, bonus.TryGetDoubleBonus));
            var boxes = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // box is declared inside the loop, so each listener passes its own box; a click on
                // Box1 calls BoxButtonClick with the Box1 object.
                var box = boxes[i] = Button("Box" + i, window.transform, null);
                box.GetComponent<Button>().onClick.AddListener(() => bonus.BoxButtonClick(box));
            }
            Set(window, "_boxs", boxes);
            // Later siblings draw on top in Unity UI, so moving the award window last keeps it
            // above the shop popup and daily bonus window that were placed after it.
            award.transform.SetAsLastSibling();
        }

        /// <summary>
        /// Makes a named UI child through UiGo and sets its active state, then returns the T the
        /// object already has or adds a new one.
        /// </summary>
        static T Ui<T>(string name, Transform parent, bool active = true) where T : Component
        {
            var go = UiGo(name, parent);
            go.SetActive(active);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>
        /// An Image with a Button added; a null action leaves the button with no listener, for
        /// callers that wire it once their own component exists.
        /// </summary>
        static GameObject Button(string name, Transform parent, UnityAction action)
        {
            var go = Ui<Image>(name, parent).gameObject;
            var button = go.AddComponent<Button>();
            if (action != null) button.onClick.AddListener(action);
            return go;
        }

        /// <summary>
        /// Crystals sold for money through the ASC product storeId.
        /// </summary>
        static CrystalsAsGoods Goods(string name, string storeId)
        {
            // MakeAsset yields a GameObject asset from which the CrystalsAsGoods component is
            // taken; name is stored as the localization key in Name, and the store id also names
            // the placeholder sprite.
            return EngineHost.MakeAsset(() =>
            {
                var go = Go(name);
                go.AddComponent<BuyAbleItem>().Currency = BuyAbleItem.CurrencyType.Real;
                go.AddComponent<GuidForObject>();
                var goods = go.AddComponent<CrystalsAsGoods>();
                goods.Name = name;
                goods.storeIDAsc = storeId;
                goods.sprite = Blank(storeId);
                return go;
            }).GetComponent<CrystalsAsGoods>();
        }

        static DonatWindowElement Element(Transform parent, AbstractItem item, bool timer)
        {
            // The entry is named after the item's storeID, and its click calls the entry's own
            // Buy.
            var element = Button("Element_" + item.storeID, parent, null).AddComponent<DonatWindowElement>();
            element.GetComponent<Button>().onClick.AddListener(element.Buy);
            element.item = item;
            element.icon = Ui<Image>("Icon", element.transform);
            element.icon_fitter = element.icon.gameObject.AddComponent<AspectRatioFitter>();
            element.lbl_name = Ui<Text>("Name", element.transform);
            element.lbl_name.gameObject.AddComponent<LocalizedText>();
            element.lbl_price = Ui<Text>("Price", element.transform);
            element.lbl_descr = Ui<Text>("Crystals", element.transform);
            // Only a timed entry gets an action timer text; the other leaves _actionTimer unset.
            if (timer) Set(element, "_actionTimer", Ui<Text>("ActionTimer", element.transform));
            return element;
        }
    }
}
