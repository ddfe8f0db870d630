/*
 * Forms an abstract base for CDMA call responses, adding protocol, band and downlink channel to
 * the status and info kept by ResponseSubBlock. It reports the CdmaCallResponse sub block type
 * unless a subclass overrides it, and PropertySorter shows its properties in PropertyOrder
 * sequence.
 */
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System;
namespace Nokia.NtaBlockLibrary
{
    [System.SerializableAttribute()]
    [TypeConverter(typeof(PropertySorter))]
    public abstract class CdmaCallResponse : ResponseSubBlock
	{
		CdmaProtocol protocol;
		Cdma2kBand rfBand;
		ushort downlinkChannel;

		public CdmaCallResponse()
		{
		}

		protected CdmaCallResponse(int status, int info)
			:
			base(status,info)
		{   
		}

		/// <summary>
		/// Uses the base parameterless constructor, so status and info are not set here; Protocol
		/// is not assigned either and keeps the enum's zero value.
		/// </summary>
		public CdmaCallResponse(Cdma2kBand rfBand, ushort downlinkChannel)
		{
			this.RFBand = rfBand;
			this.DownlinkChannel = downlinkChannel;
		}
		/// <summary>
		/// Sub block type
		/// </summary>
		public override NtaBlockLibrary.SubBlockType SubBlockType
		{
			get
			{
				return NtaBlockLibrary.SubBlockType.CdmaCallResponse;
			}
		}

		[Description(@"0=cdma, 1=cdma2k")]
		[PropertyOrderAttribute(10)]
		public NtaBlockLibrary.CdmaProtocol Protocol
		{
			get
			{
				return protocol;
			}
			set
			{
				protocol = value;
			}
		}

		[PropertyOrderAttribute(20)]
		[Description(@"Band,  0=band_0, 1=band_1, 2=band_2, ..")]
		public Cdma2kBand RFBand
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

		[Description("ETSI channel\r\n\n3gpp uarfcn\r\n")]
		[PropertyOrderAttribute(30)]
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
