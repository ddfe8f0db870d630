/*
 * Request sub-block for capturing CDMA2k receive I/Q data on a band and channel held by the
 * CdmaSubBlock base, adding the signal path, capture duration, I/Q selection and expected antenna
 * level. All settings are plain stored values with no range checks; the attributes only shape how
 * a property grid orders, describes and converts them.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;
 

namespace Nokia.NtaBlockLibrary
{
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kRXIQRequest : CdmaSubBlock
    {       
        private ushort duration;        
        private IQSelect iqSelect;    
        private Int16 expectedLevel;
        private RFSignalPath rfSignalPath;
       
        public Cdma2kRXIQRequest() { }
        private Cdma2kRXIQRequest(Cdma2kBand rfBand, string channel) : base(rfBand, channel) { }

        /// <summary>
        /// Band and channel go to the base constructor and are then assigned again through the
        /// RFBand and Channel properties before the four local settings are stored.
        /// </summary>
        public Cdma2kRXIQRequest(Cdma2kBand rfBand, string channel, RFSignalPath rfSignal, ushort duration, IQSelect iqSelect, Int16 expectedLevel)
            : base(rfBand, channel) 
        {
            RFBand = rfBand;
            Channel = channel;

            RFSignalPath = rfSignal;
            Duration = duration;
            IQSelect = iqSelect;
            ExpectedLevel = expectedLevel;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.Cdma2kRXIQRequest; } }

        [System.ComponentModel.Description("RF Signal Path\r\n\n" +
                                           "0: MainPath\r\n" +
                                           "1: DiversityPath")]
        [PropertyOrder(3)]
        public RFSignalPath RFSignalPath
        {
            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }		            
        
        [PropertyOrder(4)]
        [System.ComponentModel.Description("Specifies the duration of time for which the measurement is to be made\r\n\n" +
                                           "Unit of measure: CDMA2K chip time (1/1.2288MHz)\r\n" +
                                           "Available Range: [0;53.333]ms \r\n" +
                                           "Resolution: 1 / (1.2288*10^6) s/bit")]
        public ushort Duration
        {
            get { return duration; }
            set { duration = value; } 
        }

        [PropertyOrder(5)]
        public IQSelect IQSelect
        {
            get { return iqSelect; }
            set { iqSelect = value; }
        }

        [PropertyOrder(6)]
        [System.ComponentModel.Description("Expected level at the device antenna [dBm]\r\n\n" +
                                           "(modem will find AGC setting for expected input level)\r\n" +
                                           "Interpreted value = Value (Q8)\r\n" +
                                           "Available Range: [-128.996 ,127.996] dBm\r\n" +
                                           "Resolution:  1/256 dBm/bit")]
        [System.ComponentModel.TypeConverter(typeof(Q8dBmTypeConverter))]
        public Int16 ExpectedLevel
        {
	        get { return expectedLevel; }
            set { expectedLevel = value; }
        }
        
    }
}
