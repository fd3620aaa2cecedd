namespace RaltaLia.DORVEFEN_10
{
    /// <summary>
    /// LockObj Class
    /// </summary>
    public class LockObj
    {
        /// <summary>
        /// Name of the lock object
        /// </summary>
        public string name;

        /// <summary>
        /// Initialize a new LockObj.
        /// </summary>
        public LockObj(string name)
        {
            // The name only labels the lock; threads synchronize on this object itself.
            this.name = name;
        }
    }
}
