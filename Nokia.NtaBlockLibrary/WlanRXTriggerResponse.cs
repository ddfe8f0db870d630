/*
 * WLAN RX trigger response that adds only its fixed SubBlockType tag to ResponseSubBlock's status
 * and info. Clone throws NotImplementedException.
 */
using System;

namespace Nokia.NtaBlockLibrary 
{
    public sealed class WlanRXTriggerResponse : ResponseSubBlock
    {
        // A constructor used when serializing from a file.
        /// <summary>
        /// Needed for serialization
        /// </summary>
        public WlanRXTriggerResponse()
            : base()
        {
        }

        public WlanRXTriggerResponse(int status, int info)
            : base(status, info)
        {
        }
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.WlanRXTriggerResponse;
            }
        }
        public override object Clone()
        {
            throw new System.NotImplementedException();
        }

    }
}
