namespace Nokia.NtaBlockLibrary
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Nokia.NtaBlockLibrary.UISupport;

    /// <summary>
    /// The batch subblock to generate FM radio TX signal
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class FMRadioTXDacRequest : SubBlock, ISerializable
    {
        [NonSerialized]
        uint frequency;
        //Inputs
        ushort stepTime;
        List<ushort> txPowerControlData;
        List<AudioPoint> audioPoints;

        /// <summary>
        /// Initializes a new instance of the FMRadioTXDacRequest class.
        /// </summary>
        public FMRadioTXDacRequest()
        {
            // Both lists are created up front so NumOfAudioPoints and NumOfTxPowerControlData read
            // 0 instead of throwing on a default instance.
            this.audioPoints = new List<AudioPoint>();
            this.txPowerControlData = new List<ushort>();
        }

        /// <summary>
        /// Initializes a new instance of the FMRadioTXDacRequest class.
        /// </summary>
        /// <param name="frequency">frequency</param>
        /// <param name="stepTime">step time</param>
        /// <param name="audioPoints">collection of descrete audio points on which to generate signal</param>
        /// <param name="txPowerControlData">collection of up to 24 samples which determine the internal settings to set when a signal is played</param>
        public FMRadioTXDacRequest(uint frequency, ushort stepTime, List<AudioPoint> audioPoints, List<ushort> txPowerControlData)
        {
            // Goes through the property setters, which store the values unchecked.
            this.Frequency = frequency;
            this.StepTime = stepTime;
            // These lists are stored by reference from the caller; a null argument makes the
            // matching count property throw on first read.
            this.audioPoints = audioPoints;
            this.txPowerControlData = txPowerControlData;
        }

        /// <summary>
        /// Gets returns the type of this subblock
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.FMRadioTXDacRequest;
            }
        }

        /// <summary>
        /// gets or sets the TX Frequency (4 bytes)
        /// </summary>
        [PropertyOrder(1)]
        [Description("TX Frequency [kHz]\r\n\nRange [0, 42949672.96] MHz\r\n")]
        public uint Frequency
        {
            get { return this.frequency; }
            set { this.frequency = value; }
        }

        /// <summary>
        /// gets or sets the step time
        /// </summary>
        [PropertyOrder(2)]
        public ushort StepTime
        {
            get { return this.stepTime; }
            set { this.stepTime = value; }
        }

        /// <summary>
        /// Gets the number of desrete audio frequencies on which to generate signal
        /// </summary>
        [Description("Number of audio frequencies to generate signal on")]
        [PropertyOrder(3)]
        public ushort NumOfAudioPoints
        {
            // Cast to ushort, so a list of 65536 points would report 0. Each count is ordered just
            // ahead of its list (3 before 4, 5 before 6) for PropertySorter.
            get { return (ushort)this.audioPoints.Count; }
        }

        /// <summary>
        /// gets or sets the collection of descrete audio points on which to genrate signal at those specific frequencies
        /// </summary>
        [PropertyOrder(4)]
        [Description("Collection of descrete audio points on which to generate signal")]
        public List<AudioPoint> AudioPoints
        {
            get { return this.audioPoints; }
            set { this.audioPoints = value; }
        }

        /// <summary>
        /// Gets the number of elements in the Tx control data
        /// </summary>
        [Description("Number of points in Tx Power Control Data collection")]
        [PropertyOrder(5)]
        public ushort NumOfTxPowerControlData
        {
            // Same ushort cast as NumOfAudioPoints; the constructor's doc speaks of up to 24
            // samples, well inside that range.
            get { return (ushort)this.txPowerControlData.Count; }
        }

        /// <summary>
        /// gets or sets the collection of Tx power control data
        /// </summary>
        [Description("Collection of TX Radio specific content")]
        [PropertyOrder(6)]
        public List<ushort> TxPowerControlData
        {
            get { return this.txPowerControlData; }
            set { this.txPowerControlData = value; }
        }
    }
}
