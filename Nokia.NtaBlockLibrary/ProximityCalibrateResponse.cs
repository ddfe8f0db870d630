/*
 * Response sub-block for a proximity sensor calibration; besides status and info it holds
 * calibration bytes and a separately declared size for them.
 */
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    public sealed class ProximityCalibrateResponse : ResponseSubBlock
    {
        /// <summary>
        /// Kept apart from CalibData: setting one never updates the other, so a list of 10 bytes
        /// can sit beside a size of 0.
        /// </summary>
        private ushort sizeOfCalibData;
        private List<byte> calibData;
        public ProximityCalibrateResponse() : base() { }
        public ProximityCalibrateResponse(int status, int info) : base(status, info) { }
        public ProximityCalibrateResponse(int status, int info, ushort sizeOfCalibData, List<byte> calibData)
            : base(status, info)
        {
            this.SizeOfCalibData = sizeOfCalibData;
            // Keeps the caller's list itself, not a copy. A null list is stored as null, which is
            // also the state after the two shorter constructors.
            this.CalibData = calibData;
        }
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.ProximityCalibrateResponse;
            }
        }
        public ushort SizeOfCalibData
        {
            get
            {
                return sizeOfCalibData;
            }
            set
            {
                sizeOfCalibData = value;
            }
        }
        public List<byte> CalibData
        {
            get
            {
                return calibData;
            }
            set
            {
                calibData = value;
            }
        }
        public override object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }
    }
}
