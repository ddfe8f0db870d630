using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Answer to an RF IC read request: the words read in Data.
    /// </summary>
    public sealed class RfIcReadResponse : ResponseSubBlockData
    {

        public RfIcReadResponse()
        {
        }

        public RfIcReadResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Only this constructor supplies the read words; the data list goes to the base unchanged.
        /// </summary>
        public RfIcReadResponse(int status, int info, List<ushort> data)
            : base(status, info, data)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.RfIcReadResponse; }
        }
    }
}
