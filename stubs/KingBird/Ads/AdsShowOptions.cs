// Stand-in for KingBird.Ads.AdsShowOptions: how to show a banner and whom to tell when it ends.
using System;

namespace KingBird.Ads
{
    public class AdsShowOptions
    {
        internal Action<AdsShowResult> complete;

        public AdsShowOptions SetShowOptionsType(AdsShowOptionsType type)
        {
            return this;
        }

        public AdsShowOptions OnComplete(Action<AdsShowResult> complete)
        {
            this.complete = complete;
            return this;
        }
    }
}
