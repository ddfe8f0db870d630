/*
 * Asks for the traffic channel call to be ended, carrying only how long the device may take to
 * disconnect.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    // End Call, used to disconnect traffic channel
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class EndCallRequest : SubBlock, ISerializable
    {
        uint triggerLevel;
        /// <summary>
        /// The parameterless constructor keeps 2000 ms. The other constructor replaces it with any
        /// ushort, so 0 to 65535 ms.
        /// </summary>
        private ushort timeout = 2000;

        public EndCallRequest() { }

        public EndCallRequest(ushort timeout)
        {
            TimeOut = timeout;
        }

        [PropertyOrder(0)] 
        public override SubBlockType SubBlockType { get { return SubBlockType.EndCallRequest; } }

        [PropertyOrder(1)]
        [Description("Timeout in ms for disconnecting the call from UE, default = 2000 ms")]
        public ushort TimeOut { get { return this.timeout; } set { timeout = value; } }
    }
}
