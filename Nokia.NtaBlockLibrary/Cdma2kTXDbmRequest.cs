/*
 * Describes a CDMA2000 transmit request that gives one signed power level per step, in Q8 dBm. The
 * public constructor sets each value through the properties, so an out-of-range spreading factor
 * throws during construction. NumberOfSteps is not stored; it is always the length of the Power
 * array.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
	[TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
	public sealed class Cdma2kTXDbmRequest : CdmaSubBlock
	{
		#region | member variable |	
		private UInt16 stepDuration;
		private UInt16 spreadingFactor=4;
		private Cdma2kRadio radioConfig=Cdma2kRadio.RC1;
		/// <summary>
		/// Empty by default, giving zero steps until an array is assigned.
		/// </summary>
		private Int16[] power= new Int16[0];
		#endregion

		#region | constructor |
		public Cdma2kTXDbmRequest():base()
		{}

		private Cdma2kTXDbmRequest(Cdma2kBand rfBand, string channel) : base (rfBand,channel)
		{}
		
		public Cdma2kTXDbmRequest(Cdma2kBand rfBand, string channel,
			ushort spreadingFactor,
			Cdma2kRadio radioConfig,
			ushort stepDuration,
			short[] power)
            : base(rfBand, channel)
		{
			this.RFBand=rfBand;
			this.Channel=channel;
			this.SpreadingFactor=spreadingFactor;
			this.RadioConfig=radioConfig;
			this.StepDuration=stepDuration;
			this.Power=power;
		}

		
		#endregion

		#region | overrides |
        [PropertyOrder(0)]
		public override SubBlockType SubBlockType
		{
			get
			{
				return SubBlockType.Cdma2kTXDbmRequest;
			}
		}
		#endregion
		
		#region | properties |
        [Description("Spreading Factor\r\n" +
			"\n" +
			"Valid range: [4; 512]")]
        [PropertyOrder(3)]
		public UInt16 SpreadingFactor
		{
			get
			{
				return this.spreadingFactor;
			}
			set
			{
				UInt16 min = 4;
				UInt16 max = 512;
				// Inclusive bounds: 4 through 512 are accepted; anything else throws and the field
				// keeps its previous value.
				if (value < min || value > max)
				{ throw new System.ArgumentOutOfRangeException(String.Format("Range check: value={0} outside allowable range ({1}, {2})", value, min, max)); }
				this.spreadingFactor = value;
			}
		}

        [PropertyOrder(4)]
		[Description("CDMA2K Radio Config\r\n" +
			"\n" +
			"1=RC1, 2=RC2, 3=RC3, 4=RC4")]
		public Cdma2kRadio RadioConfig
		{
			get
			{
				return this.radioConfig;
			}
			set
			{
				this.radioConfig=value;
			}
		}

        [Description("Specifies the duration of time for each of the TX steps.\r\n" +
             "\n" +
             "Unit of measure: CDMA2K chip time (1/1.2288 *10^6) s)\r\n" +
             "Available Range: [0;53.333]ms\r\n" +
             "Resolution: 1 / (1.2288*10^6) s/bit")]
        [PropertyOrder(5)]
		public UInt16 StepDuration
		{
			get
			{
				return this.stepDuration;
			}
			set
			{
				this.stepDuration=value;
			}
		}

        [PropertyOrder(6)]
        [Description("Number of steps to transmit")]
		public UInt16 NumberOfSteps
		{
			get
			{
				// The cast keeps only the low 16 bits of the length, so an array of 65536 entries
				// reports 0 steps.
				return (UInt16)this.power.Length;
			}
		}

        /// <summary>
        /// Each entry is the dBm value times 256, so 2560 means 10 dBm and -512 means -2 dBm. The
        /// Int16 limits -32768 and 32767 map to -128 and about 127.996 dBm.
        /// </summary>
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(7)]
		[Description("Step Power [dBm]\r\n" +
			"\n" +
			"Interpreted value = Value (Q8)\r\n" +
			"Available Range: [-128.996 ,127.996] dBm\r\n" +
			"Resolution:  1/256 dBm/bit\r\n" +
			"Array Size: [number of steps]")]
		public Int16[] Power
		{
			get
			{
				return this.power;
			}
			set
			{
				// Stores the caller's array reference without copying, so later edits to that
				// array change this request; a null array is stored as is.
				this.power = value;
			}
		}
		#endregion
	}
}
