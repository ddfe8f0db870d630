/*
 * Instrument extension with no settings of its own; it only reports
 * InstrumentExtensionType.InstrumentOnly, shown first through PropertyOrder(0) and the
 * PropertySorter converter.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
//InstrumentOnly.cs

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Instrumnet only Extension.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class InstrumentOnly : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.InstrumentOnly; }
        }    
    }
}
