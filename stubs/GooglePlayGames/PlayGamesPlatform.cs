// Stand-in for GooglePlayGames.PlayGamesPlatform: the Play Games sign-in and achievements service, answering on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using StubsCommon;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        static readonly List<string> unlocked = new List<string>();
        static readonly List<string> listed = new List<string>();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        static PlayGamesPlatform()
        {
            EngineHost.OnReset += () =>
            {
                unlocked.Clear();
                listed.Clear();
                if (instance != null)
                {
                    instance.SignOut();
                }
            };
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>For tests: the achievement ids unlocked on the service, in order.</summary>
        public static IReadOnlyList<string> UnlockedAchievements
        {
            get { return unlocked; }
        }

        /// <summary>For the host: the game's achievements as set up on the service, listed whether unlocked or not.</summary>
        public static void ListAchievements(IEnumerable<string> ids)
        {
            listed.AddRange(ids.Where(id => !listed.Contains(id)));
        }

        /// <summary>Makes Play Games the platform behind Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void Authenticate(Action<bool> callback)
        {
            Authenticate(callback, false);
        }

        /// <summary>Signs the player in and calls back true.</summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            SdkAnswers.Later(() =>
            {
                user.authenticated = true;
                callback?.Invoke(true);
            });
        }

        /// <summary>Unlocks the achievement (recorded once); the service calls back true.</summary>
        public void UnlockAchievement(string achievementID, Action<bool> callback)
        {
            if (!unlocked.Contains(achievementID))
            {
                unlocked.Add(achievementID);
            }
            SdkAnswers.Later(() => callback?.Invoke(true));
        }

        /// <summary>Answers the game's achievements, as the service lists them: the listed and the unlocked ones, with their state.</summary>
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            IAchievement[] achievements = listed.Union(unlocked).Select(id => (IAchievement)new PlayGamesAchievement { id = id, completed = unlocked.Contains(id) }).ToArray();
            SdkAnswers.Later(() => callback(achievements));
        }

        /// <summary>The service's own achievements screen: the stand-in notes it in the log.</summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games: achievements screen shown, unlocked: " + string.Join(", ", unlocked));
        }

        public void SignOut()
        {
            user.authenticated = false;
        }
    }
}
