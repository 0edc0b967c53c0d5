// Stand-in for KingBird.Ads.AdsShowOptionsType: fetch the banner's data only, or show it full screen.
namespace KingBird.Ads
{
    public enum AdsShowOptionsType
    {
        OnlyInfo,
        FullScreenWithWait
    }
}
