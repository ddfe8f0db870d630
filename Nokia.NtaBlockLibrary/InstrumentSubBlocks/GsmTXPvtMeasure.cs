using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Information about the GSM TX Power and Power Versus Time
    /// </summary>
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public class GsmTXPvtMeasure : InstrumentExtension
    {
        /// <summary>
        /// Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. 
        /// \r \nIf not defined the template of the first burst in the frame is measured
        /// </summary>
        [Description("Used to identify which slots of the signal should be measured or if the measurement is " +
                                        "on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        [PropertyOrder(1)]
		public String BlockSlot { get; set; }
		/// <summary>
		/// Currently not supported.
		/// \r\nArray of power measured at the given time. The time is relative to start of 1st symbol ( start t start ). 
        /// \r \n This result is not available from all instruments. (Only PXI)
		/// </summary>
        [PropertyOrder(2)]
        [Description("Currently not supported.\r\nArray of power measured at the given time. The time is " +
                                        "relative to start of 1st symbol ( start t start ). \r \n" +
                                        " This result is not available from all instruments. (Only PXI)")]
        public double[] TimePoint { get; set; }
		/// <summary>
        /// Percentage of GSM Power measurement that passed when compared to the 3GPP template.
        /// </summary>
        [Browsable(false)]
        public double TemplatePassPct { get; set; }

		/// <summary>
		/// Power value measured at the given time. The time vector is return by the modem.
		/// </summary>
		[Browsable(false)]
        public double[] PowerAtTime { get; set; }

		/// <summary>
        /// Modulation Scheme of each burst
        /// </summary>
        [Browsable(false)]
        public GsmModulation[] ModScheme { get; set; }

        /// <summary>
        /// Empty constructor.
        /// </summary>
        public GsmTXPvtMeasure()
        {
        }

        /// <summary>
        /// Unique identifier for this Instrument Extension type.
        /// </summary>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get
            {
                // A constant for this class, so every instance reports the same extension type
                // whatever result properties it holds.
                return InstrumentExtensionType.GsmTXPvtMeasure;
            }
        }
    }
}
