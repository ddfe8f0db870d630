using System.Collections.Generic;
using Nokia.NtaBlockLibrary.TranslationSupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Response to GsmTXAlignRequest or GsmTXAlignRequest2 (inherited from ResponseSubBlockData)
    /// </summary>
    /// <remarks>Summary>Response to GsmTXAlignRequest or GsmTXAlignRequest2 (inherited from ResponseSubBlockData)<Summary>
    /// <remarks>Summary>Response to GsmTXAlignRequest or GsmTXAlignRequest2 (inherited from ResponseSubBlockData)<Summary>
    /// </remarks>
    public sealed class GsmTXAlignResponse : ResponseSubBlockData
    {
        /// <summary>
        /// Initializes an empty instance of GsmTXAlignResponse that represents Pass status and data is empty
        /// </summary>
        public GsmTXAlignResponse()
            : base()
        {
        }

        /// <summary>
        /// Initializes an instance of GsmTXAlignResponse with specified data
        /// </summary>
        /// <param name="data">List of Unsigned short values</param>
        public GsmTXAlignResponse(List<ushort> data)
            : base(data)
        {
        }

        /// <summary>
        /// Initializes an instance of GsmTXAlignResponse with specified data, status and additional info
        /// </summary>
        /// <param name="data">List of Unsigned short values</param>
        /// <param name="info">Additional Response info</param>
        /// <param name="status">Response status</param>
        public GsmTXAlignResponse(int status, int info, List<ushort> data)
            : base(status, info, data)
        {
        }


        /// <summary>
        /// Initializes an instance of GsmTXAlignResponse with specified status and additional info
        /// </summary>
        /// <param name="info">Additional Response info</param>
        /// <param name="status">Response status</param>
        public GsmTXAlignResponse(int status, int info)
            : base(status, info)
        {
        }
        /// <summary>
        /// Gets the Subblock type of this subblock.
        /// </summary>
        /// <remarks/>
        public override SubBlockType SubBlockType
        {
            // One response type serves both GsmTXAlignRequest and GsmTXAlignRequest2, so the type
            // alone does not show which request produced it. Callers pair it with the request they
            // sent.
            get { return SubBlockType.GsmTXAlignResponse; }
        }
    }
}
