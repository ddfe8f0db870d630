/*
 * Base for responses that return the GSM band and traffic channel needed to open the traffic
 * channel from the device side. Because the class is abstract, it is only built through
 * subclasses. These inherit the status and info constructor and the band and channel properties.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    // GSM Call Response, parameters that need to be returned to ATF to open the traffic channel form MS side.
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public abstract class GsmCallResponse : ResponseSubBlock
    {
        private GsmBand rfBand;
        private ushort trafficChannel;

        public GsmCallResponse() { }

        protected GsmCallResponse(int status, int info) : base(status, info) { }

        public GsmCallResponse( GsmBand rfBand, ushort trafficChannel)
        {
            RFBand = rfBand;
            TrafficChannel = trafficChannel;
        }
        public override SubBlockType SubBlockType { get { return SubBlockType.GsmCallResponse; } }
           
        [PropertyOrder(10)]
        [Description("Band\r\n\n0=GSM850, 1=GSM900, 2=GSM1800, 3=GSM1900\r\n")]
        public GsmBand RFBand { get { return this.rfBand; } set { rfBand = value; } }
        
        /// <summary>
        /// Any ushort is stored here; the per-band channel ranges listed in the description are not
        /// checked.
        /// </summary>
        [PropertyOrder(20)]
        [Description("ETSI channel\r\n\n(975-1023, 0-124, 128-251, 512-885)\r\n")]
        public ushort TrafficChannel { get { return this.trafficChannel; } set { trafficChannel = value; } }

        public override Object Clone() { throw new System.NotImplementedException(); }
    }
}
