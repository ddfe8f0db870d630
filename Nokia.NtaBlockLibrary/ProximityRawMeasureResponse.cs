/*
 * Response sub-block returning raw proximity sensor bytes together with a declared sample size,
 * besides the status and info kept by its base.
 */
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    public sealed class ProximityRawMeasureResponse : ResponseSubBlock
    {
        private ushort sizeOfRawSample;
        private List<byte> rawData;
                
        public ProximityRawMeasureResponse() { } 
        public ProximityRawMeasureResponse(int status, int info) : base(status, info) { }
        public ProximityRawMeasureResponse(int status, int info, ushort sizeOfRawSample, List<byte> rawData) : base(status, info)
        {
            SizeOfRawSample = sizeOfRawSample;
            RawData = rawData;
        }

        public override SubBlockType SubBlockType { get { return SubBlockType.ProximityRawMeasureResponse; } }

        /// <summary>
        /// Stored separately from RawData; nothing here checks that it matches RawData.Count, and
        /// RawData stays null until set.
        /// </summary>
        public ushort SizeOfRawSample
        {
            get { return sizeOfRawSample; }
            set { sizeOfRawSample = value; }
        }

        public List<byte> RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }
    }
}
