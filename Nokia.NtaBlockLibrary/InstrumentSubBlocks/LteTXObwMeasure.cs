/*
 * Defines instrument settings for an LTE TX occupied bandwidth measurement: an optional slot
 * selector and a count of following sub frames, shown in PropertyOrder sequence after the
 * extension type. OccupiedBandwith is hidden from the property grid by Browsable(false), so it
 * stays out of the editable settings.
 */
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
	/// <summary>
	/// LTE TX Occupied Bandwidth Measurement
	/// </summary>
	[TypeConverter(typeof(PropertySorter))]
	public class LteTXObwMeasure : InstrumentExtension
	{
		[PropertyOrderAttribute(0)]
		public override InstrumentExtensionType InstrumentExtentionType
		{
			get
			{
				return InstrumentExtensionType.LteTXObwMeasure;
			}
		}

		[Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
		[PropertyOrderAttribute(1)]
		public string BlockSlot { get; set; }

		[Description("Consequently measured sub frames.")]
		[PropertyOrderAttribute(2)]
		public uint NoOfFollowingSubFrames { get; set; }

		[Description("Measure occupied bandwith.")]
		[Browsable(false)]
		public double OccupiedBandwith { get; set; }
	}
}
