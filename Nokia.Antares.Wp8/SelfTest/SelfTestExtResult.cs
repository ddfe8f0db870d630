namespace Nokia.Antares.Wp8.SelfTest
{
    using System.Collections.Generic;

    /// <summary>
    /// Class representing extended self-test result
    /// </summary>
    public class SelfTestExtResult
    {
        /// <summary>
        /// Gets selft-test result
        /// </summary>
        public SelfTestResultCode Result { get; internal set; }

        /// <summary>
        /// Gets extended self-test result data list
        /// </summary>
        public List<SelfTestExtData> ExtResultData { get; internal set; }
    }
}
