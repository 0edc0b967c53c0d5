// Stand-in for GooglePlayGames.PlayGamesLocalUser: the player signed in to Play Games.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        readonly PlayGamesPlatform platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        public bool authenticated { get; internal set; }
    }
}
