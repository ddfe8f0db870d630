/*
 * Response sub-block for the ALS wait step: beside the status and info kept by its base it carries
 * one unsigned 32-bit LastSample, which stays 0 unless set through the three-argument constructor
 * or the setter.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class ALSWaitResponse : ResponseSubBlock
    {
        private uint lastSample;

        public ALSWaitResponse() { }
        public ALSWaitResponse(int status, int info) : base(status, info) { }
        public ALSWaitResponse(int status, int info, uint lastSample) : base(status, info)
        {
            LastSample = lastSample;
        }

        public override SubBlockType SubBlockType { get { return SubBlockType.ALSWaitResponse; } }

        public uint LastSample
        {
            get { return lastSample; }
            set { lastSample = value; }
        }
    }
}
