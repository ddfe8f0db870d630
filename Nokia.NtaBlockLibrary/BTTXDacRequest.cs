/*
 * Describes a request that steps a Bluetooth transmitter through a list of DAC values on one
 * channel, holding each step for a set time. The step count is not stored. It is read from the
 * length of the Dac array, so replacing the array is the only way to change it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    // BlueTooth TX DAC steps for power levelling
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public class BTTXDacRequest : SubBlock, ISerializable
    {
        [NonSerialized]
        private ushort stepDuration;
        private ushort channel;
        /// <summary>
        /// Starts empty, so NumberOfSteps reads 0 until Dac is set.
        /// </summary>
        short[] dac = new short[0];

        public BTTXDacRequest() { }

        private BTTXDacRequest(ushort channel, ushort stepDuration, short[] dac)
        {
            Channel = channel;
            StepDuration = stepDuration;
            Dac = dac;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.BTTXDacRequest; } }

        [PropertyOrder(1)]
        [Description("Channel used [0-78]\r\n\n")]
        public ushort Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        [Description("Duration of each step [ms]\r\n\nAvailable range: [0; 65535] ms")]
        [PropertyOrder(2)]
        public ushort StepDuration
        {
            get { return stepDuration; }
            set { stepDuration = value; }
        }

        [Description("Number of steps to transmit")]
        [PropertyOrder(3)]
        public ushort NumberOfSteps
        {
            get
            {
                // If Dac is set to null, this getter throws NullReferenceException. Under
                // unchecked arithmetic a length above 65535 wraps in the ushort cast, so 65536
                // entries read as 0.
                return (ushort)dac.Length;
            }
        }

        [PropertyOrder(4)]
        [TypeConverterAttribute(typeof(Q8dBmTypeConverter))]        
        public short[] Dac
        {
            get { return dac; }
            set { dac = value; }
        }
    }
}
