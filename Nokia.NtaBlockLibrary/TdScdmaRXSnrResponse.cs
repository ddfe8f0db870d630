using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Response message to be received from RF chipset Tx side, TDSCDMA modem measures the received power level
    /// </summary>
    public sealed class TdScdmaRXSnrResponse:ResponseSubBlockData
    {
        private short snr;
        private short iqDifference;

        /// <summary>
        /// For XML Serialization only
        /// </summary>
        public TdScdmaRXSnrResponse()
        {
        }

        /// <summary>
        /// Calls the parameterless base constructor, so status and info are not set here.
        /// </summary>
        public TdScdmaRXSnrResponse(short snr, short iqDifference)
        {
            SNR = snr;
            IqDifference = iqDifference;
        }

        /// <summary>
        /// Constructor status and info only
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public TdScdmaRXSnrResponse(int status, int info)
            :base(status,info)
        {
            
        }

        ///<summary>
        /// Overriden parent methods
        ///</summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXSnrResponse; }
        }

        /// <summary>
        /// Both values are signed 16-bit and are stored without scaling or range checks.
        /// </summary>
        public short SNR
        {
            get { return snr; }
            set { snr = value; }
        }

        public short IqDifference
        {
            get { return iqDifference; }
            set { iqDifference = value; }
        }
    }
}
