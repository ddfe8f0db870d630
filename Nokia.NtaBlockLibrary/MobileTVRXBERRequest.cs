/*
 * Request sub-block for a mobile TV receive BER test: carrier frequency, run time in milliseconds,
 * service ID and expected antenna level in Q8 dBm. The four-argument constructor stores each value
 * through its property, and no setter checks the ranges given in the descriptions.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public sealed class MobileTVRXBERRequest : SubBlock, ISerializable
    {
        [NonSerialized] private double frequency;
        private ushort time;
        private ushort serviceID;
        /// <summary>
        /// Q8 value, dBm times 256, shown through Q8dBmTypeConverter: -20480 means -80 dBm.
        /// </summary>
        private short expectedLevel;

        public MobileTVRXBERRequest() { }
        /// <summary>
        /// Argument order is frequency, time, service ID, then level; time and service ID are both
        /// ushort, so swapping them still compiles.
        /// </summary>
        public MobileTVRXBERRequest(double frequency, ushort time, ushort serviceID, short expectedLevel)
        {
            Frequency = frequency;
            Time = time;
            ServiceID = serviceID;
            ExpectedLevel = expectedLevel;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.MobileTVRXBERRequest; } }

        [PropertyOrder(1)]
        [System.ComponentModel.Description("Carrier frequency information in MHz\r\n" +
                                            "Unit of measure [kHz]\r\n" +
                                            "Range [470.000 – 862.000; 1452.000 - 1492.000] MHz")]

        public double Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        [System.ComponentModel.Description("Duration of block execution\r\n" +
                                           "Unit of measure [ms]\r\n" +
                                           "\nRange [0; 65535] ms")]
        [PropertyOrder(2)]
        public ushort Time
        { 
            get { return time; }
            set { time = value; }
        }

        [System.ComponentModel.Description("Service ID\r\n" +
                                           "Range [0; 1000] ms")]
        [PropertyOrder(3)]
        public ushort ServiceID
        {
            get { return serviceID; }
            set { serviceID = value; }
        }

        [System.ComponentModel.Description("Expected level at antenna in dBm (receiver will find the AGC setting for the expected input level)\r\n" +
                                           "Interpreted value = Value (Q8)\r\n" +
                                           "Unit of measure dBm\r\n" +
                                            "Available Range: [-128.996 ,127.996] dBm\r\n" +
                                            "Resolution:  1/256 dBm/bit")]
        [System.ComponentModel.TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(4)]
        public short ExpectedLevel
        {
            get { return expectedLevel; }
            set { expectedLevel = value; }
        }
    }
}
