/*
 * Response sub-block for the FTC adjust step, carrying only the status and info kept by its base
 * and adding no fields of its own.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public sealed class FTCAdjustResponse : ResponseSubBlock
    {
        public FTCAdjustResponse() { }
        public FTCAdjustResponse(int status, int info) : base(status, info) { }

        public override SubBlockType SubBlockType { get { return SubBlockType.FTCAdjustResponse; } }
    }
}
