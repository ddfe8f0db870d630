/*
 * Response data sub-block for an LTE receive SNR test, carrying 16-bit SNR and IQDifference values
 * that the constructors leave at 0.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    public sealed class LteRXSnrResponse : ResponseSubBlockData
    {
        public LteRXSnrResponse() { }
        public LteRXSnrResponse(int status, int info) : base(status, info) { }

        public override SubBlockType SubBlockType { get { return SubBlockType.LteRXSnrResponse; } }

        public Int16 SNR { get; set; }

        public Int16 IQDifference { get; set; }
    }
}
