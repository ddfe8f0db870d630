/*
 * Abstract response sub-block tagged CdmaCallInitResponse. It stores a protocol, a Cdma2kBand and
 * a ushort channel next to the status and info held by ResponseSubBlock. Derived classes fill
 * these through the properties or the band-and-channel constructor; Clone throws
 * NotImplementedException.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public abstract class CdmaCallInitResponse: ResponseSubBlock
    { 
	#region private members defined	
	CdmaProtocol protocol;
	Cdma2kBand rfBand;
	ushort channel;
        #endregion

	
		/// <summary>
        /// Needed for serialization
        /// </summary>
		public CdmaCallInitResponse() : base()
        {
        }
       
        /// <summary>
        /// Sets only status and info through the base; Protocol, RFBand and Channel stay at their
        /// default values.
        /// </summary>
        protected CdmaCallInitResponse(int status, int info)
        : base(status, info)
        {
        }



        /// <summary>
        /// A simple constructor
        /// </summary>
        /// 
		/// <param name="rfBand"></param>
		/// <param name="channel"></param>		
        public CdmaCallInitResponse(Cdma2kBand rfBand
	, ushort channel
	)
        {
            // This constructor chains to the parameterless base constructor, and Protocol is not
            // assigned, so it keeps its zero value.
            this.RFBand = rfBand;
            this.Channel = channel;
		
        }



        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.CdmaCallInitResponse;
            }
        }		


    [Description("0=cdma, 1=cdma2k")]	
    [PropertyOrder(10)]
    public CdmaProtocol Protocol
    {
	    get
	    {
		    return protocol;
	    }
	    set
	    {
		    this.protocol = value;
	    }
    }
	
    [Description("Band,  0=band_0, 1=band_1, 2=band_2, ..")]	
    [PropertyOrder(20)]
    public Cdma2kBand RFBand
    {
	    get
	    {
		    return rfBand;
	    }
	    set
	    {
		    this.rfBand = value;
	    }
    }
	
    /// <summary>
    /// The setter stores any ushort; the ranges listed in the description are not checked here.
    /// </summary>
    [Description("ETSI channel\r\n\n(975-1023, 0-124, 128-251, 512-885)\r\n")]	
    [PropertyOrder(30)]
    public ushort Channel
    {
	    get
	    {
		    return channel;
	    }
	    set
	    {
		    this.channel = value;
	    }
    }

    public override object Clone()
    {
        throw new NotImplementedException();
    }

    }
}
