using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;


namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class RfIcReadRequest : SubBlock, ISerializable
    {
        #region Variable Declaration

        [NonSerialized]
        private ushort dataLength;
        private ushort identifier;
        private ushort offset;

        #endregion
        #region Constructors

        public RfIcReadRequest()
        {
        }

        /// <summary>
        /// The argument order (length, identifier, offset) differs from the grid order, so check
        /// call sites if parameters are reordered.
        /// </summary>
        public RfIcReadRequest(ushort dataLength, ushort identifier, ushort offset)
        {
            this.DataLength = dataLength;
            this.Identifier = identifier;
            this.Offset = offset;
        }

        #endregion
        #region Methods

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.RfIcReadRequest; }
        }

        /// <summary>
        /// The chipset vendor defines what each number means; it is passed through here unchecked.
        /// </summary>
        [PropertyOrder(1)]
        [Description("Logical identifier of data\r\n\n" +
                    "e.g. VBAT, PA Temperature, XTAL Temperature, GSM850_RX_GAIN_TABLE, GSM900_RX_GAIN_TABLE, GSM_TX_PCL_TABLE etc., these must be defined by chipset vendor!!")]
        public ushort Identifier
        {
            get
            {
                return this.identifier;
            }
            set
            {
                this.identifier = value;
            }
        }

        /// <summary>
        /// Relative to the start of the data chosen by Identifier, not an absolute address.
        /// </summary>
        [PropertyOrder(2)]
        [Description("Offset inside data specified by logical identifier")]
        public ushort Offset
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }

        /// <summary>
        /// Counts 16-bit words, not bytes, so a value of 4 reads 8 bytes.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Number of 16bit words to read")]
        public ushort DataLength
        {
            get
            {
                return this.dataLength;
            }
            set
            {
                this.dataLength = value;
            }
        }
        #endregion
    }
}
