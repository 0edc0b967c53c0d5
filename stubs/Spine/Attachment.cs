// Stand-in for Spine.Attachment: an image attached to a slot, known by name.
namespace Spine
{
    public class Attachment
    {
        public Attachment(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
