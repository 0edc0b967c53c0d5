// Stand-in for KingBird.Ads.AdsShowResult: the outcome of a show and the banner shown.
namespace KingBird.Ads
{
    public class AdsShowResult
    {
        public AdsShowResult(AdsShowResultType resultType, BannerClientData bannerData)
        {
            ResultType = resultType;
            BannerData = bannerData;
        }

        public AdsShowResultType ResultType { get; private set; }

        public BannerClientData BannerData { get; private set; }
    }
}
