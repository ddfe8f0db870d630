/*
 * Describes a request to align an LTE FDD RX device, adding signal path, expected input level,
 * duration and calibration pattern to the band and channel kept by LtefddSubBlock. Custom
 * serialization stores these four fields under string keys after the base's entries. Two helpers
 * turn the raw duration and the Q8 level into milliseconds and dBm.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Align LTEfdd RX device to minimize errors.  
    /// </summary>
    [System.SerializableAttribute()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtefddRXAlignRequest : LtefddSubBlock, ISerializable
    {
        ushort duration;
        ushort configPattern;
        RFSignalPath rfSignalPath;
        short expectedLevel;

        public LtefddRXAlignRequest()
        {
        }

        private LtefddRXAlignRequest(LteBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Sets only duration and pattern; RFSignalPath and ExpectedLevel keep their zero values
        /// until they are set through their properties.
        /// </summary>
        public LtefddRXAlignRequest(LteBand rfBand, string channel,ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            this.Duration = duration;
            this.ConfigPattern = configPattern;
        }

        /// <summary>
        /// Restores the fields from the keys that GetObjectData writes, so both methods must use
        /// the same key names and types; the signal path is cast back from the stored enum.
        /// </summary>
        private LtefddRXAlignRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            duration = info.GetUInt16("Duration");
            configPattern = info.GetUInt16("ConfigPattern");
            rfSignalPath = (NtaBlockLibrary.RFSignalPath)info.GetValue("RFSignalPath", typeof(NtaBlockLibrary.RFSignalPath));
            expectedLevel = info.GetInt16("ExpectedLevel");
        }

        /// <summary>
        /// Implemented explicitly, so it is reached only through the ISerializable interface; the
        /// base entries are written first, then this type's four keys.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Duration", duration);
            info.AddValue("ConfigPattern", configPattern);
            info.AddValue("RFSignalPath", rfSignalPath);
            info.AddValue("ExpectedLevel", expectedLevel);
        }

        /// <summary>
        /// Sub block type
        /// </summary>
        [PropertyOrderAttribute(0)]
        public override NtaBlockLibrary.SubBlockType SubBlockType
        {
            get
            {
                return NtaBlockLibrary.SubBlockType.LtefddRXAlignRequest;
            }
        }

        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrderAttribute(3)]
        public NtaBlockLibrary.RFSignalPath RFSignalPath
        {
            get
            {
                return rfSignalPath;
            }
            set
            {
                rfSignalPath = value;
            }
        }

		/// <summary>
		/// Raw Q8 value at 1/256 dBm per bit, so raw -7680 stands for -30 dBm.
		/// </summary>
		[Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
		[TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.Q8dBmTypeConverter))]
		[PropertyOrderAttribute(4)]
		public System.Int16 ExpectedLevel
		{
			get
			{
				return expectedLevel;
			}
			set
			{
				expectedLevel = value;
			}
		}

        [Description("Duration in multiple of N * 1 µs\r\n\nValid Range: [0.001;25]ms\r\nResolution: e.g. 1 µs/bit")]
        [PropertyOrderAttribute(5)]
        public UInt16 Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        [PropertyOrderAttribute(6)]
        public UInt16 ConfigPattern
        {
            get
            {
                return configPattern;
            }
            set
            {
                configPattern = value;
            }
        }

        /// <summary>
        /// Converts the raw Q8 ExpectedLevel to dBm through Utility.NumberConversions; on the 1/256
        /// dBm scale described on the property, raw 512 stands for 2 dBm.
        /// </summary>
        public double GetExpectedLevelInDbm()
        {
            double level = Utility.NumberConversions.ConvertQ8ToDouble(expectedLevel);
            return level;
        }

        /// <summary>
        /// Divides the microsecond count by 1000.0, a floating-point divide that keeps fractions:
        /// 2500 gives 2.5 ms and 25000 gives 25 ms.
        /// </summary>
        public double GetTimeInMilliseconds()
        {
            double durationPar = duration / 1000.0;
            return durationPar;
        }
    }
}
