/*
 * Response sub-block for the mobile TV receive trigger step that carries only the status and info
 * kept by its base.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public sealed class MobileTVRXTriggerResponse : ResponseSubBlock
    {
        public MobileTVRXTriggerResponse() { }
        public MobileTVRXTriggerResponse(int status, int info) : base(status, info) { }

        public override SubBlockType SubBlockType { get { return SubBlockType.MobileTVRXTriggerResponse; } }
    }
}
