/*
 * Response sub-block for an LTE TX alignment, carrying a status, an info code and a list of 16-bit
 * data words through ResponseSubBlockData; each constructor only forwards its arguments to the
 * matching base constructor.
 */
using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    public sealed class LteTXAlignResponse : ResponseSubBlockData
    {
        #region | Constructor |
        public LteTXAlignResponse()
            : base()
        {
        }

        public LteTXAlignResponse(List<UInt16> data)
            : base(data)
        {

        }

        public LteTXAlignResponse(int status, int info, List<UInt16> data)
            : base(status, info, data)
        {
        }

        public LteTXAlignResponse(int status, int info)
            : base(status, info)
        {
        }
        #endregion

        #region | Overwrites of ResponseSubBlockData |
        /// <summary>
        /// Identifies this response as LteTXAlignResponse so it can be told apart from other
        /// ResponseSubBlockData types.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LteTXAlignResponse;
            }
        }

        #endregion

        public override object Clone()
        {
            throw new System.NotImplementedException();
        }
    }
}
