namespace Assets.Scripts.DB
{
    /// <summary>
    /// A record of the game's database: Id is given by DBController when the record is first added;
    /// level is the location the record belongs to.
    /// </summary>
    public abstract class DBData
    {
        public int Id;
        public int level;

        /// <summary>
        /// True when other stands for the same stored record, so adding it replaces this one.
        /// </summary>
        public virtual bool IsSameRecord(DBData other)
        {
            return Id != 0 && Id == other.Id;
        }
    }
}
