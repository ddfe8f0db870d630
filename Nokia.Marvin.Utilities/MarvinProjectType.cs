namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// Marvin project type declaration
    /// </summary>
    public enum MarvinProjectType
    {
        /// <summary>
        /// A project of no known type
        /// </summary>
        Default,

        /// <summary>
        /// A Marvin core project
        /// </summary>
        Core,

        /// <summary>
        /// An instrument or device driver project
        /// </summary>
        Drivers,

        /// <summary>
        /// A user interface project
        /// </summary>
        UI
    }
}
