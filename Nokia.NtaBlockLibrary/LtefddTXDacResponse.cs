using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Representation of LtefddTXDacResponse (inherited from LteResponseSubBlock)
    /// </summary>
    /// <remarks>Summary>Representation of LtefddTXDacResponse (inherited from LteResponseSubBlock)<Summary>
    /// <remarks>Summary>Representation of LtefddTXDacResponse (inherited from LteResponseSubBlock)<Summary>
    /// </remarks>
    public sealed class LtefddTXDacResponse : LteResponseSubBlock
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of LtefddTXDacResponse that represents Pass status 
        /// </summary>
        /// <remarks>Summary>Initializes an empty instance of LtefddTXDacResponse that represents Pass status<Summary>
        /// <remarks>Summary>Initializes an empty instance of LtefddTXDacResponse that represents Pass status<Summary>
        /// </remarks>
        public LtefddTXDacResponse()
            : base()
        {
        }

        /// <summary>
        /// Initializes an instance of LtefddTXDacResponse with specified band and channel
        /// </summary>
        /// <remarks>Summary>Initializes an instance of LtefddTXDacResponse with specified band and channel<Summary>
        /// <remarks>Summary>Initializes an instance of LtefddTXDacResponse with specified band and channel<Summary>
        /// </remarks>
        public LtefddTXDacResponse(LteBand rfBand, ushort channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Initializes an instance of LtefddTXDacResponse with specified status and additional info
        /// </summary>
        /// <remarks>Summary>Initializes an instance of LtefddTXDacResponse with specified status and additional info<Summary>
        /// <remarks>Summary>Initializes an instance of LtefddTXDacResponse with specified status and additional info<Summary>
        /// </remarks>
        public LtefddTXDacResponse(int status, int info)
            : base(status, info)
        {
        }
        #endregion

        #region SubBlock Members

        /// <summary>
        /// Returns the SubBlockType, in this case SubBlockType.LtefddTXDacResponse.
        /// </summary>
        /// <remarks/>
        public override SubBlockType SubBlockType
        {
            // The type is all this class adds to LteResponseSubBlock. Status, info, band and
            // channel live in the base, and the constructors pass them through unchanged.
            get { return SubBlockType.LtefddTXDacResponse; }
        }
        #endregion
    }
}
