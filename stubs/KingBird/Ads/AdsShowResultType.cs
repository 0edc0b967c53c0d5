// Stand-in for KingBird.Ads.AdsShowResultType: how a show ended.
namespace KingBird.Ads
{
    public enum AdsShowResultType
    {
        Finished
    }
}
