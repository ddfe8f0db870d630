namespace Nokia.Antares.Wp8.SelfTest
{
    /// <summary>
    /// Class for Self-test test suite
    /// </summary>
    public class SelfTest
    {
        /// <summary>
        /// Gets or sets the test suite Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the test suite Name
        /// </summary>
        public string Name { get; set; }
    }
}
