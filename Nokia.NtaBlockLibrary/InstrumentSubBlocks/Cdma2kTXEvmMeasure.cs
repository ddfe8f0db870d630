using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Cdma2k extension for EVM measurements. Blocks and slots contains template for the measurement.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class Cdma2kTXEvmMeasure : InstrumentExtension
    {
        /// <summary>
        /// Gets the InstrumentExtensionType, in this case InstrumentExtensionType.Cdma2kTXEvmMeasure.
        /// </summary>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            // The result properties below are Browsable(false) and hold measured values, so only
            // BlockSlot, NoOfFollowingSteps and MeasurementDuration show in the property grid for
            // editing.
            get { return InstrumentExtensionType.Cdma2kTXEvmMeasure; }
        }

        [PropertyOrder(1)]
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r " +
        "\nIf not defined the template of the first burst in the frame is measured")]
        public string BlockSlot { get; set; }

        [PropertyOrder(2)]
        [Description("Consequently measured steps.")]
        public uint NoOfFollowingSteps { get; set; }

        /// <summary>
        /// Counted in ticks of the 1.2288 MHz clock: 1228800 ticks is one second, and 24576 ticks
        /// is one 20 ms frame.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Duration in 1.2288 MHz clock ticks.")]
        public uint MeasurementDuration { get; set; }


        /// <remarks>
        /// The largest value of RMS EVM
        /// </remarks>
        [Browsable(false)]
        [Description("Largest RMS Error vector Magnitude in %.")]
        public double MaxRmsEvm { get; set; }


        /// <remarks>
        /// The largest value of peak EVM
        /// </remarks>
        [Browsable(false)]
        [Description("Largest Peak Error vector Magnitude in %.")]
        public double MaxPeakEvm { get; set; }

        /// <remarks>
        /// IQ origin offset
        /// </remarks>
        [Browsable(false)]
        [Description("IQ Origin offset (relative carrier leakage power) in dB.")]
        public double IqOriginOffset { get; set; }

        /// <remarks>
        /// Rho waveform quality factor
        /// </remarks>
        [Browsable(false)]
        [Description("Rho waveform quality factor.")]
        public double Rho { get; set; }

        /// <remarks>
        /// Peak frequency error in ppm
        /// </remarks>
         [Description("Peak frequency error relative to carrier frequency in ppm.")]
        [Browsable(false)]
        public double FrequencyErrorPpm { get; set; }

        /// <remarks>
        /// Peak frequency error in Hz
        /// </remarks>
        [Browsable(false)]
        [Description("Peak frequency error relative to carrier frequency in Hz.")]
        public double FrequencyErrorHz { get; set; }

        /// <remarks>
        /// Transmit time error
        /// </remarks>
        [Browsable(false)]
        [Description("Transmit time error")]
        public double TransmitTimeError { get; set; }


        /// <summary>
        /// The default constructor of Cdma2kTXEvmMeasure.
        /// </summary>
        public Cdma2kTXEvmMeasure()
        {

        }
    }


}
