/*
 * Describes a TD-SCDMA RX frequency compensation calibration request built from a list of
 * TdScdmaRXPoint entries held by the TdScdmaSubBlockPoints base. It adds no fields of its own, so
 * the private deserializing constructor only forwards to the base and leaves all restored state to
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Measure TDSCDMA rx frequency compensation in production line.
    /// </summary>
    [System.SerializableAttribute()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class TdScdmaRXFreqCompCalibRequest : TdScdmaSubBlockPoints, ISerializable
    {
        public TdScdmaRXFreqCompCalibRequest()
        {
        }

        public TdScdmaRXFreqCompCalibRequest(List<TdScdmaRXPoint> points)
            : base(points)
        {
        }

        private TdScdmaRXFreqCompCalibRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        [PropertyOrderAttribute(0)]
        public override NtaBlockLibrary.SubBlockType SubBlockType
        {
            get
            {
                return NtaBlockLibrary.SubBlockType.TdScdmaRXFreqCompCalibRequest;
            }
        }
    }
}
