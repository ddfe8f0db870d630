using System;
//FMRadioRXRFTriggerResponse.cs

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class represents response subblock for FM Radio RX RF Trigger.
    /// </summary>
    public sealed class FMRadioRXRFTriggerResponse : ResponseSubBlock
    {
        #region constructors
        /// <summary>
        /// Constructor for initializing the FMRadioRXRFTriggerResponse subblock.
        /// </summary>
        public FMRadioRXRFTriggerResponse()
        {
        }

        /// <summary>
        /// Constructor for initializing the FMRadioRXRFTriggerResponse subblock.
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public FMRadioRXRFTriggerResponse(int status, int info)
            : base(status, info)
        {
        }
        #endregion

        #region properties
        #region PublicProperties

        /// <summary>
        /// Property for subblock type.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // Constant tag. The class has no fields of its own, so the base status and info are
            // all it carries.
            get { return SubBlockType.FMRadioRXRFTriggerResponse; }
        }
        #endregion

        /// <summary>
        /// Method to clone.
        /// </summary>
        /// <returns>Object.</returns>
        public override object Clone()
        {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
