/*
 * Response sub-block for an FM radio RX audio loop that carries only the status and info values
 * handled by ResponseSubBlock and reports its own SubBlockType so it can be identified.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class FMRadioRXAudioLoopResponse : ResponseSubBlock
    {
        public FMRadioRXAudioLoopResponse() :  base() { }
        public FMRadioRXAudioLoopResponse(int status, int info) : base(status, info) { }
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.FMRadioRXAudioLoopResponse;
            }
        }

        public override object Clone()
        {
            throw new System.NotImplementedException();
        }
    }
}
