using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Response carrying a list of UInt16 values. Every constructor hands its arguments straight to
    /// the ResponseSubBlockData base; the list is passed on, not inspected here.
    /// </summary>
    public sealed class WcdmaTXAlignResponse : ResponseSubBlockData
    {
        #region Public constructors

        /// <summary>
        /// Creates an instance of <see cref="WcdmaTXAlignResponse"/> using the given values.
        /// </summary>
        public WcdmaTXAlignResponse() 
        {
        }

        
        public WcdmaTXAlignResponse(List<UInt16> data)
            : base(data)
	    {
	    }

        public WcdmaTXAlignResponse(int status, int info, List<UInt16> data)
            : base(status, info, data)
	    {
	    }

        public WcdmaTXAlignResponse(int status, int info)
            : base(status, info)
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Returns current subblock type: WcdmaTXAlignResponse.
        /// Can be used confirm the instance data type.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaTXAlignResponse; }
        }
        #endregion
    }
}
