using System;

namespace Extensions
{
    /// <summary>
    /// A pair of ints, e.g. the lower and upper border of a random range.
    /// </summary>
    [Serializable]
    public struct IVector2
    {
        public int x;
        public int y;
    }
}
