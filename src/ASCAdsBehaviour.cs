/// <summary>
/// The ASC SDK's ads: banners, interstitials, rewarded videos (shown through ASCSDKManager, the
/// answer going to InGameAdController.OnFinish), the gift bag and the player's info. The SDK
/// itself is set up by Purchaser.
/// </summary>
public class ASCAdsBehaviour : IADSBehaviour
{
    public void PreInit()
    {
        // Nothing to prepare: Purchaser.InitializePurchasing starts the SDK.
    }

    public void Init()
    {
        // Nothing to start: Purchaser.InitializePurchasing starts the SDK.
    }

    public bool ShowAD()
    {
        ASCSDKManager.Instance.ShowVideo(delegate(bool watched)
        {
            InGameAdController.OnFinish(watched);
        });
        return true;
    }

    public bool isReady()
    {
        return IsReadyVideo();
    }

    public bool IsShowing()
    {
        return ASCSDKManager.Instance.IsVideoShowing;
    }

    public void ShowBanner()
    {
        ASCSDKInterface.Instance.ShowBanner();
    }

    public void HideBanner()
    {
        ASCSDKInterface.Instance.HideBanner();
    }

    public void ShowInters()
    {
        ASCSDKInterface.Instance.ShowInters();
    }

    public void ShowVideo()
    {
        ASCSDKInterface.Instance.ShowVideo();
    }

    public bool IsReadyVideo()
    {
        return ASCSDKInterface.Instance.IsReadyVideo();
    }

    public void GiftBag()
    {
        ASCSDKInterface.Instance.GiftBag();
    }

    public void SendUserInfo()
    {
        ASCSDKInterface.Instance.SendUserInfo();
    }
}
