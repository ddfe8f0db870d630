/*
 * Response sub-block for an audio signal loop. It adds nothing to ResponseSubBlock's status and
 * info except its fixed SubBlockType tag, and its Clone throws NtaBlockException.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class AudioSignalLoopResponse
                        : ResponseSubBlock
    {
        /// <summary>
        /// Needed for serialization
        /// </summary>
        public AudioSignalLoopResponse()
            : base() 
        { 
        }
        public AudioSignalLoopResponse(int status, int info)
        : base(status, info)
        {
        }
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.AudioSignalLoopResponse;
            }
        }    
     public override object Clone()
     {
         throw new NtaBlockException("Not yet implemented");
     }   
    }
}
