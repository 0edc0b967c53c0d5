// Stand-in for KingBird.Ads.BannerPlacement: where a cross-promotion banner goes.
namespace KingBird.Ads
{
    public enum BannerPlacement
    {
        BannerSquareInApp,
        BannerFullScreenStatic
    }
}
