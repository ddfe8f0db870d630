/*
 * Carries the response to storing RF calibration values. It adds no data of its own beyond the
 * fixed block tag and the status and info passed to ResponseSubBlock.
 */
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
   public sealed class RfCalibrationValuesStoreResponse : ResponseSubBlock
    {
       #region ISubBlock Members

       public override SubBlockType SubBlockType
       {
           get { return SubBlockType.RfCalibrationValuesStoreResponse; }
       }

       public RfCalibrationValuesStoreResponse()
       {
       }

       public RfCalibrationValuesStoreResponse(int status, int info) : 
           base(status,info)
       { 
       }
       #endregion
    }
}
