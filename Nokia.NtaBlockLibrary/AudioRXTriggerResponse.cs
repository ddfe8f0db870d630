/*
 * Adds nothing to ResponseSubBlock except its fixed SubBlockType. The second constructor hands
 * status and info straight to the base.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Answer to an audio RX trigger request.
    /// </summary>
    public sealed class AudioRXTriggerResponse : ResponseSubBlock
    {

        public AudioRXTriggerResponse()
        {
        }

        public AudioRXTriggerResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.AudioRXTriggerResponse; }
        }
    }
}
