/*
 * Request sub-block for WCDMA receive frequency compensation calibration; the WcdmaRXPoint list
 * and its serialization live in the WcdmaSubBlockPoints base, and this class only fixes the type.
 */
using System;
using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public sealed class WcdmaRXFreqCompCalibRequest : WcdmaSubBlockPoints, ISerializable
    {
        
        public WcdmaRXFreqCompCalibRequest() { }
        public WcdmaRXFreqCompCalibRequest(List<WcdmaRXPoint> points) : base(points) { }      
        /// <summary>
        /// The formatter calls this during deserialization even though it is private; it hands
        /// everything to the base.
        /// </summary>
        private WcdmaRXFreqCompCalibRequest(SerializationInfo info, StreamingContext context) : base(info, context) { }
        
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.WcdmaRXFreqCompCalibRequest; } }
        
    }
}
