using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Instrument ignore extension: the instrument leaves the sub block alone.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class InstrumentIgnore : InstrumentExtension
    {
        /// <summary>
        /// Order 0 puts the type tag first in the grid; this class adds no settings of its own.
        /// </summary>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.InstrumentIgnore; }
        }
    }
}
