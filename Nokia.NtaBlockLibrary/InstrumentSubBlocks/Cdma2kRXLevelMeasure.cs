using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Cdma2k Rx Level Measure block
    ///
    /// This new subblock will be used to perform a RX level measurement for any Cdma2k band. 
    /// In the case of 1xrtt and 1xev-do only. 
    /// On-line results with block slot information will be added as a separate TLV message. 
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class Cdma2kRXLevelMeasure : InstrumentExtension
    {

        /// <summary>
        /// Instrument EXtension type. 
        /// </summary>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            // Fixed per class; it identifies this extension as the Cdma2k Rx level measure.
            get { return InstrumentExtensionType.Cdma2kRXLevelMeasure; }
        }


        /// <summary>
        /// Free text that nothing here reads. The slot information it describes is not acted on.
        /// </summary>
        [Description("(not in use – for future purpose) \r\n" +
                     "Used to identify which slots of the signal should be measured\r \n")]
        [PropertyOrder(1)]
        public string BlockSlot { get; set; }


        /// <summary>
        /// Hidden from the property grid, so it is not offered for editing with the request
        /// settings.
        /// </summary>
        [Browsable(false)]
        public Double RXLevel { get; set; }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Cdma2kRXLevelMeasure() { }


    }
}
