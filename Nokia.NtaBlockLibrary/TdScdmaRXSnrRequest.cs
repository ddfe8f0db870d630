using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Request a list of SDCCH Ncell SNR and/or BOL(if supported by modem) values from a modem. 
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public sealed class TdScdmaRXSnrRequest
        : TdScdmaSubBlockPoints
    , ISerializable
    {
        /// <summary>
        /// Initialize all fields to default.
        /// </summary>
        public TdScdmaRXSnrRequest()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="points">List of measurement points.</param>
        public TdScdmaRXSnrRequest(List<TdScdmaRXPoint> points)
            :
            base(points)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        private TdScdmaRXSnrRequest(SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
        }

        /// <summary>
        /// Overriden <see cref="SubBlockType" /> property containing the subblock type for <see cref="TdScdmaRXSnrRequest" />.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // The type is fixed per class, so it follows from the runtime type alone. The
            // measurement points and their serialization come from TdScdmaSubBlockPoints. The
            // private SerializationInfo constructor is the one the formatter calls when
            // deserializing.
            get
            {
                return SubBlockType.TdScdmaRXSnrRequest;
            }
        }

    }
}
