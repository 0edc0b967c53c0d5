// Stand-in for KingBird.Ads.AdsShowOptions: how to show a banner and whom to tell when it ends.
using System;

namespace KingBird.Ads
{
    public class AdsShowOptions
    {
        internal AdsShowOptionsType type;
        internal Action<AdsShowResult> complete;

        public AdsShowOptions SetShowOptionsType(AdsShowOptionsType type)
        {
            this.type = type;
            return this;
        }

        public AdsShowOptions OnComplete(Action<AdsShowResult> complete)
        {
            this.complete = complete;
            return this;
        }
    }
}
