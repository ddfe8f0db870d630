/*
 * Describes a GSM RX SNR request whose list of GsmRXPoint entries is passed to and kept by the
 * GsmSubBlockPoints base; this type adds only its sub block type.
 */
using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
	/// Testing independent Gsm
	/// </summary>
    [TypeConverter(typeof(PropertySorter))]
	public sealed class GsmRXSnrRequest : GsmSubBlockPoints
	{
		public GsmRXSnrRequest()
		{
		}

		public GsmRXSnrRequest(List<GsmRXPoint> points)
			: base(points)
		{
		}

		[PropertyOrderAttribute(0)]
		public override NtaBlockLibrary.SubBlockType SubBlockType
		{
			get
			{
				return NtaBlockLibrary.SubBlockType.GsmRXSnrRequest;
			}
		}
	}
}
