// Stand-in for Spine.Slot: a skeleton slot and the attachment it shows (null: nothing).
namespace Spine
{
    public class Slot
    {
        internal Slot(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }

        public Attachment Attachment { get; set; }
    }
}
