using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// WcdmaRXSyncRequest
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UISupport.PropertySorter))]
    public sealed class WcdmaRXSyncRequest : WcdmaSubBlockPoints, ISerializable
    {
        [NonSerialized]
        private ushort timeout;

        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaRXSyncRequest" /> class.
        /// </summary>
        public WcdmaRXSyncRequest()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaRXSyncRequest" /> class.
        /// </summary>
        private WcdmaRXSyncRequest(List<WcdmaRXPoint> points)
            : base(points)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaRXSyncRequest" /> class.
        /// </summary>
        public WcdmaRXSyncRequest(List<WcdmaRXPoint> points, ushort timeout) : base(points)
        {
            
            // Goes through the setter, which accepts any ushort.
            this.Timeout = timeout;
        }
        #region Properties

        /// <summary>
        /// The subblock type
        /// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // A fixed tag, the same for every instance of this class.
            get { return SubBlockType.WcdmaRXSyncRequest; }
        }

        /// <summary>
        /// Timeout [s]
        /// </summary>
        /// <remarks>
        /// Range: [0; 655, 35]s
        /// Resolution : 10ms/bit
        /// </remarks>
        [UISupport.PropertyOrder(10)]
        [Description("Timeout [s]\r\n\nRange: [0; 655, 35]s" +
                      "Resolution : 10ms/bit")]
        public ushort Timeout
        {
            // The raw unit is 10 ms, so 100 means 1 s, and the ushort maximum 65535 means 655.35
            // s.
            set { timeout = value; }
            get { return timeout; }
        }
        #endregion
    }
}
