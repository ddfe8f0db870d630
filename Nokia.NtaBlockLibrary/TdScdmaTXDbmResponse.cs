/*
 * TD-SCDMA TX dBm response that sets only its sub-block type and passes status and info on to
 * TdScdmaResponseSubBlock.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Answer to a TD-SCDMA TX dBm request.
    /// </summary>
    public sealed class TdScdmaTXDbmResponse : TdScdmaResponseSubBlock
    {

        public TdScdmaTXDbmResponse()
        {
        }

        public TdScdmaTXDbmResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaTXDbmResponse; }
        }
    }
}
