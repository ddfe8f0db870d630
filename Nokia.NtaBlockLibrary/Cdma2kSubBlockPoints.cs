/*
 * Holds an editable list of CDMA2k RX points for the subblocks that derive from this abstract
 * class, and reports the list's size through a read-only count.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
	public abstract class Cdma2kSubBlockPoints : SubBlock
	{
		/// <summary>
		/// List of CDMA2k RX Points
		/// </summary>
		[Description("List of CDMA2k RX Points")]
		[Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
		[PropertyOrder(2)]
		public List<Cdma2kRXPoint> Points
		{
			get
			{
				return points;
			}
			set
			{
				points = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		[PropertyOrder(1)]
		[Description("Number of configured CDMA2k points")]
		public ushort NumberOfPoints
		{
			get 
			{
				// Needs a non-null list, since the setter accepts whatever it is given; a count
				// above 65535 wraps in the ushort cast, so 65536 points would report 0.
				return (ushort)points.Count;
			}
		}

		public Cdma2kSubBlockPoints()
            : this(new List<Cdma2kRXPoint>())
		{
            
		}

		public Cdma2kSubBlockPoints(List<Cdma2kRXPoint> points)
		{
			this.points = points;
		}
		
		private List<Cdma2kRXPoint> points;
	}
}
