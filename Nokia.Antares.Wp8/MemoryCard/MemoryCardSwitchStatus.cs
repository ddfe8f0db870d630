namespace Nokia.Antares.Wp8.MemoryCard
{
    /// <summary>
    /// Status of the switch of the Memory Card slot that can wake up NTA program. 
    /// </summary>
    public enum MemoryCardSwitchStatus
    {
        /// <summary>
        /// The cover of the slot is closed.
        /// </summary> 
        Closed,

        /// <summary>
        /// The cover of the slot is open.
        /// </summary>
        Open,

        /// <summary>
        /// The switch is set.
        /// </summary>
        Set,

        /// <summary>
        /// The switch is not set.
        /// </summary>
        NotSet
    }
}
