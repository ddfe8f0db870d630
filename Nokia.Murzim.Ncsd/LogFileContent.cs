using System;

namespace Nokia.Murzim.Ncsd
{
    /// <summary>
    /// Class containing the information about the log file content
    /// </summary>
    public class LogFileContent
    {
        /// <summary>
        /// Log content
        /// </summary>
        public String Log      { internal set; get; }

        /// <summary>
        /// Remaining bytes to be read
        /// </summary>
        public Int32  ReadSize { internal set; get; }


        /// <summary>
        /// Log stays null and ReadSize zero until code in this assembly sets them through the
        /// internal setters.
        /// </summary>
        public LogFileContent()
        {
        }
    }
}
