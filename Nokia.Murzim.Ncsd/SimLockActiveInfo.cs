using System;

namespace Nokia.Murzim.Ncsd
{
    /// <summary>
    /// Contains information about the SIM lock state
    /// </summary>
    public class SimLockActiveInfo
    {
        public SimLockActiveInfo()
        {
            SimLockActive = false;
            // Starts as an empty array rather than null, so callers can read Length before any
            // configuration data is assigned.
            ConfigData    = new byte[0];
        }

        /// <summary>
        /// Defines if the SIM lock is active or not
        /// </summary>
        public bool   SimLockActive {internal set; get; }

        /// <summary>
        /// Defines the SIM lock code configuration data
        /// </summary>
        public Byte[] ConfigData    {internal set; get; }
    }
}
