/*
 * WLAN TX power request sub-block describing a stepped transmission: one duration per step and an
 * array of power values, one per step. The step count is derived from the array length. Both
 * constructors that take a band and channel are private, so outside code uses the parameterless
 * constructor and the properties.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public class WlanTXPowerRequest : WlanRequest
                                    , System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// NonSerialized affects only formatter serialization; XmlSerializer still reads
        /// StepDuration through its public property.
        /// </summary>
        [NonSerialized()]
        private ushort stepDuration;

        private ushort numberOfSteps;


        /// <summary>
        /// Starts as an empty array, so NumberOfSteps reads 0 on a new request.
        /// </summary>
        private short[] power = new short[] { };

        /// <summary>
        /// Needed for serialization
        /// </summary>
        public WlanTXPowerRequest() : base()
        {
        }

        // A constructor used when serializing to capturing file from a console app.
        private WlanTXPowerRequest(WlanBand wlanBand, ushort channel)
        : base(wlanBand, channel)
        {
        }

        /// <summary>
        /// A simple constructor
        /// </summary>
        /// 
        /// <param name="wlanBand"></param>
        /// <param name="channel"></param>
        private WlanTXPowerRequest(WlanBand wlanBand, ushort channel
                                , ushort stepDuration, short[] power )
        : base(wlanBand, channel)
        {
            this.StepDuration = stepDuration;
            this.Power = power;
        }


        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.WlanTXPowerRequest;
            }
        }


        [PropertyOrder(3)]
        [Description("Duration of each step [ms]\r\n\nAvailable range: [0; 65535] ms")]
        public ushort StepDuration
        {
            get
            {
                return stepDuration;
            }
            set
            {
                stepDuration = value;
            }
        }

        /// <summary>
        /// Derived from the Power length and get-only, so XmlSerializer does not write it. Three
        /// power entries give 3 steps. Power must not be null when this is read.
        /// </summary>
        [PropertyOrder(4)]
        [Description("Number of steps to transmit")]
        public ushort NumberOfSteps
        {
            get
            {
                return (ushort)power.Length;
            }
        }

        [PropertyOrder(5)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short[] Power
        {
            get
            {
                return power;
            }
            set
            {
                this.power = value;
            }
        }

    }

}
