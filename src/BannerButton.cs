/*
 * Drives an in-app cross-promotion banner from the KingBird ads SDK. RefreshBanner polls the SDK
 * every three seconds until it delivers banner data, which supplies the icon and the store link
 * that Click opens. The close and bone buttons animate between the full banner and a small bone
 * tab, and the chosen state is saved in PlayerPrefs. ShowFullScreenBanner separately waits for a
 * full-screen placement and the main menu before showing it.
 */
using DG.Tweening;
using KingBird.Ads;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BannerButton : MonoBehaviour
{
    private const string BANNER_IS_CLOSED = "banner_is_closed";
    private const float BANNER_REFRESH_COOLDOWN = 3f;

    [SerializeField] private GameObject _bannerContainer;
    [SerializeField] private GameObject _privacyContainer;
    [SerializeField] private GameObject _boneContainer;
    [SerializeField] private GameObject _closeButton;
    [SerializeField] private Image _iconImage;

    private bool _isInit;
    private BannerClientData _bannerInfo;
    private string _apiKey = "BANNER_API_KEY_PLACEHOLDER";

    private void Start()
    {
        // The object starts deactivated, with no banner data loaded yet.
        _isInit = false;
        gameObject.SetActive(false);
    }

    public void Click()
    {
        KingBirdAds.SendClick(BannerPlacement.BannerSquareInApp, 0);

        // The click is reported on every platform, but the store page opens only on Android, iOS
        // and WebGL.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Application.OpenURL(_bannerInfo.storeData.storeUrl);
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL(_bannerInfo.storeData.storeUrl);
                break;
            case RuntimePlatform.WebGLPlayer:
                Application.OpenURL(_bannerInfo.storeData.storeUrl);
                break;
        }
    }

    public void CloseButtonClick()
    {
        _boneContainer.SetActive(true);

        // The steps run one after another: the banner shrinks in 0.5 s, then the close button in
        // 0.2 s, then the bone tab slides to x = -175 over 0.7 s, for 1.4 s in all.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(_bannerContainer.transform.DOScale(Vector3.zero, 0.5f))
                    .Append(_closeButton.transform.DOScale(Vector3.zero, 0.2f))
                    .Append(_boneContainer.GetComponent<RectTransform>().DOAnchorPosX(-175f, 0.7f));
        sequence.Play();

        SetBannerStatus(true);
    }

    public void BoneButtonClick()
    {
        Sequence sequence = DOTween.Sequence();
        // Reverses the close animation in 0.7 s (0.35 + 0.1 + 0.25); the bone tab is deactivated
        // only once the banner has finished growing back.
        sequence.Append(_boneContainer.GetComponent<RectTransform>().DOAnchorPosX(0f, 0.35f))
            .Append(_closeButton.transform.DOScale(Vector3.one, 0.1f))
            .Append(_bannerContainer.transform.DOScale(Vector3.one, 0.25f).OnComplete(HideBoneContainer));
        sequence.Play();

        SetBannerStatus(false);
    }

    private void HideBoneContainer()
    {
        _boneContainer.SetActive(false);
    }

    private bool GetBannerStatus()
    {
        // A missing key counts as open; a stored 1 means closed, and any other value means open.
        if (PlayerPrefs.HasKey(BANNER_IS_CLOSED))
            return PlayerPrefs.GetInt(BANNER_IS_CLOSED) == 1;

        return false;
    }

    private void SetBannerStatus(bool status)
    {
        PlayerPrefs.SetInt(BANNER_IS_CLOSED, status ? 1 : 0);
        PlayerPrefs.Save();
    }

    private IEnumerator RefreshBanner()
    {
        // _isInit becomes true only in the SDK callback, so the loop keeps asking every
        // BANNER_REFRESH_COOLDOWN seconds until a Finished result arrives.
        while (!_isInit)
        {
            if (KingBirdAds.IsReady(BannerPlacement.BannerSquareInApp))
            {
                KingBirdAds.Show(BannerPlacement.BannerSquareInApp, new AdsShowOptions()
                                                                    .SetShowOptionsType(AdsShowOptionsType.OnlyInfo)
                                                                    .OnComplete((AdsShowResult result) =>
                                                                    {
                                                                        if (result.ResultType == AdsShowResultType.Finished)
                                                                        {
                                                                            _bannerInfo = result.BannerData;
                                                                            // The sprite covers the whole texture, pivoted at
                                                                            // its centre, at 100 pixels per unit.
                                                                            _iconImage.sprite = Sprite.Create(_bannerInfo.GetTexture2D(), 
                                                                                                            new Rect(0f, 0f, _bannerInfo.GetTexture2D().width, 
                                                                                                                            _bannerInfo.GetTexture2D().height), 
                                                                                                                            new Vector2(.5f, .5f), 100f);
                                                                            _isInit = true;
                                                                        }
                                                                    }));
            }
            yield return new WaitForSeconds(BANNER_REFRESH_COOLDOWN);
        }
    }

    private IEnumerator ShowFullScreenBanner()
    {
        // Checks every three seconds until the placement is ready and the main menu window is
        // enabled, then waits 1.5 s more before showing.
        while (!KingBirdAds.IsReady(BannerPlacement.BannerFullScreenStatic) || !Singleton<MainMenuWindow>.Instance.enabled)
            yield return new WaitForSeconds(3f);

        yield return new WaitForSeconds(1.5f);

        KingBirdAds.Show(BannerPlacement.BannerFullScreenStatic, new AdsShowOptions().SetShowOptionsType(AdsShowOptionsType.FullScreenWithWait));
    }
}
