/*
 * Describes an instrument extension for LTE received-level measurement. It has one string field
 * that is shown in the property grid and two numeric fields, RSRP and RXLevel, that are hidden
 * from the grid. An overriding getter fixes the extension type.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class LteRXLevelMeasure : InstrumentExtension
    {
        [PropertyOrder(1)]
        [Description(@"(not in use – for future purpose) 
Used to identify which slots of the signal should be measured
")]
        public string BlockSlot { get; set; }
        
		[Browsable(false)]
        public UInt32 RSRP { get; set; }
		
		[Browsable(false)]
        public double RXLevel { get; set; }

        public LteRXLevelMeasure()
        {

        }

        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.LteRXLevelMeasure; }
        }
    }
}
