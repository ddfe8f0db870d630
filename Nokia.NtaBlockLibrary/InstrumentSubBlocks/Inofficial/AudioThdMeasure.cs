/*
 * Describes an instrument extension for an audio THD measurement. Properties in the Input category
 * set up the measurement and appear in the grid in PropertyOrder sequence. Hidden properties hold
 * the results: THD in dB and as distortion, RMS voltage, and peak frequency and power.
 * InstrumentExtentionType gives a fixed tag, and ToString gives a fixed name.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks.Inofficial
{
    [TypeConverter(typeof(PropertySorter))]
    public class AudioThdMeasure : InstrumentExtension
    {
        // measureType can have two values: 0 - SingleEnded, 1 - Differential
        public enum MeasureType
        {
            /// <summary>
            /// XmlEnum makes XML serialization write the numbers 0 and 1 instead of the member
            /// names, and read them back the same way.
            /// </summary>
            [XmlEnum("0")]
            SingleEnded = 0,
            [XmlEnum("1")]
            Differential = 1
        }

        public enum FreqFilterType
        {
            /// <summary>
            /// Serialized as the numbers 0 to 3, for the same reason as MeasureType.
            /// </summary>
            [XmlEnum("0")]
            None = 0,
            [XmlEnum("1")]
            LowOnly = 1,
            [XmlEnum("2")]
            HighOnly = 2,
            [XmlEnum("3")]
            LowAndHigh = 3
        }

        /// <summary>
        /// Starts as NaN, so an unset frequency can be told apart from 0 Hz. NaN compares unequal
        /// to every value, itself included, so double.IsNaN is the test to use.
        /// </summary>
        private double frequency = Double.NaN;

        private int averageCount;

        [Category("Input"), PropertyOrder(1), Description("Frequency given in Hz.")]
        public double Frequency { get { return (frequency); } set { frequency = value; } }

        [Description("No averaging is done when the value is 0 or 1."),PropertyOrder(2),Category("Input")]
        public int AverageCount { get { return averageCount; } set { averageCount = value; } }

        [PropertyOrder(3), Description("The highest expected amplitude in the signal."), Category("Input")]
        public double ExpectedAmplitude { get; set; }

        [Description("This option sets the number (n) of the highest harmonic included in the distortion calculation, where 'n' is between 2 and 64 (2 is default). For example, the harmonic with a frequency twice that of the fundamental is the second harmonic (n=2)."), PropertyOrder(4), Category("Input")]
        public int NumberOfHighestHarmonic { get; set; }

        [PropertyOrder(5), Description("Select the type of measurement : SingleEnded / Differential"), Category("Input")]
        public MeasureType MeasurementType { get; set; }

        [Description("Select the type of Frequency Filter : None / Low Only / High only/	LowAndHigh"), PropertyOrder(6), Category("Input")]
        public FreqFilterType FrequencyFilterType { get; set; }

        [Description("Filter_LowFreq[Hz] , low frequency of the bandpass filter"), Category("Input"), PropertyOrder(7)]
        public int BandpassFilter_LowFreq { get; set; }

        [PropertyOrder(8), Category("Input"), Description("Filter_HighFreq[Hz] , High frequency of the bandpass filter")]
        public int BandpassFilter_HighFreq { get; set; }

        /// <summary>
        /// Result values are hidden from the grid and hold 0 until assigned.
        /// </summary>
        [Browsable(false)]
        public double Thd_dB { get; set; }

        [Browsable(false)]
        public double Thd_Distortion { get; set; }

        [Browsable(false)]
        public double V_Rms { get; set; }

        [Browsable(false)]
        public double Frequency_Peak { get; set; }

        [Browsable(false)]
        public double Power_Peak { get; set; }


        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.AudioThdMeasure; }
        }

        /// <summary>
        /// Returns the same text for every instance, so a grid or list shows this short name rather
        /// than the type's full name.
        /// </summary>
        public override string ToString()
        {
            return "AudioThdMeasure";
        }
    }
}
