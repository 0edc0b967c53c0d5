// Stand-in for UnityEngine.TextMesh: text drawn in the world.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}
