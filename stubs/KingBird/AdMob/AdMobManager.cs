// Stand-in for KingBird.AdMob.AdMobManager: rewarded videos that are ready once initialised and report the reward a frame later.
using System;
using StubsCommon;
using UnityEngine;

namespace KingBird.AdMob
{
    public class AdMobManager
    {
        static AdMobManager instance;
        bool initialized;

        static AdMobManager()
        {
            EngineHost.OnReset += () => instance = null;
        }

        public static AdMobManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AdMobManager();
                }
                return instance;
            }
        }

        public void Init(string appId, string unitId)
        {
            initialized = true;
        }

        public bool IsReady()
        {
            return initialized;
        }

        /// <summary>The video is watched to the end: onReward gets the reward.</summary>
        public void ShowRewardVideo(Action<string, double> onReward, Action<string> onError)
        {
            SdkAnswers.Later(() => onReward("Reward", 1));
        }
    }
}
