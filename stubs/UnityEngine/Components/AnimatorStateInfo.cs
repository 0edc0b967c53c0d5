// Stand-in for UnityEngine.AnimatorStateInfo: the Animator state a layer is in.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string m_Name;

        internal AnimatorStateInfo(string name)
        {
            m_Name = name;
        }

        public bool IsName(string name)
        {
            return m_Name == name;
        }
    }
}
