/*
 * Forms an abstract base for WCDMA call responses, adding band and downlink channel to the status
 * and info kept by ResponseSubBlock. It reports the WcdmaCallResponse sub block type unless a
 * subclass overrides it.
 */
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System;

namespace Nokia.NtaBlockLibrary
{   
    [System.SerializableAttribute()]
    [TypeConverter(typeof(PropertySorter))]
    public abstract class WcdmaCallResponse : ResponseSubBlock
	{
		WcdmaBand rfBand;
		ushort downlinkChannel;

		public WcdmaCallResponse()
		{
		}

		protected WcdmaCallResponse(int status, int info)
			:
			base(status,info)
		{   
		}

		/// <summary>
		/// The BCCH channel number is stored as DownlinkChannel; this constructor uses the base
		/// parameterless constructor, so status and info are not set here.
		/// </summary>
		public WcdmaCallResponse(WcdmaBand rfBand, ushort bcchChannel)
		{
			this.RFBand = rfBand;
			this.DownlinkChannel = bcchChannel;
		}

		/// <summary>
		/// Sub block type
		/// </summary>
		public override NtaBlockLibrary.SubBlockType SubBlockType
		{
			get
			{
				return NtaBlockLibrary.SubBlockType.WcdmaCallResponse;
			}
		}

		[Description("Band\r\n\n0=band_I, 1=band_II, 2=band_III, …\r\n")]
		[PropertyOrderAttribute(10)]
		public WcdmaBand RFBand
		{
			get
			{
				return rfBand;
			}
			set
			{
				rfBand = value;
			}
		}

		[PropertyOrderAttribute(20)]
		[Description("ETSI channel\r\n\n3gpp uarfcn\r\n")]
		public UInt16 DownlinkChannel
		{
			get
			{
				return downlinkChannel;
			}
			set
			{
				downlinkChannel = value;
			}
		}

		public override object Clone()
		{
			throw new NotImplementedException();
		}

	}
}
