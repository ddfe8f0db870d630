using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a CDMA2000 RX sync: the received power levels in Data.
    /// </summary>
    public sealed class Cdma2kRXSyncResponse : ResponseSubBlockData
    {

        public Cdma2kRXSyncResponse()
        {
        }

        /// <summary>
        /// Only status and info are set, because this type adds no fields of its own.
        /// </summary>
        public Cdma2kRXSyncResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.Cdma2kRXSyncResponse; }
        }
    }
}
