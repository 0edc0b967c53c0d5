// Stand-in for KingBird.Ads.KingBirdAds: a cross-promotion service that always has a banner ready and reports it finished a frame later.
using StubsCommon;
using UnityEngine;

namespace KingBird.Ads
{
    public static class KingBirdAds
    {
        public static bool IsReady(BannerPlacement placement)
        {
            return true;
        }

        public static void Show(BannerPlacement placement, AdsShowOptions options)
        {
            SdkAnswers.Later(() =>
            {
                if (options.complete != null)
                {
                    options.complete(new AdsShowResult(AdsShowResultType.Finished, new BannerClientData()));
                }
            });
        }

        public static void SendClick(BannerPlacement placement, int index)
        {
        }
    }
}
