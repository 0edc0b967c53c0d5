// Stand-in for Spine.Attachment: an image attached to a slot.
namespace Spine
{
    public class Attachment
    {
    }
}
