/*
 * Response sub-block for audio recording that carries only the status and info handed to its base
 * and reports its type as AudioRecordResponse.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    public sealed class AudioRecordResponse : ResponseSubBlock
    {
        public AudioRecordResponse() { }
        public AudioRecordResponse(int status, int info) : base(status, info) { }

        public override SubBlockType SubBlockType { get { return SubBlockType.AudioRecordResponse; } }

        public override Object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }
    }
}
