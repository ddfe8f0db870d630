/*
 * Defines instrument settings for a WCDMA TX occupied bandwidth measurement: slot selector, step
 * count, measurement duration and offset. These are shown in a property grid in PropertyOrder
 * sequence, and Browsable(false) hides the integer OccupiedBandwith from that grid.
 */
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using Nokia.NtaBlockLibrary;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
	[TypeConverter(typeof(PropertySorter))]
	public class WcdmaTXObwMeasure : InstrumentExtension
	{
		[PropertyOrderAttribute(0)]
		public override InstrumentExtensionType InstrumentExtentionType
		{
			get
			{
				return InstrumentExtensionType.WcdmaTXObwMeasure;
			}
		}

		[PropertyOrder(1)]
		[Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
		public string BlockSlot { get; set; }

		[Description("Consequently measured steps.")]
		[PropertyOrder(2)]
		public uint NoOfFollowingSteps { get; set; }

        /// <summary>
        /// In 3.84 MHz ticks, 3840 ticks span 1 ms, so the 16-bit maximum of 65535 covers about
        /// 17.07 ms; MeasurementOffset below uses the same unit.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Duration in 3.84MHz clock ticks.")]
        public ushort MeasurementDuration { get; set; }

        [PropertyOrder(4)]
        [Description("Measurement start offset in 3.84 MHz clock ticks.")]
        public ushort MeasurementOffset { get; set; }

		[Description("Measure occupied bandwidth.")]
		[Browsable(false)]
		public int OccupiedBandwith { get; set; }

	}
}
