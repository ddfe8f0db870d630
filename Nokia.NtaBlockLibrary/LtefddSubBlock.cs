/*
 * Abstract base for LTE FDD request sub-blocks that holds a band and a channel string. It limits
 * the band to values below 32 and adds both values to binary serialization. GetObjectData writes
 * them after the base data under the keys "rfBand" and "channel". The protected serialization
 * constructor reads the same keys back, so subclasses inherit both directions.
 */
using System;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
using System.Windows.Forms.Design;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public abstract class LtefddSubBlock : SubBlock, ISerializable
    {
        #region Fields
        [NonSerialized]
        private LteBand rfBand;
        private string channel;
        #endregion

        #region Consturctors
        public LtefddSubBlock()
        {
        }

        public LtefddSubBlock(LteBand rfBand, string channel)
        {
            
            // Setting the band through the property runs the range check below, so an out-of-range
            // band makes this constructor throw.
            this.RFBand = rfBand;
            this.Channel = channel;
        }
        #endregion

        #region Properties
        [Description("Band")]
        [PropertyOrder(1)]
        public LteBand RFBand
        {
            get { return rfBand; }
            set 
            {
                // The band is cast to ushort and must be below 32. For example, 31 is stored,
                // while 32 throws NotSupportedException and leaves the old value.
                if ((ushort)value < 32)
                {
                    rfBand = value;
                }
                else
                {
                    throw new NotSupportedException("For LTE FDD, the band needs to be from BAND1 to Band 31.");
                }
            }
        }

        [Description("LTE FDD Channel\r\n\nband_I:   1\r\nband_II:  2\r\nband_III: 3\r\n")]
        [PropertyOrder(2)]
        public string Channel
        {
            get { return channel; }
            set { channel = value; }
        }
        #endregion

        #region Serialization
        public new void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("rfBand", this.rfBand);
            info.AddValue("channel", this.channel);
        }

        protected LtefddSubBlock(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Assigns the field directly, so a deserialized band skips the setter's range check.
            this.rfBand = (LteBand)info.GetValue("rfBand", typeof(LteBand));
            this.channel = info.GetString("channel");
        }
        #endregion
    }
}
