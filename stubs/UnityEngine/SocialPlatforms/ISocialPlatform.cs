// Stand-in for UnityEngine.SocialPlatforms.ISocialPlatform: a sign-in and achievements service.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void LoadAchievements(Action<IAchievement[]> callback);

        void ShowAchievementsUI();
    }
}
