/*
 * Describes a CDMA2000 transmit request whose per-step payload is raw 16-bit control words rather
 * than power levels. The public constructor routes its arguments through the property setters, so
 * the SpreadingFactor range check applies to constructed objects as well as to grid edits.
 * TxControlData holds the flat word array, DataSize says how many words form one step, and
 * NumberOfSteps derives the step count from the two. Reading TxControlData also pushes that count
 * into DataLengthEditor.dataArrayCount for the editor.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
	[TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
	public sealed class Cdma2kTXDacRequest : CdmaSubBlock
	{
		#region | member variable |	
		private UInt16 stepDuration;
		private UInt16 spreadingFactor=4;
		private Cdma2kRadio radioConfig=Cdma2kRadio.RC1;
		private UInt16 dataSize= 1;
		/// <summary>
		/// Starts as an empty array, so with the default DataSize of 1, NumberOfSteps is 0 before
		/// any data is set.
		/// </summary>
		private UInt16[] txControlData= new UInt16[0];
		#endregion

		#region | constructor |
		public Cdma2kTXDacRequest():base()
		{}

		private Cdma2kTXDacRequest(Cdma2kBand rfBand, string channel) : base (rfBand,channel)
		{}
		
		public Cdma2kTXDacRequest(Cdma2kBand rfBand, string channel,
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
			if (power != null)
			{
				this.TxControlData = new UInt16[power.Length];
				// Copies the raw bytes (length times two), so each signed value keeps its bit
				// pattern as unsigned: -1 becomes 65535 and 256 stays 256. A null power leaves
				// TxControlData as the empty default.
				Buffer.BlockCopy(power, 0, this.txControlData, 0, power.Length * sizeof(short));
			}
		}

		
		#endregion

		#region | overrides |
        [PropertyOrder(0)]
		public override SubBlockType SubBlockType
		{
			get
			{
				return SubBlockType.Cdma2kTXDacRequest;
			}
		}
		#endregion
		
		#region | properties |
        [PropertyOrder(4)]
        [Description("Spreading Factor\r\n" +
			"\n" +
			"Valid range: [4; 512]")]
		public UInt16 SpreadingFactor
		{
			get
			{
				return this.spreadingFactor;
			}
			set
			{
				UInt16 min=4;
				UInt16 max=512;
				// The bounds are inclusive: 4 and 512 are kept, while 3 or 513 throws and the
				// previous value stays.
				if(value < min || value > max)
				{ throw new System.ArgumentOutOfRangeException(String.Format("Range check: value={0} outside allowable range ({1}, {2})", value, min, max));}
				this.spreadingFactor = value;
			}
		}

        [Description("CDMA2K Radio Config\r\n" +
			"\n" +
			"1=RC1, 2=RC2, 3=RC3, 4=RC4")]
        [PropertyOrder(5)]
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

        /// <summary>
        /// No check here; the full UInt16 range is accepted, and 65535 chips at 1.2288 MHz is the
        /// 53.333 ms maximum.
        /// </summary>
        [Description("Specifies the duration of time for each of the TX steps.\r\n" +
              "\n" +
              "Unit of measure: CDMA2K chip time (1/1.2288*10^6) s)\r\n" +
              "Available Range: [0;53.333]ms\r\n" +
              "Resolution: 1 / (1.2288*10^6) s/bit")]
        [PropertyOrder(6)]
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

        [PropertyOrder(7)]
		[Description("Size of each TxControlData step\r\n" +
			"\n" +
			"Unit of measure is number of 16bit words (1=16bit, 2=32bit)")]
        public UInt16 DataSize
        {
            get
            {
                return this.dataSize;
            }
            set
            {
                this.dataSize = value;
            }
        }
        [PropertyOrder(8)]
        [Description("Number of steps to transmit")]
        [Editor(typeof(DataLengthEditor), typeof(UITypeEditor))]
        public UInt16 NumberOfSteps
        {
            get
            {
                // A DataSize of 0, or a length that is not a whole multiple of it, yields
                // UInt16.MaxValue as a marker: 6 words with DataSize 2 give 3 steps, but 5 words
                // give 65535.
                if (dataSize == 0) return UInt16.MaxValue;
                return (txControlData.Length % dataSize == 0) ? (UInt16)(txControlData.Length / dataSize) : UInt16.MaxValue;
            }
        }

        [Editor(typeof(CustomArrayEditor),typeof(UITypeEditor))]
        [PropertyOrder(9)]
        [Description("RF chipset vendor agreed content\r\n" +
			"\n" +
			"size of array is [NumberOfSteps]")]
        public UInt16[] TxControlData
        {
            get 
            {
                if (dataSize != 0)
                {
                    // This getter has a side effect: it refreshes the shared count read by
                    // DataLengthEditor. It is skipped when DataSize is 0 to avoid dividing by
                    // zero, and a trailing partial step is dropped, so 5 words with DataSize 2
                    // report 2.
                    DataLengthEditor.dataArrayCount = (UInt16)(txControlData.Length / dataSize);
                }
                return this.txControlData;
            }
            set
            {
                this.txControlData = value;
            }
        }
		#endregion
	}
}
