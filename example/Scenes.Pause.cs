/*
 * Gives the pause menu and the shared in-game controllers their objects. PauseClipEvents watches
 * the pause panel's Show animation and calls DisablePause when a backward, closing play ends. One
 * and Interface return the scene's existing component when one is found and otherwise build and
 * Fill it, so the scene parts may call them in any order and still share one instance. PauseParts
 * adds the controllers, the item panel and the interface, then wires the pause panel and its
 * buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The end of the pause's closing clip: fires PausePanel.DisablePause, as the clip's event does.
    /// </summary>
    public class PauseClipEvents : MonoBehaviour
    {
        /// <summary>
        /// Set while Show plays backwards and kept until that play stops, so DisablePause fires
        /// once per close.
        /// </summary>
        bool closing;

        void Update()
        {
            // Needs PausePanel.Instance with a clip named Show on its Animation; Unity's indexer
            // gives null for a missing clip.
            AnimationState show = PausePanel.Instance.anim["Show"];
            // A negative speed means Show is running in reverse, which is the panel closing.
            if (show.enabled && show.speed < 0f) closing = true;
            else if (closing && !show.enabled)
            {
                // Example: for frames 1 to 10 Show runs at speed -1 and closing turns true; at
                // frame 11 Show is no longer enabled, so the flag clears and DisablePause runs. A
                // forward Show never sets the flag, so opening calls nothing.
                closing = false;
                PausePanel.Instance.DisablePause();
            }
        }
    }

    public static partial class Scenes
    {
        /// <summary>
        /// The scene's one T (another part may have placed it), else a new one under parent.
        /// </summary>
        static T One<T>(Transform parent, bool active = true) where T : Component
        {
            // A found instance is returned as it is, without Fill or reparenting, even if its
            // parent or active state differ from the arguments.
            T found = Found<T>();
            if (found != null) return found;
            // The new object is named after the type, for example MoneyController.
            var go = Go(typeof(T).Name, parent, active);
            found = go.AddComponent<T>();
            // Fill runs only on objects made here.
            Fill(go);
            return found;
        }

        /// <summary>
        /// The scene's one interface, laid out by the first part that needs it: cameras (the main
        /// one blurs behind windows), panels, the background elements that windows and the pause
        /// hide (the stats and the stickers) and the trash parent.
        /// </summary>
        static InterfaceController Interface(GameObject ui)
        {
            // Looked up first, so later parts get the same interface and cameras.
            var ic = Found<InterfaceController>();
            if (ic != null) return ic;
            ic = UiGo("Interface", ui.transform).AddComponent<InterfaceController>();
            ic.mainCamera = Add<Camera>("MainCamera", ic.transform);
            ic.alertPopupCamera = Go("AlertPopupCamera", ic.transform, false);
            ic.popupCamera = Go("PopupCamera", ic.transform, false);
            ic.downPanel = Go("DownPanel", ic.transform);
            // Direct children of the StickersManager, which must already be in the scene; with
            // Stats in front they become the background elements.
            var stickers = Found<StickersManager>().transform.Cast<Transform>().Select(t => t.gameObject);
            ic.backGroundElements = new[] { Go("Stats", ic.transform) }.Concat(stickers).ToArray();
            ic.trashUITransform = Go("Trash", ic.transform).transform;
            Fill(ic.gameObject);
            // The main camera's BlurEffect is added here; the shop popup looks it up on
            // ic.mainCamera, so Interface must run before that.
            Wired.Add(ic.mainCamera.gameObject.AddComponent<BlurEffect>());
            return ic;
        }

        static partial void PauseParts(GameObject controllers, GameObject ui)
        {
            // ApplicationController and PushNotifyController are added outright, unlike the Need
            // and One calls around them.
            controllers.AddComponent<ApplicationController>();
            Need<BackButtonBehaviour>(controllers);
            Need<MultipleTrigger>(controllers);
            controllers.AddComponent<PushNotifyController>();
            One<AutoEatController>(controllers.transform);
            One<MoneyController>(controllers.transform);
            One<CrystalController>(controllers.transform);
            One<EnergyController>(controllers.transform);
            One<VegetableAutoSleepController>(controllers.transform);
            One<LocationChoiseWindow>(ui.transform, false);
            One<TouchBehaviour>(ui.transform);
            var items = One<InventoryItemsController>(controllers.transform);
            // The item panel, bag panel and bag screen are built only when the controller has no
            // item panel yet, so an inventory another part already set up keeps its own.
            if (items.itemPanelController == null)
            {
                items.itemPanelController = Go("ItemPanel", ui.transform).AddComponent<ItemPanelController>();
                items.itemPanelController.bagPanel = Go("BagPanel", ui.transform, false).AddComponent<NewBagPanel>();
                Add<Image>("BagScreen", ui.transform).gameObject.AddComponent<BagScreenClickhandler>();
                Fill(items.gameObject);
                Fill(items.itemPanelController.bagPanel.gameObject);
            }

            // Called for its side effect: the interface must exist before the pause panel is
            // wired.
            Interface(ui);

            // The pause menu and its button.
            var pauseButton = UiGo("PauseButton", ui.transform).AddComponent<PauseButtonController>();
            pauseButton.gameObject.AddComponent<Button>().onClick.AddListener(pauseButton.OnClick);
            // PausePanel must already be a child of ui carrying a PausePanel component.
            var go = ui.transform.Find("PausePanel").gameObject;
            var pause = go.GetComponent<PausePanel>();
            pause.anim = go.AddComponent<Animation>();
            // Sits on the same object as the Animation that pause.anim holds, which is the one it
            // watches.
            go.AddComponent<PauseClipEvents>();
            pause.ui = go.AddComponent<CanvasGroup>();
            pause.pauseButton = pauseButton;
            pause.buttonPause = Go("PauseIcon", pauseButton.transform);
            // The pause icon starts shown and the unpause icon hidden.
            pause.ButtonUnpause = Go("UnpauseIcon", pauseButton.transform, false);
            pause.pauseGO = Go("Pause", go.transform);
            // A second PauseButtonController inside Pause; each button's click goes to its own
            // controller's OnClick.
            pause.unpauseButton = Go("UnpauseButton", pause.pauseGO.transform).AddComponent<PauseButtonController>();
            pause.unpauseButton.gameObject.AddComponent<Button>().onClick.AddListener(pause.unpauseButton.OnClick);
            pause.touch = Go("Touch", go.transform, false);
            // The touch area starts inactive, and its drag handler is pointed at the main pause
            // button.
            var drag = pause.touch.AddComponent<PauseTouchBehaviour>();
            drag.button = pauseButton;
            pause.pauseGO.AddComponent<PauseTouchHandler>();
            // Both logout fields get the same LogoutButton.
            pause.logoutButton = pause.logOutButton = Go("LogoutButton", pause.pauseGO.transform).AddComponent<LogoutButton>();
            Fill(go);
            Fill(pauseButton.gameObject);
        }
    }
}
