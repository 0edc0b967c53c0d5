// Stand-in for GooglePlayGames.PlayGamesLocalUser: the player signed in to Play Games.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
    }
}
