using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a GSM RX sync: the measured values in Data.
    /// </summary>
    public sealed class GsmRXSyncResponse : ResponseSubBlockData
    {

        public GsmRXSyncResponse()
        {
        }

        /// <summary>
        /// Derives from ResponseSubBlockData, so unlike GsmResponseSubBlock results it keeps no
        /// band or channel.
        /// </summary>
        public GsmRXSyncResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXSyncResponse; }
        }
    }
}
