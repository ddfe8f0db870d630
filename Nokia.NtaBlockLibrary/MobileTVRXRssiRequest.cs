using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;

using Nokia.NtaBlockLibrary;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Class implementation of Mobile TV Rx Rssi Sub Block for Nta Block Libraray.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class MobileTVRXRssiRequest : SubBlock, ISerializable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MobileTVRXRssiRequest()
        {
        }

        /// <summary>
        /// Constructor that sets the values.
        /// </summary>
        /// <param name="frequency"></param>
        /// <param name="time"></param>
        /// <param name="expectedLevel"></param>
        public MobileTVRXRssiRequest(double frequency, UInt16 time, short expectedLevel)
        {
            // Values go through the property setters, which store them without range checks.
            this.Frequency = frequency;
            this.Time = time;
            this.ExpectedLevel = expectedLevel;
        }

        /// <summary>
        /// returns Sub block type
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get 
            {
                // Fixed type tag; every instance reports MobileTVRXRssiRequest.
                return SubBlockType.MobileTVRXRssiRequest;
            }
        }


        /// <summary>
        /// Gets or sets frequency value
        /// </summary>
        [Description("Carrier frequency information in MHz\r\n" +
             "Unit of measure [kHz]\r\n" +
             "Range [470.000 – 862.000; 1452.000 - 1492.000] MHz")]
        [PropertyOrder(1)]
        public double Frequency
        {
            // Stored as the given double. The setter does not check the listed frequency bands, so
            // out-of-band values are kept.
            get { return this.frequency; }
            set { this.frequency = value; }
        }

        /// <summary>
        /// Gets or sets time value
        /// </summary>
        [PropertyOrder(2)]
        [Description("Duration of block execution\r\n" +
                    "Unit of measure [ms]\r\n"
                     + "\nRange [0; 65535] ms")]
        public UInt16 Time
        {
            // UInt16 spans exactly the documented [0; 65535] ms, so every value is in range. The
            // maximum is about 65.5 s.
            get
            {
                return this.time;
            }
            set
            {
                this.time = value;
            }
        }
        /// <summary>
        /// Gets or sets expected level value
        /// </summary>
        [PropertyOrder(3)]
        [Description(
                "Expected level at antenna in dBm (receiver will find the AGC setting for the expected input level)\r\n" +
               "Interpreted value = Value (Q8)\r\n" +
               "Unit of measure dBm\r\n" +
               "Available Range: [-128.996 ,127.996] dBm\r\n" +
               "Resolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short ExpectedLevel
        {
            // Q8 fixed point, raw value = dBm × 256. For example, -90 dBm is stored as -23040, and
            // the receiver derives its AGC setting from it.
            get { return this.expectedLevel; }
            set { this.expectedLevel = value; }
        }   
        
        #region Private members

        /// <remarks>NonSerialized attribute should be added to all fields in 'serializable' classes
        /// that does not implement parameterless constructor or don't need to be serialized
        /// (e.g. calculated fields).</remarks>
        [NonSerialized]
        private double frequency;
        /// <summary>
        /// Of these fields, only frequency carries NonSerialized.
        /// </summary>
        private short expectedLevel;
        private UInt16 time;
 
        #endregion
    }
}
