// Stand-in for UnityEngine.UI.VerticalLayoutGroup: stacks children vertically (no layout pass here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : UIBehaviour
    {
    }
}
