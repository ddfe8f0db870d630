/*
 * Request sub-block for a mobile TV receive trigger. It holds a carrier frequency as a double, a
 * Q8 trigger level and a millisecond timeout. Values come either from the property setters or from
 * the three-argument constructor, which routes them through those same setters, and no setter
 * checks its range.
 */
using System;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class MobileTVRXTriggerRequest : SubBlock, ISerializable
    {
        
        #region Fields

        [NonSerialized]
        private double frequency;
        private short triggerLevel;
        private ushort timeout;

        #endregion

        #region Constructors
        public MobileTVRXTriggerRequest()
        {
        }
        public MobileTVRXTriggerRequest(double frequency, short triggerLevel, ushort timeout)
        {
            this.Frequency = frequency;
            this.TriggerLevel = triggerLevel;
            this.Timeout = timeout;
        }
        #endregion

        #region Properties
     
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.MobileTVRXTriggerRequest;
            }
        }

        /// <summary>
        /// The setter stores any double; the frequency ranges in the description are not checked.
        /// </summary>
        [PropertyOrder(1)]
        [Description("Carrier frequency information in MHz\r\nUnit of measure [kHz]\r\nRange [470.000 – 862.000; 1452.000 - 1492.000] MHz")]
        public double Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }


        /// <summary>
        /// Signed Q8 fixed point, where dBm = value / 256, so -20480 means -80 dBm and 256 means 1
        /// dBm.
        /// </summary>
        [PropertyOrder(2)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Trigger Level\r\nInterpreted value = Value (Q8)\r\nUnit of measure dBm\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short TriggerLevel
        {
            get { return triggerLevel; }
            set { triggerLevel = value; }
        }

        /// <summary>
        /// A ushort, so the stated 0 to 65535 ms range is exactly the type's range and needs no
        /// check.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Timeout [ms]\r\n\nRange [0; 65535] ms")]
        public ushort Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        #endregion

    }
    
}
