/*
 * Response sub-block that carries one signed RSSI reading for an LTE band and channel. Band and
 * channel go to the LteResponseSubBlock base, and the reading is kept here.
 */
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Nokia.NtaBlockLibrary
{
    public sealed class LtefddRXRssiResponse : LteResponseSubBlock
    {
        #region Fields
        
        private short rssi_value;
        #endregion

        #region Constructors
        public LtefddRXRssiResponse()
        {
        }

        public LtefddRXRssiResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// The channel is taken as a ushort and passed to the base constructor as a number, not a
        /// string. The reading goes through its plain setter.
        /// </summary>
        public LtefddRXRssiResponse(LteBand band, ushort lteChannel,  short rssi_value):base(band,  lteChannel)
        {
            this.Rssi_Value = rssi_value;
        }

        #endregion
        #region Properties
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LtefddRXRssiResponse;
            }
        }

        public short Rssi_Value
        {
            get { return rssi_value; }
            set { rssi_value = value; }
        }

       
        #endregion

    }
}
