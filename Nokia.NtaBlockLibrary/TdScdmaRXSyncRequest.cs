using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class can be used to specify the configuration of a RX Statistics operation. This class also contains Input and Output 
    /// parameters for the measurement.  
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class TdScdmaRXSyncRequest : TdScdmaSubBlockPoints, ISerializable
    {
        #region Public Properties

        /// <summary>
        /// Defines RFSub Block type for TdScdma RXSync.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed type tag; every instance reports TdScdmaRXSyncRequest.
            get { return SubBlockType.TdScdmaRXSyncRequest; }
        }
        /// <summary>
        /// Defines Timeout for TdScdma RXSync.
        /// </summary>
        [PropertyOrder(10)]
		[Description("Unit of measure: TDSCDMA Frametime\r\n" +
						"Range: [0;327.68] s" +
                        "Resolution : 5 ms/bit")]
        public UInt16 Timeout
        {
            // Counted in 5 ms TD-SCDMA frames. The maximum 65535 frames is 65535 × 5 ms ≈ 327.68
            // s; for example, 200 frames is 1 s.
            get { return this.timeout; }
            set { this.timeout = value; }
        }

        #endregion

        #region Private constructors

        /// <summary>
        /// Creates an instance of <see cref="TdScdmaRXSyncRequest"/>.
        /// </summary>
        public TdScdmaRXSyncRequest()
            : base()
        {
        }

        /// <summary>
        /// Creates an instance of <see cref="TdScdmaRXSyncRequest"/> using given values.
        /// </summary>
        private TdScdmaRXSyncRequest(List<TdScdmaRXPoint> points)
            : base(points)
        {
        }

        #endregion

        #region Public constructors

        /// <summary>
        /// Creates an instance of <see cref="TdScdmaRXSyncRequest"/> using given values.
        /// </summary>
        public TdScdmaRXSyncRequest(List<TdScdmaRXPoint> points, UInt16 timeout)
            : base(points)
        {
            // The points go to the base first, then the timeout is set. An instance built through
            // the private points-only constructor keeps a timeout of 0.
            this.Timeout = timeout;
        }

        #endregion 

        #region Private members

        /// <remarks>NonSerialized attribute should be added to all fields in 'serializable' classes
        /// that does not implement parameterless constructor or don't need to be serialized
        /// (e.g. calculated fields).</remarks>
        [NonSerialized()]
        private UInt16 timeout;

        #endregion
    }
}
