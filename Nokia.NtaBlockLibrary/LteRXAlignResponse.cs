/*
 * Response subblock tagged SubBlockType.LteRXAlignResponse; its constructors pass status, info and
 * raw ushort data straight to ResponseSubBlockData and add no fields of their own.
 */
using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    public sealed class LteRXAlignResponse : ResponseSubBlockData
    {
        
        public LteRXAlignResponse()
            : base()
        { }
        public LteRXAlignResponse(List<ushort> data)
            : base(data)
        { }
        public LteRXAlignResponse(int status, int info, List<ushort> data)
            : base(status, info, data)
        { }
        

        public LteRXAlignResponse(int status, int info)
            : base(status, info)
        { }

        /// <summary>
        /// Fixed tag that tells this response apart from other subblock types.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LteRXAlignResponse; }
        }
    }
}
