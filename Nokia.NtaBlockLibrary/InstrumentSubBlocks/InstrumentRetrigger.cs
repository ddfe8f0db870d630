/*
 * Instrument extension that adds two plain settings, an expected level and a timeout in
 * milliseconds, to the fixed InstrumentExtensionType.InstrumentRetrigger tag. The PropertySorter
 * converter and the PropertyOrder values 0 to 2 set the grid order. Neither value is checked, so
 * ExpectedLevel takes any double and Timeout any int, including zero and negatives.
 */
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
//InstrumentRetrigger.cs

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// This class defines Instrument Retrigger Extention class.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class InstrumentRetrigger : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.InstrumentRetrigger; }
        }

        [PropertyOrder(1)]
        [Description("Used to identify which slot(s) of the signal that should be measured \r\n" +
                     "or if the measurement is on multiple sub blocks If not defined the template of the first burst in the frame is measured.")]
        public double ExpectedLevel
        {
            get;
            set;
        }

        [PropertyOrder(2)]
        [Description("Used by the instrument to know when to give up waiting for the signal and instead return an error. (ms)")]
        public int Timeout
        {
            get;
            set;
        }
    }
}
