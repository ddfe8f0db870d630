using System;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel;                       // requierd for TypeConverter usage

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// A SubBlock that has all the basic configuration fields.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public abstract class LteSubBlock : SubBlock, ISerializable
    {
        /// <summary>
        /// Because the class implements ISerializable, this attribute does not drop the band.
        /// GetObjectData writes it explicitly under "rfBand".
        /// </summary>
        [NonSerializedAttribute()]
        LteBand rfBand;

        /// <summary>
        /// Kept as a string, so no numeric range is enforced on the channel here.
        /// </summary>
        string channel;

        /// <summary>
        /// Constructor using default values.
        /// </summary>
        public LteSubBlock()
        {
        }

        /// <summary>
        /// Constructor using RF band and channel.
        /// </summary>
        /// <param name="rfBand">RF band.</param>
        /// <param name="channel">Channel number.</param>
        public LteSubBlock(LteBand rfBand, string channel)
        {
            this.RFBand = rfBand;
            // Any exception raised while setting Channel reaches the caller as a plain Exception
            // with the message "invalid channel" and the original as InnerException. A handler for
            // the specific exception type will not catch it.
            try
            {
                this.Channel = channel;
            }
            catch (Exception e)
            {
                throw new System.Exception("invalid channel", e);
            }
        }

        /// <summary>
        /// Band is ordered before channel in the property grid here, unlike LteResponseSubBlock.
        /// </summary>
        [PropertyOrder(1)]
        [Description("Band")]
        public LteBand RFBand
        {
            get { return this.rfBand; }
            set { this.rfBand = value; }
        }

        [PropertyOrder(2)]
        [Description("LTE Channel" +
            "\r\n" +
            "\nband_I:   1" +
            "\r\nband_II:  2" +
            "\r\nband_III: 3" +
            "\r\n")]
        public string Channel
        {
            get { return this.channel; }
            set { this.channel = value; }
        }

        #region ISerializable Members
        /// <summary>
        /// <para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para>
        /// </summary>
        /// <param name="info"><para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para></param>
        /// <param name="context"><para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base state is written first, mirroring the order in which the serialization
            // constructor restores it.
            base.GetObjectData(info, context);

            // These key names must match the ones read in the serialization constructor. The band
            // is stored boxed as its enum type and cast back there.
            info.AddValue("rfBand", this.rfBand);
            info.AddValue("channel", this.channel);
        }

        //the secondary constructor
        // information is used from the serialized object
        /// <summary>
        /// Secondary constructor to reconstruct the serialized object.
        /// </summary>
        /// <param name="info"><para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para></param>
        /// <param name="context"><para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para></param>
        protected LteSubBlock(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.rfBand = (LteBand) info.GetValue("rfBand", typeof(LteBand));
            this.channel = info.GetString("channel");
        }
        #endregion
    }
}
