using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// AccelerometerRawMeasureResponse
    /// </summary>
    public sealed class AccelerometerRawMeasureResponse : ResponseSubBlock
    {

        /// <summary>
        /// Both fields stay at 0 and null when the parameterless or status-only constructor is
        /// used.
        /// </summary>
        private ushort sizeOfRawSample;
        /// <summary>
        /// Nothing here ties RawData.Count to SizeOfRawSample; the two are set independently.
        /// </summary>
        private List<byte> rawData;

        /// <summary>
        /// Initializes a new instance of the <see cref="AccelerometerRawMeasureResponse"/> class
        /// </summary>
        public AccelerometerRawMeasureResponse()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccelerometerRawMeasureResponse"/> class
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="info">Info</param>
        public AccelerometerRawMeasureResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccelerometerRawMeasureResponse"/> class
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="info">Info</param>
        /// <param name="sizeOfRawSample">Size of raw sample</param>
        /// <param name="rawData">Raw data</param>
        public AccelerometerRawMeasureResponse(int status, int info, ushort sizeOfRawSample, List<byte> rawData)
            : base(status, info)
        {
            this.SizeOfRawSample = sizeOfRawSample;
            // The list reference is stored as given, so later changes by the caller show through
            // this response, and null is accepted.
            this.RawData = rawData;
        }

        /// <summary>
        /// Gets SubBlockType
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get
            {
                // Fixed per class, independent of the status, info and sample data.
                return SubBlockType.AccelerometerRawMeasureResponse;
            }
        }

        /// <summary>
        /// Gets or sets SizeOfRawSample
        /// </summary>
        public ushort SizeOfRawSample
        {
            get { return this.sizeOfRawSample; }

            set { this.sizeOfRawSample = value; }
        }

        /// <summary>
        /// Gets or sets RawData
        /// </summary>
        public List<byte> RawData
        {
            get { return this.rawData; }
            // Replaces the reference without copying; the getter hands out the same list, so
            // callers can change it in place.
            set { this.rawData = value; }
        }
    }
}
