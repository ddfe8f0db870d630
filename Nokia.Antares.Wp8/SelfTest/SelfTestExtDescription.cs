namespace Nokia.Antares.Wp8.SelfTest
{
    /// <summary>
    /// Class for Self-test test suite description
    /// </summary>
    public class SelfTestExtDescription
    {
        /// <summary>
        /// Gets the test suite Id
        /// </summary>
        public int Id { get; internal set; }

        /// <summary>
        /// Gets the test suite Name
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets the test suite friendly name
        /// </summary>
        public string FriendlyName { get; internal set; }

        /// <summary>
        /// Gets the test suite Description
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Gets the test suite method description
        /// </summary>
        public string MethodDescription { get; internal set; }

        /// <summary>
        /// Gets the test suite detailed data description
        /// </summary>
        public string DetailedDataDescription { get; internal set; }
    }
}
