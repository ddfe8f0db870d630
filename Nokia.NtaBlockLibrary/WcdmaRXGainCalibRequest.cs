//WcdmaRXGainCalibRequest.cs

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class represents WCDMA Non Signalling Rx Gain Calibration Request Sub Block
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class WcdmaRXGainCalibRequest : WcdmaSubBlockPoints, System.Runtime.Serialization.ISerializable
    {
        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public WcdmaRXGainCalibRequest()
        {
        }

       
        /// <summary>
        /// Constructor for initializing the RX Gain Calibration subblock
        /// </summary>
        /// <param name="points"></param>
        public WcdmaRXGainCalibRequest(List<WcdmaRXPoint> points)
            :base(points)
        {          
        }

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        private WcdmaRXGainCalibRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region properties

        #region PublicProperties
        /// <summary>
        /// Order 0 keeps the sub block type ahead of the other properties in the sorted display.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Each sub block class returns its own SubBlockType member here. Two classes sharing
            // one value could not be told apart by it.
            get { return SubBlockType.WcdmaRXGainCalibRequest; }
        }

        #endregion
        #endregion
    }
}
