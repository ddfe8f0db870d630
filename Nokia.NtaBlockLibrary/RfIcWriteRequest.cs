/*
 * Describes a request to write 16-bit words into RF IC data chosen by a logical identifier,
 * starting at an offset within that data. The words live in a List<UInt16>. The reported length is
 * not stored; it is recomputed from the list on each read, so it follows the list's current size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Write data request
    /// </summary>
    [TypeConverter(typeof(UISupport.PropertySorter))]
    [Serializable]
    public sealed class RfIcWriteRequest : SubBlock
    {
        /// <summary>
        /// constructor of a new RF IC Write request
        /// </summary>
        public RfIcWriteRequest()
        {        
        }

        /// <summary>
        /// constructor of a new RF IC Write request
        /// </summary>
        /// <param name="data"></param>
        /// <param name="identifier"></param>
        /// <param name="offset"></param>
        public RfIcWriteRequest(List<UInt16> data, UInt16 identifier, UInt16 offset)
        {
            // The caller's list reference is kept rather than a copy, so later changes to that
            // list also change the request.
            this.Data = data;
            this.Identifier = identifier;
            this.Offset = offset;   
        }

        /// <summary>
        /// value of the subblock type
        /// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.RfIcWriteRequest;
            }
        }

        [Description("Logical identifier of data" +
            "\r\n\n" +
            "e.g. VBAT, PA Temperature, XTAL Temperature, GSM850_RX_GAIN_TABLE, GSM900_RX_GAIN_TABLE, GSM_TX_PCL_TABLE etc., these must be defined by chipset vendor!!")]
        [UISupport.PropertyOrder(1)]
        public UInt16 Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }

        [UISupport.PropertyOrder(2)]
        [Description("Offset inside data specified by logical identifier")]
        public UInt16 Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }

        [UISupport.PropertyOrder(3)]
        [Description("Number of 16bit words in data section")]
        public UInt16 DataLength
        {
            // Casting Count to UInt16 wraps above 65535 in the default unchecked context, so 70000
            // words would report 4464. If Data has been set to null, reading this throws
            // NullReferenceException.
            get { return (UInt16)(this.data.Count); }
        }

        [Description("Data to write")]
        [UISupport.PropertyOrder(4)]
        public List<UInt16> Data
		{
            get { return this.data; }
            set { this.data = value; }
		}

        private UInt16 identifier;
        private UInt16 offset;
        /// <summary>
        /// This excludes the list from field-based runtime serialization, while XmlSerializer still
        /// reaches it through the public Data property.
        /// </summary>
        [NonSerialized]
        private List<UInt16> data = new List<UInt16>();
    }
}
