/*
 * Holds the settings of one arbitrary-waveform transmit request: the radio system, band, channel
 * and signal path, then a stepped waveform given by a step duration, a step count, a configuration
 * pattern and the words per step, followed by the raw data words. Each value sits in its own field
 * behind a plain get/set property. No code here ties the counts to the length of DataArray.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Transmits an arbitrary waveform.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class ArbTXRequest : SubBlock
    {
        /// <summary>
        /// Enum and ushort fields start at zero until set, while channel and dataArray stay null
        /// until assigned.
        /// </summary>
        private RFMode system;
        private ushort rfBand;
        /// <summary>
        /// Kept as text, unlike the numeric band, so its form is whatever the caller supplies.
        /// </summary>
        private string channel;
        private RFSignalPath rfSignalPath;
        private ushort stepDuration;
        private ushort numberOfSteps;
        private ushort configPattern;
        private ushort dataLength;
        /// <summary>
        /// The DataArray description asks for NumberOfSteps times DataLength entries, so 4 steps of
        /// 8 words give 32, but no setter checks or resizes the array.
        /// </summary>
        private ushort[] dataArray;

        public ArbTXRequest()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed for the class, so every instance reports this type whatever its settings.
            get { return SubBlockType.ArbTXRequest; }
        }

        /// <summary>
        /// Radio system
        /// </summary>
        [PropertyOrder(1)]
        [Description("Radio system")]
        public RFMode System
        {
            get { return this.system; }
            set { this.system = value; }
        }

        /// <summary>
        /// Band of the radio system
        /// </summary>
        [PropertyOrder(2)]
        [Description("Band of the radio system")]
        public ushort RFBand
        {
            get { return this.rfBand; }
            set { this.rfBand = value; }
        }

        /// <summary>
        /// Channel
        /// </summary>
        [PropertyOrder(3)]
        [Description("Channel")]
        public string Channel
        {
            get { return this.channel; }
            set { this.channel = value; }
        }

        /// <summary>
        /// RF signal path (0: main path, 1: diversity path)
        /// </summary>
        [PropertyOrder(4)]
        [Description("RF signal path (0: main path, 1: diversity path)")]
        public RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }

        /// <summary>
        /// Duration of one step
        /// </summary>
        [PropertyOrder(5)]
        [Description("Duration of one step")]
        public ushort StepDuration
        {
            get { return this.stepDuration; }
            set { this.stepDuration = value; }
        }

        /// <summary>
        /// Number of steps
        /// </summary>
        [PropertyOrder(6)]
        [Description("Number of steps")]
        public ushort NumberOfSteps
        {
            get { return this.numberOfSteps; }
            set { this.numberOfSteps = value; }
        }

        /// <summary>
        /// Configuration pattern
        /// </summary>
        [PropertyOrder(7)]
        [Description("Configuration pattern")]
        public ushort ConfigPattern
        {
            get { return this.configPattern; }
            set { this.configPattern = value; }
        }

        /// <summary>
        /// Data words per step
        /// </summary>
        [PropertyOrder(8)]
        [Description("Data words per step")]
        public ushort DataLength
        {
            get { return this.dataLength; }
            // Changing this after DataArray is filled leaves the array at its old length.
            set { this.dataLength = value; }
        }

        /// <summary>
        /// Waveform data: NumberOfSteps * DataLength words
        /// </summary>
        [PropertyOrder(9)]
        [Description("Waveform data: NumberOfSteps * DataLength words")]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        public ushort[] DataArray
        {
            get { return this.dataArray; }
            set { this.dataArray = value; }
        }
    }
}
