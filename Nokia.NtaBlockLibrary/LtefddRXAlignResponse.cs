/*
 * Response sub-block for an LTE FDD RX alignment, carrying a status, an info code and a list of
 * 16-bit data words; every constructor forwards its arguments unchanged to ResponseSubBlockData.
 */
using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    public sealed class LtefddRXAlignResponse : ResponseSubBlockData
    {
        #region | Constructor |
        public LtefddRXAlignResponse()
            : base()
        {
        }

        public LtefddRXAlignResponse(List<UInt16> data)
            : base(data)
        {

        }

        public LtefddRXAlignResponse(int status, int info, List<UInt16> data)
            : base(status, info, data)
        {
        }

        public LtefddRXAlignResponse(int status, int info)
            : base(status, info)
        {
        }
        #endregion

        #region | Overwrites of ResponseSubBlockData |
        /// <summary>
        /// Fixed to LtefddRXAlignResponse so code holding a base reference can tell which alignment
        /// response this is.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LtefddRXAlignResponse;
            }
        }

        #endregion

        public override object Clone()
        {
            throw new System.NotImplementedException();
        }
    }
}
