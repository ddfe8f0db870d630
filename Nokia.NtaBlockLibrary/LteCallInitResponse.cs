using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
	/// <summary>
	/// Abstract base for LTE call-init responses. Subclasses inherit this sub-block type unless
	/// they override it again.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(PropertySorter))]
	public abstract class LteCallInitResponse : ResponseSubBlock
	{
		private LteProtocol protocol;
		private LteBand rfBand;
		private UInt16 downlinkChannel;

		/// <summary>
		/// Creates a new <see cref="LteCallInitResponse" /> with <see cref="SubBlockType">SubBlockType</see>
		/// set to <see cref="SubBlockType.LteCallInitResponse">SubBlockType.LteCallInitResponse</see>.
		/// </summary>
		public LteCallInitResponse()
		{
		}

		/// <summary>
		/// Creates a new <see cref="LteCallInitResponse" /> with
		/// the <see cref="ResponseSubBlock.Status">Status</see> and
		/// <see cref="ResponseSubBlock.Status">Info</see> response codes.
		/// </summary>
		/// <param name="status">The Status response code.</param>
		/// <param name="info">The Info response code.</param>
		protected LteCallInitResponse(int status, int info) : base(status, info)
		{
		}

		/// <summary>
		/// Creates a new <see cref="LteCallInitResponse" /> with all fields initialized.
		/// <see cref="SubBlockType">SubBlockType</see>
		/// set to <see cref="SubBlockType.LteCallInitResponse">SubBlockType.LteCallInitResponse</see>.
		/// </summary>
		public LteCallInitResponse(LteBand rfBand, UInt16 downlinkChannel)
		{
			// Protocol is not set here, so it keeps the default value of LteProtocol.
			RFBand = rfBand;
			DownlinkChannel = downlinkChannel;
		}

		/// <summary>
		/// Gets the SubBlock Type field.
		/// </summary>
		public override SubBlockType SubBlockType
		{
			get { return NtaBlockLibrary.SubBlockType.LteCallInitResponse; }
		}

		/// <summary>
		/// LTE Frame Type (3GPP)
		/// </summary>
		[PropertyOrder(10)]
		[Description("0=FDD, 1=TDD")]
		public LteProtocol Protocol
		{
			get { return protocol; }
			set { protocol = value; }
		}

		/// <summary>
		/// 3GPP band
		/// </summary>
		[PropertyOrder(20)]
		[Description(@"Band

0=band_I, 1=band_II, 2=band_III, …
")]
		public LteBand RFBand
		{
			get { return rfBand; }
			set { rfBand = value; }
		}

		/// <summary>
		/// A UInt16 holds channel numbers 0 to 65535.
		/// </summary>
		[PropertyOrder(30)]
		[Description(@"ETSI channel

3gpp E-UTRA
")]
		public UInt16 DownlinkChannel
		{
			get { return downlinkChannel; }
			set { downlinkChannel = value; }
		}
	}
}
