using System;

namespace Extensions
{
    /// <summary>
    /// The random borders of a DinoData's place; nothing here reads them, so it holds no fields.
    /// </summary>
    [Serializable]
    public struct IVector2
    {
    }
}
