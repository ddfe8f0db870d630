//RfInitResponse.cs

using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class represents response subblock for Init.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class RfInitResponse : ResponseSubBlock
    {
        #region constructors
        /// <summary>
        /// Constructor for initializing the RfInitResponse subblock.
        /// </summary>
        public RfInitResponse()
        {
        }

        /// <summary>
        /// Constructor for initializing the RfInitResponse subblock.
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public RfInitResponse(int status, int info)
            : base(status, info)
        {
        }
        #endregion

        #region properties
        #region PublicProperties

        /// <summary>
        /// Marked serializable and sorted for display. It adds no fields, so it carries only the
        /// base status and info.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.RfInitResponse; }
        }
        #endregion
        #endregion
    }
}
