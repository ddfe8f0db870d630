using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Answer to an LTE TDD TX dBm request.
    /// </summary>
    public sealed class LtetddTXDbmResponse : LteResponseSubBlock
    {

        public LtetddTXDbmResponse()
        {
        }

        public LtetddTXDbmResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Constant for every instance; status and info never change the reported block type.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LtetddTXDbmResponse; }
        }
    }
}
