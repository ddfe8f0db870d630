/*
 * Response sub-block for Gsm RX alignment whose payload is a List<ushort> handed to
 * ResponseSubBlockData; the class adds only its fixed SubBlockType tag, and the status/info form
 * carries no data.
 */
namespace Nokia.NtaBlockLibrary
{
    using System.Collections.Generic;

    public sealed class GsmRXAlignResponse : ResponseSubBlockData
    {
        public GsmRXAlignResponse()
        {
        }

        public GsmRXAlignResponse(int status, int info, List<ushort> data) : base(status, info, data)
        {
        }

        public GsmRXAlignResponse(int status, int info) : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.GsmRXAlignResponse;
            }
        }
    }
}
