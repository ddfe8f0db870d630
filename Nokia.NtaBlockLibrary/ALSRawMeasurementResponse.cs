//Filename: ALSRawMeasurementResponse.cs

using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class represents response subblock for ALS Raw Measurement
    /// </summary>
    public sealed class ALSRawMeasurementResponse : ResponseSubBlock
    {
        private ushort sizeOfRawSample;
        /// <summary>
        /// The list is stored by reference, not copied, so later changes to the caller's list show
        /// through RawData.
        /// </summary>
        private List<byte> rawData;

        #region constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public ALSRawMeasurementResponse()
        {
        }

        /// <summary>
        /// constructor for status and info
        /// </summary>
        /// <param name="status">response status</param>
        /// <param name="info">response info</param>
        public ALSRawMeasurementResponse(int status, int info)
            : base(status, info)
        {

        }

        /// <summary>
        /// ALSRawMeasurement Constructor
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        /// <param name="sizeOfRawSample"></param>
        /// <param name="rawData"></param>
        public ALSRawMeasurementResponse(int status, int info, ushort sizeOfRawSample, List<byte> rawData)
            : base(status, info)
        {
            // Both values go through the properties, which store them unchecked; a null rawData
            // stays null.
            SizeOfRawSample = sizeOfRawSample;
            RawData = rawData;

        }
        #endregion

        #region properties

        /// <summary>
        /// Constant tag for this subblock; it does not depend on any field.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get
            {
                return Nokia.NtaBlockLibrary.SubBlockType.ALSRawMeasurementResponse;
            }
        }

        /// <summary>
        /// Stored separately from RawData; nothing here ties it to the list length.
        /// </summary>
        public ushort SizeOfRawSample
        {
            get
            {
                return sizeOfRawSample;
            }
            set
            {
                sizeOfRawSample = value;
            }
        }

        public List<byte> RawData
        {
            get
            {
                return rawData;
            }
            set
            {
                rawData = value;
            }
        }
        #endregion

        public override object Clone()
        {
            throw new System.NotImplementedException();
        }
    }
}
