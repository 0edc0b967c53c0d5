// Stand-in for UnityEngine.SocialPlatforms.IAchievement: one achievement's progress on the service.
namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; set; }

        bool completed { get; }
    }
}
