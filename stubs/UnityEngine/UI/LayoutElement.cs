// Stand-in for UnityEngine.UI.LayoutElement: a layout child's size settings.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
    }
}
