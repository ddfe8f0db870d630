/*
 * TD-SCDMA TX DAC response with no fields of its own; its state is the band, channel, status and
 * info of TdScdmaResponseSubBlock. Clone throws NotImplementedException.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    public sealed class TdScdmaTXDacResponse
                                    : TdScdmaResponseSubBlock
    {

        /// <summary>
        /// Needed for serialization
        /// </summary>
        public TdScdmaTXDacResponse()
            : base()
        {
        }
		
        /// <summary>
        /// A simple constructor
        /// </summary>
        public TdScdmaTXDacResponse(
            int status
            , int info
            , TdScdmaBand rfBand
            , ushort channel
            )
            : base(rfBand, channel)
        {
            // The base constructor receives band and channel only, so status and info are assigned
            // here afterwards through the properties.
            this.Status = status;
            this.Info = info;
        }

        // A constructor used when serializing from a file.
        public TdScdmaTXDacResponse(int status, int info)
            : base(status, info)
        {
        }
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.TdScdmaTXDacResponse;
            }
        }

        public override object Clone()
        {
            throw new NotImplementedException();
        }
    }
}
