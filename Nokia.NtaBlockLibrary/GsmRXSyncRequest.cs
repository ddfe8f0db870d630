using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
	/// <summary>
	/// Turn on/off the slave test mode for GSM RX, perform synchronization on likely frame boundaries and send response message if successful
	/// </summary>
	[Serializable()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public sealed class GsmRXSyncRequest : GsmSubBlockPoints, ISerializable
	{
        //timeout not saved
        [NonSerialized()]
        UInt16 timeout;
             
        /// <summary>
		/// Empty constructor. Initialize all fields to default.
		/// </summary>
		public GsmRXSyncRequest()
		{
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="points">List of points.</param> 
        /// <param name="timeout">Timeout in frame time</param>
        public GsmRXSyncRequest(List<GsmRXPoint> points, ushort timeout)
            :
            base(points)
        {
            // Timeout is kept only on this instance. The points are serialized by the inherited
            // GetObjectData, and it writes nothing for Timeout.
            this.Timeout = timeout;
        }

        /// <summary>
        /// Overriden <see cref="SubBlockType" /> property containing the subblock type for <see cref="GsmRXSyncRequest" />.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.GsmRXSyncRequest;
            }
        }

        /// <summary>
        /// One unit is one GSM frame, 48/13e6 * 1250 s, which is about 4.615 ms. The UInt16 maximum
        /// of 65535 frames therefore gives about 302.47 s.
        /// </summary>
        [PropertyOrder(10)]
        [Description("Unit of measure : GSM Frame Time\r\nRange: [0;302.47] s\r\nResolution : 48/13.10e6 * 1250 s/bit")]
        public UInt16 Timeout
        {
            get { return this.timeout; }
            set { this.timeout = value; }
        }

    }

}
