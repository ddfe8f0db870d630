/*
 * Abstract base for WCDMA request sub-blocks that holds a band and a channel string and adds both
 * to binary serialization. GetObjectData writes them after the base data under the keys "rfBand"
 * and "channel". The protected serialization constructor reads those same keys back, so the two
 * must change together.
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
    public abstract class WcdmaSubBlock : SubBlock, ISerializable
    {
        /// <summary>
        /// The value is still serialized, because GetObjectData adds it explicitly and
        /// NonSerialized only affects field-by-field serialization.
        /// </summary>
        [NonSerialized]
        private WcdmaBand rfBand;
        private string channel;        

        #region Constructors
        public WcdmaSubBlock()
        {
        }
        
        public WcdmaSubBlock(WcdmaBand rfBand, string channel) 
        {
            // Unlike the LTE FDD base, this band setter has no range check, so any WcdmaBand value
            // is stored.
            this.RFBand = rfBand;
            this.Channel = channel;
        }

        #endregion 

        #region Properties

        [Description("Band\r\n\n0: Band I\r\n1: Band II\r\n2: Band III\r\n3: Band IV\r\n4: Band V\r\n5: Band VI\r\n6: Band VII\r\n7: Band VIII\r\n8: Band IX\r\n9: Band X")]
        [PropertyOrder(1)]
        public WcdmaBand RFBand
        {
            get { return rfBand; }
            set { rfBand = value; }
        }

        [PropertyOrder(2)]
        [Description("Channel\r\n\nChannel number, definition per 3GPP UARFCN")]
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

        protected WcdmaSubBlock(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.rfBand = (WcdmaBand)info.GetValue("rfBand", typeof(WcdmaBand));
            this.channel = info.GetString("channel");
        }
        #endregion
    }
}
