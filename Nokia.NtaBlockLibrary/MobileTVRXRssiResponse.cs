/*
 * Response sub-block for a mobile TV receive RSSI reading: the base keeps status and info, and a
 * signed 16-bit Rssi is set by the three-argument constructor or the setter, otherwise left at 0.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public sealed class MobileTVRXRssiResponse : ResponseSubBlock
    {
        private short rssi;

        public MobileTVRXRssiResponse() { }
        public MobileTVRXRssiResponse(int status, int info, short rssi) : base(status, info) 
        {
            Rssi = rssi; 
        }

        public override SubBlockType SubBlockType { get { return SubBlockType.MobileTVRXRssiResponse; } }

        public short Rssi
        {
            get { return rssi; }
            set { rssi = value; }
        }
    }
}
