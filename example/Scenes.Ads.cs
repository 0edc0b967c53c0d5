using SmartLocalization.Editor;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// A rewarded-ad button of the location for any ad source (the screens that show ROLL and
        /// ENERGY ads are not here) and the cross-promotion banner with its close and bone tabs.
        /// </summary>
        static partial void AdParts(GameObject controllers, GameObject ui)
        {
            Go("AdButton", ui.transform).AddComponent<AdButton>();
            var banner = Go("Banner", ui.transform).AddComponent<BannerButton>();
            Set(banner, "_bannerContainer", Go("BannerContainer", banner.transform));
            Set(banner, "_boneContainer", UiGo("BoneContainer", banner.transform));
            Fill(banner.gameObject);
            // The crystal balance and the window system DonatPopup's free-crystals mode opens in.
            Need<CrystalController>(controllers);
            Interface(ui);
            Need<AutoEatController>(controllers);
            Need<VegetableAutoSleepController>(controllers);
            Need<MultipleTrigger>(controllers);
        }
    }

    /// <summary>
    /// Shows a rewarded ad of one source if the ad controller allows it and prints the answer.
    /// </summary>
    public class AdButton : MonoBehaviour
    {
        public void Show(InGameAdController.AD_SOURCES source)
        {
            if (!InGameAdController.CanShowAD(source))
            {
                Debug.Log("Ad " + source + " refused: " + (int)InGameAdController.GetLeftTime(source) + " s left");
                return;
            }
            InGameAdController.ShowAd(watched => Debug.Log("Ad " + source + " watched: " + watched), source);
        }
    }
}
