/*
 * Holds the settings an FFT-based TX analyser instrument extension uses to measure a sub block,
 * plus arrays for the measured power and frequency error. The settings are editable in a property
 * grid in PropertyOrder order, while the two result arrays are hidden from it.
 */
using System;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
	[TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
	public class FftTXAnalyser : InstrumentExtension
	{
		#region | member variable |	
		/// <summary>
		/// NaN marks a setting that was never given; test with double.IsNaN, since NaN compares
		/// unequal even to itself.
		/// </summary>
		private double expectedLevel = double.NaN;		
		private double freqOffset = double.NaN;
		private double freqSpan = double.NaN;
		private double resolution = double.NaN;			
		#endregion

		#region | constructors |		
		public FftTXAnalyser()
		{
		}
		#endregion

		#region | overrides |

        [Nokia.NtaBlockLibrary.UISupport.PropertyOrder(0)]
		public override InstrumentExtensionType InstrumentExtentionType
		{
			get { return InstrumentExtensionType.FftTXAnalyser; }
		}
		#endregion
			
		#region | properties |
        [Nokia.NtaBlockLibrary.UISupport.PropertyOrder(1)]
		[Description("Used to identify which slots of the signal should be measured" +
		" or if the measurement is on multiple sub blocks")]
		public string BlockSlot
		{
			get; set;
		}

        [Nokia.NtaBlockLibrary.UISupport.PropertyOrder(2)]
		[Description("Used to determine instrument RX gain setting and trigger level")]
		public double ExpectedLevel
		{
			get
			{
				return this.expectedLevel;
			}
			set
			{
				this.expectedLevel = value;
			}
		}

        [Nokia.NtaBlockLibrary.UISupport.PropertyOrder(3)]
		[Description("Frequency Offset [MHz] to the channel of the sub block")]
		public double FreqOffset
		{
			get
			{
				return this.freqOffset;
			}
			set
			{
				this.freqOffset = value;
			}
		}

        /// <summary>
        /// The setter does not restrict the value to the listed spans; any double, including NaN,
        /// is stored.
        /// </summary>
        [Description("Frequency Span range [MHz]: 1.25,2.5,5,10,20,40")]
        [Nokia.NtaBlockLibrary.UISupport.PropertyOrder(4)]
        public double FreqSpan
        {
            get
            {
                return freqSpan;
            }
            set
            {
                freqSpan = value;
            }
        }
		
        [Nokia.NtaBlockLibrary.UISupport.PropertyOrder(5)]
        [Description("PPM for FreqErr")]
		public double Resolution
		{
			get
			{
				return this.resolution;
			}
			set
			{
				this.resolution = value;
			}
		}
			
		/// <summary>
		/// Null until assigned; Browsable(false) keeps these result arrays out of the property
		/// grid.
		/// </summary>
		[Browsable(false)]
		public double[] Power
		{
			get; set;
		}
	
		[Browsable(false)]
		public double[] FreqErr
		{
			get; set;
		}	
		#endregion
	}
}
