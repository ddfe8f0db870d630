using System;
using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class can be used to specify the Charger modes and to average adc measurements.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class EmAdcRawMeasureRequest : SubBlock, ISerializable
    {
        #region Public Properties

        /// <summary>
        /// Indicates the sub-block type.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed per class; this is the value a caller reads to tell this sub-block from the
            // others.
            get { return SubBlockType.EmAdcRawMeasureRequest; }
        }

        /// <summary>
        /// Defines charger modes.
        /// </summary>
        [PropertyOrder(1)]
        [Description("State of the charger\r\n\n" +
                     "None = 0x00\r\n" +
                     "ChargingOff = 0x01\r\n" +
                     "DynamoChargingOn = 0x02\r\n" +
                     "USBLowPowerState = 0x03\r\n" +
                     "USBHighPowerState = 0x04\r\n" +
                     "USBUnlimitedPowerState = 0x05")]
        public EmChargeMode ChargeMode
        {
            get
            {
                return chargeMode;
            }
            set
            {
               chargeMode = value;
            }
        }

        /// <summary> 
        /// Defines the time in ms the modem should be executing this sub-block. 
        /// </summary> 
        [PropertyOrder(2)]
        [Description("Time available for execution [ms]\r\n"
                     + "\nRange [0; 65535] ms\r\n")]
        public UInt16 Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        /// <summary>
        /// Number of ADC channels measuring.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Number of ADC channels measuring")]
        public UInt16 NumOfAdcChannels
        {
            // Count is cast to UInt16, so a list of 65536 or more readings wraps around (65536
            // reads as 0). A null list makes this throw.
            get { return (UInt16) this.adcChannelReadings.Count; }
        }

        /// <summary>
        /// Defines the ADC readings to be measured
        /// </summary>
        [PropertyOrder(4)]
        [Description("List of measurements requested")]
        public List<EmAdcChannelReading> AdcChannelReadings
        {
            get
            {
                return this.adcChannelReadings;
            }
            set
            {
                this.adcChannelReadings = value;
            }
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Creates an instance of <see cref="EmAdcRawMeasureRequest"/>.
        /// </summary>
        public EmAdcRawMeasureRequest()
        {
            // The default instance starts with an empty list so NumOfAdcChannels and GetObjectData
            // can read Count without a null check.
            this.adcChannelReadings = new List<EmAdcChannelReading>();
        }

        /// <summary>
        /// Creates an instance of <see cref="EmAdcRawMeasureRequest"/> using the given values.
        /// </summary>
        /// <param name="chargeMode"></param>
        /// <param name="time"></param>
        /// <param name="adcReadings"></param>
        public EmAdcRawMeasureRequest(EmChargeMode chargeMode,  UInt16 time, List<EmAdcChannelReading> adcReadings)
        {
            this.ChargeMode = chargeMode;
            this.Time = time;
            // The caller's list is stored as is, not copied, so later changes to it show up in
            // this request; passing null makes NumOfAdcChannels and serialization throw.
            this.adcChannelReadings = adcReadings;
        }
        #endregion

        #region Serialization
        
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public new void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, matching the private constructor, which reads it first
            // through base(info, context).
            base.GetObjectData(info, context);

            info.AddValue("chargeMode", this.chargeMode);
            info.AddValue("time", this.time);
            // The count is stored as uint and read back with GetUInt32; the reader uses it to know
            // how many indexed entries to fetch.
            info.AddValue("adcReadingsListSizeSerialized", this.adcChannelReadings.Count, typeof(uint));

            int i = 0;
            foreach (EmAdcChannelReading actReading in this.adcChannelReadings)
            {
                // Each reading gets its own key: two readings give adcChannelReading0 and
                // adcChannelReading1. These keys and the count must stay in step with the loop in
                // the private constructor.
                info.AddValue("adcChannelReading" + i, actReading, typeof(EmAdcChannelReading));
                i++;
            }
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmAdcRawMeasureRequest"/> class 
        /// that is serialized with the given <see cref="SerializationInfo"/> 
        /// and <see cref="StreamingContext"/>.
        /// This constructor provides an implementation of the <see cref="ISerializable"/> interface for
        /// serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private EmAdcRawMeasureRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.chargeMode = (EmChargeMode)info.GetValue("chargeMode", typeof(EmChargeMode));
            this.time = (UInt16)info.GetUInt16("time");

            uint adcReadingsCnt = info.GetUInt32("adcReadingsListSizeSerialized");
            // A fresh list is built even when the count is 0, so a deserialized object always
            // holds a non-null list.
            this.adcChannelReadings = new List<EmAdcChannelReading>();

            for (int i = 0; i < adcReadingsCnt; i++)
            {
                // A missing key for any index below the count makes GetValue throw, failing the
                // whole deserialization.
                EmAdcChannelReading actReading = (EmAdcChannelReading)info.GetValue("adcChannelReading" + i, typeof(EmAdcChannelReading));

                this.adcChannelReadings.Add(actReading);
            }
        }
        
        #endregion

        #region Private members

        /// <remarks>NonSerialized attribute should be added to all fields in 'serializable' classes
        /// that does not implement parameterless constructor or don't need to be serialized
        /// (e.g. calculated fields).</remarks>
        [NonSerialized]
        private EmChargeMode chargeMode;
        private UInt16 time;
        private List<EmAdcChannelReading> adcChannelReadings;

        #endregion
    }
}
