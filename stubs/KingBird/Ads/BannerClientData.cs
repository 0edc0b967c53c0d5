// Stand-in for KingBird.Ads.BannerClientData: a banner's picture (blank here) and store page.
using UnityEngine;

namespace KingBird.Ads
{
    public class BannerClientData
    {
        readonly Texture2D texture = new Texture2D(256, 256);

        public BannerStoreData storeData = new BannerStoreData { storeUrl = "https://play.google.com/store/apps/details?id=com.kingbird.banner" };

        public Texture2D GetTexture2D()
        {
            return texture;
        }
    }
}
