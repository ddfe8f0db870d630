/*
 * A request sub-block with no payload of its own: its type tag is the whole message, and
 * serialization carries only what the base SubBlock stores.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.Utility;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Used in conjunction with 2G RXBbandScan. 
    /// Stops an ongoing Rf Rx Search
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class RfStopRequest : SubBlock, ISerializable
    {
        public RfStopRequest()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.RfStopRequest; }
        }

        #region Serialization Implementation

        /// <summary>
        /// The serialization runtime calls this to rebuild the object; there are no extra fields,
        /// so it only hands off to the base constructor.
        /// </summary>
        private RfStopRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
