// Stand-in for Spine.Animation: a skeleton animation's name and length.
namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }

        public float Duration { get; private set; }
    }
}
