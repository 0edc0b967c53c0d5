// Stand-in for KingBird.Ads.BannerStoreData: the store page a banner advertises.
namespace KingBird.Ads
{
    public class BannerStoreData
    {
        public string storeUrl;
    }
}
