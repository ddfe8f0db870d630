namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Response message for the WLAN RX RSSI sub block.
    /// </summary>
    /// 
    public sealed class WlanRXRssiResponse : ResponseSubBlock
    {
        /// <summary>
        /// A raw value in steps of 0.125 dBm. For example, x = -520 means -65 dBm.
        /// </summary>
        short rssi;

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public WlanRXRssiResponse()
        {
        }

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="rssi"> Measured Receive Signal Strength Indicator [unit in dBm]</param>
        public WlanRXRssiResponse(short rssi)
        {
            // Chains to the parameterless base constructor, so Status and Info remain 0.
            this.RSSI = rssi;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status">Status.</param>
        /// <param name="info">Info.</param>
        public WlanRXRssiResponse(int status, int info)
            : base(status, info)
        {
        }

       /// <summary>
        /// Overriden <see cref="SubBlockType" /> property containing the subblock type for <see cref="WlanRXRssiResponse" />.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get
            {
                // A constant for this class, independent of the RSSI, Status or Info values.
                return SubBlockType.WlanRXRssiResponse;
            }
        }


        /// <summary>
        /// RSSI values in dBm.
        /// <para> Unit : dBm</para>
        /// <para> Interpreted value = 0.125 * x</para>
        /// <para> Available Range : [-128.00 : 127.875] dBm</para>
        /// <para> Resolution : 0.125 dBm/bit</para>
        /// </summary>
        public short RSSI
        {
            get { return this.rssi; }
            set { this.rssi = value; }
        }

    }

}
