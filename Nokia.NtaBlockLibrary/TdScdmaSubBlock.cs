/*
 * Base class that gives TD-SCDMA sub-blocks a band, a channel string and an RF signal path, with
 * property-grid ordering and custom binary serialization. Derived requests pass band and channel
 * to one of the protected constructors, either as an enum or as text that is converted first.
 * GetObjectData and the deserialization constructor write and read the same three named values, so
 * both must change together.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// A foundation class for TDSCDMA RF blocks.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Serializable]
    public abstract class TdScdmaSubBlock : SubBlock, ISerializable
    {
        #region private fields
        /// <summary>
        /// Marked NonSerialized, but it is still stored because GetObjectData adds it by hand under
        /// the key rfBand.
        /// </summary>
        [NonSerialized]
        TdScdmaBand rfBand;
        /// <summary>
        /// Kept as text rather than a number; no parsing or range check happens here.
        /// </summary>
        string channel;
        #endregion

        #region constructors
        public TdScdmaSubBlock()
        {
        }

        /// <summary>
        /// Instantiate a TdScdmaSubBlock
        /// </summary>
        /// <param name="rfBand"></param>
        /// <param name="channel"></param>
        protected TdScdmaSubBlock(TdScdmaBand rfBand, string channel)
        {
            // Any failure while setting band or channel, of any exception type, is rethrown as a
            // plain Exception that carries the original as its inner exception.
            try
            {
                RFBand = rfBand;
                Channel = channel;
            }
            catch (Exception e)
            {
                throw new Exception("TdScdmaSubBlock channel setting exception", e);
            }
        }

        /// <summary>
        /// Instantiate a TdScdmaSubBlock
        /// </summary>
        /// <param name="strRFBand"></param>
        /// <param name="channel"></param>
        protected TdScdmaSubBlock(string strRFBand, string channel)
        {
            try
            {
                // Only an ArgumentException from the conversion becomes an NtaBlockException; any
                // other exception type passes up unwrapped.
                RFBand = StringConversions.ConvertToTdScdmaBand(strRFBand);
            }
            catch(ArgumentException e)
            {
                throw new NtaBlockException("String conversion failure", e);
            }

            try
            {
                Channel = channel;
            }
            catch (Exception e)
            {
                throw new Exception("TdScdmaSubBlock channel setting exception", e);
            }
        }
        #endregion

        /// <summary>
        /// Band
        /// </summary>
        [PropertyOrder(1)]
        [Description("Band\r\n\n0: Band I\r\n1: Band II\r\n2: Band III\r\n3: Band IV\r\n4: Band V\r\n5: Band VI")]
        public TdScdmaBand RFBand
        {
            get { return rfBand; }
            set { rfBand = value; }
        }

        /// <summary>
        /// Channel = channel number, definition per 3GPP UARFCN
        /// </summary>
        [PropertyOrder(2)]
        [Description("Channel\r\n\nChannel number, definition per 3GPP UARFCN")]
        public string Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        /// <summary>
        /// GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        /// <summary>
        /// RF signal path (0: main path, 1: diversity path); requests that send it override it.
        /// </summary>
        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public virtual RFSignalPath RFSignalPath
        {
            // Virtual, so a derived request can add its own attributes or storage; the
            // deserialization constructor also sets the value through this property.
            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }

        private RFSignalPath rfSignalPath;

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base values are written first, then the three keys that the protected constructor
            // below reads back.
            base.GetObjectData(info, context);
            info.AddValue("rfBand", rfBand);
            info.AddValue("channel", channel);
            info.AddValue("rfSignalPath", RFSignalPath);
        }

        #region Serialization Implementation
        /// <summary>
        /// constructor for Deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected TdScdmaSubBlock(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            rfBand = (TdScdmaBand)info.GetValue("rfBand", typeof(TdScdmaBand));
            channel = info.GetString("channel");
            // Restored through the virtual property rather than the field, so an override in a
            // derived class receives the value.
            RFSignalPath = (RFSignalPath)info.GetValue("rfSignalPath", typeof(RFSignalPath));
        }
        #endregion
    }
}
