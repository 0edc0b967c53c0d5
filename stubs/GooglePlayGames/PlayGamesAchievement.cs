// Stand-in for GooglePlayGames.PlayGamesAchievement: one achievement as the service reports it.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesAchievement : IAchievement
    {
        public string id { get; set; }

        public bool completed { get; set; }
    }
}
