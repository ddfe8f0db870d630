using System;
using System.Security.Permissions;
using System.ComponentModel;

using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class can be used to specify the configuration of a RF stop operation. 
    /// </summary>   
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class RfStopResponse : ResponseSubBlock
    {
        #region Public Properties

        /// <summary>
        /// Defines Sub Block for Gsm RFStop. 
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // Fixed type tag; every instance reports RfStopResponse. Status and info, when given,
            // are passed unchanged to the ResponseSubBlock base constructor.
            get { return SubBlockType.RfStopResponse; }
        }
        #endregion

        ///<summary>
        ///Creates an instance of <see cref="RfStopResponse"/>.
        ///</summary>

        public RfStopResponse()
        {
        }
        /// <summary>
        /// Creates an instance of <see cref="RfStopResponse"/> using the given values.
        /// </summary>
        public RfStopResponse(int status, int info)
            : base(status, info)
        {
        }
    }
}
