using System.ComponentModel;
using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Representation of Cdma2kRXGainCalibResponse (inherited from ResponseSubBlockData)
    /// </summary>
    /// <remarks>Summary>Representation of Cdma2kRXGainCalibResponse (inherited from ResponseSubBlockData)<Summary>
    /// <remarks>Summary>Representation of Cdma2kRXGainCalibResponse (inherited from ResponseSubBlockData)<Summary>
    /// </remarks>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kRXGainCalibResponse : ResponseSubBlockData
    {
        /// <summary>
        /// The parameterless constructor leaves status, info and data at the ResponseSubBlockData
        /// defaults.
        /// </summary>
        public Cdma2kRXGainCalibResponse(): base()
        {
        }

        /// <summary>
        /// Initializes an instance of Cdma2kRXGainCalibResponse with specified data
        /// </summary>
        /// <remarks>Summary>Initializes an instance of Cdma2kRXGainCalibResponse with specified data<Summary>
        /// <remarks>Summary>Initializes an instance of Cdma2kRXGainCalibResponse with specified data<Summary>
        /// </remarks>
        public Cdma2kRXGainCalibResponse(List<ushort> data)
            : base(data)
        {
        }

        /// <summary>
        /// Initializes an instance of Cdma2kRXGainCalibResponse with specified data, status and additional info
        /// </summary>
        /// <remarks>Summary>Initializes an instance of Cdma2kRXGainCalibResponse with specified data, status and additional info<Summary>
        /// <remarks>Summary>Initializes an instance of Cdma2kRXGainCalibResponse with specified data, status and additional info<Summary>
        /// </remarks>
        public Cdma2kRXGainCalibResponse(int status, int info, List<ushort> data)
            : base(status, info, data)
        {
        }

      
        #region SubBlock Members

        /// <summary>
        /// Returns the SubBlockType, in this case SubBlockType.Cdma2kRXGainCalibResponse.
        /// </summary>
        /// <remarks/>
        public override SubBlockType SubBlockType
        {
            // The type is fixed per class, so every instance reports it whatever its data or
            // status holds. The matching request reports SubBlockType.Cdma2kRXGainCalibRequest
            // instead, and that difference is what separates the two directions of the same
            // calibration.
            get { return SubBlockType.Cdma2kRXGainCalibResponse; }
        }

        #endregion
    }
}
