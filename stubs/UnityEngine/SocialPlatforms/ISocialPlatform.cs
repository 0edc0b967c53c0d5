// Stand-in for UnityEngine.SocialPlatforms.ISocialPlatform: a sign-in and achievements service.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void Authenticate(ILocalUser user, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void LoadAchievements(Action<IAchievement[]> callback);

        void ShowAchievementsUI();
    }
}
