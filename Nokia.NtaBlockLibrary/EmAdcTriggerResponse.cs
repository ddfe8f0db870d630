/*
 * Answer to an EM ADC trigger request that holds only the status and info kept by
 * ResponseSubBlock, adding no measured values of its own.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Answer to an EM ADC trigger request.
    /// </summary>
    public sealed class EmAdcTriggerResponse : ResponseSubBlock
    {

        public EmAdcTriggerResponse()
        {
        }

        public EmAdcTriggerResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.EmAdcTriggerResponse; }
        }
    }
}
