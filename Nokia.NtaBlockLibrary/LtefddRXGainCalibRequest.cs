using System.Collections.Generic;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This subblock is used to perform a receiver gain calibration based on input data from the caller. The individual measurement settings can can freely configured from the available list. Multiple settings can also be used in series, up to max 100 measurements per block.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtefddRXGainCalibRequest : LteSubBlockPoints
    {
        public LtefddRXGainCalibRequest()
            : base()
        {
        }

        /// <summary>
        /// The list is handed to LteSubBlockPoints as given. The 100-measurement limit in the
        /// summary is not checked here.
        /// </summary>
        public LtefddRXGainCalibRequest(List<LteRXPoint> points)
            : base(points)
        {
        }

        /// <summary>
        /// This method is used to get the subblock type for the subblock
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LtefddRXGainCalibRequest; }
        }

    }
}
