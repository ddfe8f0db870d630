using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// TdscdmaTxEvmMeasure class.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class TdscdmaTXEvmMeasure : InstrumentExtension
    {        

        #region Fields

        /// <summary>
        /// Extension ID
        /// </summary>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            // Fixed extension tag, shown first in the grid. Only BlockSlot is browsable. The
            // result properties are hidden plain auto-properties that read 0 until filled, so 0
            // cannot be told apart from an unset result. BlockSlot defaults to null, which the
            // description treats as measuring the template of the first burst in the frame.
            get { return InstrumentExtensionType.TdscdmaTXEvmMeasure; }
        }

        /// <summary>
        /// String used to identify the parts of the measurement that should be left out.
        /// </summary>
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. " +
         "\r \nIf not defined the template of the first burst in the frame is measured")]
        [PropertyOrder(1)]
        public string BlockSlot { get; set; }
        
        /// <summary>
        /// Largest RMS error vector magnitude in %
        /// </summary>
        [Description("Largest RMS Error vector Magnitude in %.")]
        [Browsable(false)]
        public double MaxRmsEvm { get; set; }

        /// <summary>
        /// Largest peak error vector magnitude in %
        /// </summary>
        [Description("Largest Peak Error vector Magnitude in %.")]
        [Browsable(false)]
        public double MaxPeakEvm { get; set; }

        /// <summary>
        /// EVM RMS of the demodulation reference symbols in %
        /// </summary>
        [Description("EVM of Demodulation reference symbols in %.")]
        [Browsable(false)]
        public double MagnitudeErrorRms { get; set; }
        
        /// <summary>
        /// Largest phase error RMS
        /// </summary>
        [Description("Largest Phase Error RMS")]
        [Browsable(false)]
        public double PhaseErrorRms { get; set; }
        
        /// <summary>
        /// IQ origin offset (relative carrier leakage power) in dB
        /// </summary>
        [Description("IQ Origin offset (relative carrier leakage power) in dB.")]
        [Browsable(false)]
        public double IqOriginOffset { get; set; }

        /// <summary>
        /// Peak frequency error in ppm relative to the carrier frequency
        /// </summary>
        [Description("Peak frequency error relative to carrier frequency in ppm.")]
        [Browsable(false)]
        public double FrequencyErrorPpm { get; set; }

        /// <summary>
        /// Peak frequency error in Hz relative to the carrier frequency
        /// </summary>
        [Description("Peak frequency error relative to carrier frequency in Hz.")]
        [Browsable(false)]
        public double FrequencyErrorHz { get; set; }

        /// <summary>
        /// Largest power in the error
        /// </summary>
        [Description("Largest power in the error.")]
        [Browsable(false)]
        public double PeakCodeDomainError { get; set; }

        /// <summary>
        /// Detected scramble code of PCDE [0-15] where the peak code domain error occured
        /// </summary>
        [Description("Detected scramble code of PCDE [0-15] where the peak code domain error occured.")]
        [Browsable(false)]
        public uint DetectedScrambleCode { get; set; }
        
        #endregion
    }
}
