/*
 * Carries the WCDMA RX sync response. Data and status are handled by ResponseSubBlockData, and
 * this class adds only the fixed block tag.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class WcdmaRXSyncResponse : ResponseSubBlockData
    {
        #region Construction

        public WcdmaRXSyncResponse()
        {
        }

        public WcdmaRXSyncResponse(int status, int info) :
                base(status, info) { }

        #endregion

        #region Public
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXSyncResponse; }
        }

        #endregion
    }
}
