namespace Nokia.Antares.Wp8.SelfTest
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class representing self-test detailed data
    /// </summary>
    public class SelfTestExtData
    {
        /// <summary>
        /// Gets detailed data description string value
        /// </summary>
        public string DataString { get; internal set; }

        /// <summary>
        /// Gets detailed data test values
        /// </summary>
        public List<Array> DataValues { get; internal set; }
    }

}
