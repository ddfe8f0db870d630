using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Return FreqComp from instrument to test case in response to  
    /// GsmRXFreqCompCalibRequest or MultirawV2-DU(In case of auto freqcomp)
    /// </summary>
    public sealed class GsmRXFreqCompCalibResponse : ResponseSubBlockData
    {
        /// <summary>
        /// XML Serializer Constructor
        /// </summary>
        public GsmRXFreqCompCalibResponse()
        {
        }

        /// <summary>
        /// Data-only form. The list goes to the base constructor that takes data, and status and
        /// info are not passed.
        /// </summary>
        public GsmRXFreqCompCalibResponse(List<ushort> data)
            : base(data)
        {
        }

        /// <summary>
        /// Constructor: Status and info only
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public GsmRXFreqCompCalibResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Constructor: all fields
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        /// <param name="data"></param>
        public GsmRXFreqCompCalibResponse(int status, int info, List<ushort> data)
            : base(status, info, data)
        {
        }

        /// <summary>
        /// Fixed tag reported for this response, whether it answers GsmRXFreqCompCalibRequest or
        /// the auto freqcomp case.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXFreqCompCalibResponse; }
        }
    }
}
