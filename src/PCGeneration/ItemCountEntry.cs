using System;

namespace PCGeneration
{
    /// <summary>
    /// How many of an item a pre-created location hides in its ground.
    /// </summary>
    [Serializable]
    public class ItemCountEntry
    {
        public LocationItemData item;
        public int count;
    }
}
