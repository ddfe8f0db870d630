/*
 * Marks an LTE FDD receive sync response. Status, info and any data are held by the base class.
 */
namespace Nokia.NtaBlockLibrary
{
    // LTE FDD RX Sync Response
    public sealed class LtefddRXSyncResponse : ResponseSubBlockData
    {
        public LtefddRXSyncResponse() { }
        public LtefddRXSyncResponse(int status, int info) 
            : base(status, info) { }

        public override SubBlockType SubBlockType { get { return SubBlockType.LtefddRXSyncResponse; } }
    }
}
