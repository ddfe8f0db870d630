using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
//TdScdmaRXAlignResponse.cs

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class represents TD-SCDMA RX Alignment Response Sub block
    /// </summary>
    public sealed class TdScdmaRXAlignResponse : ResponseSubBlockData
    {
        #region constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public TdScdmaRXAlignResponse()
        {
        }


        /// <summary>
        /// Constructor for initializing the TdScdmaRXAlignResponse subblock
        /// </summary>
        /// <param name="data"></param>     
        public TdScdmaRXAlignResponse(List<ushort> data)
            : base(data)
        {
        }

        /// <summary>
        /// Constructor for initializing the TdScdmaRXAlignResponse subblock
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        /// <param name="data"></param>
        public TdScdmaRXAlignResponse(int status, int info, List<ushort> data)            
            : base(status, info, data)
        {
        }

        /// <summary>
        /// Constructor for initializing the TdScdmaRXAlignResponse subblock
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public TdScdmaRXAlignResponse(int status, int info)
            : base(status, info)
        {
        }
        #endregion

        #region properties

        #region PublicProperties

        /// <summary>
        /// Constant tag. The constructors only forward to the base: the data list alone, status and
        /// info with data, or status and info alone.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXAlignResponse; }
        }


        public override object Clone()
        {
            throw new NotImplementedException();
        }
        #endregion
        #endregion
    }
}
