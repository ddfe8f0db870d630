/*
 * Configures an instrument-side TD-SCDMA receive level measurement, with a slot selector and the
 * measured level.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    public class TdscdmaRXLevelMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get
            {
                return InstrumentExtensionType.TdscdmaRXLevelMeasure;
            }
        }

        [PropertyOrder(1)]
        [Description("(not in use – for future purpose) \r\nUsed to identify which slots of the signal should be measured\r \n")]
        public string BlockSlot
        {
            get;
            set;
        }

        /// <summary>
        /// Browsable(false) keeps this out of property browsing, so it shows as a result rather
        /// than an editable setting. It stays 0 until set.
        /// </summary>
        [Description("Cell Power, reported RXLevel")]
        [Browsable(false)]
        public Double RXLevel
        {
            get;
            set;
        }

        public TdscdmaRXLevelMeasure()
        {
        }
    }
}
