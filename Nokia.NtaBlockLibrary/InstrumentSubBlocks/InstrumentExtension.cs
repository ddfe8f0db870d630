/*
 * Abstract base for the instrument extensions a BlockItem holds in its InstrumentationParts list.
 * Each XmlInclude attribute registers one derived type with XmlSerializer. A list typed as the
 * base can then be written and read back with each element's concrete type recorded, so a new
 * subclass generally needs an entry here as well. Each subclass names its own kind through the
 * abstract type property.
 */
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Base class for all instrument extensions attached to a sub block.
    /// </summary>
    [XmlInclude(typeof(TdscdmaTXObwMeasure))]
    [XmlInclude(typeof(InstrumentRetrigger))]
    [XmlInclude(typeof(Nokia.NtaBlockLibrary.InstrumentSubBlocks.Inofficial.AudioCWSignal))]
    [XmlInclude(typeof(Nokia.NtaBlockLibrary.InstrumentSubBlocks.Inofficial.AudioThdMeasure))]
    [XmlInclude(typeof(LteTXObwMeasure))]
    [XmlInclude(typeof(LteTXSemMeasure))]
    [XmlInclude(typeof(LteTXAclrMeasure))]
    [XmlInclude(typeof(LteTXEvmMeasure))]
    [XmlInclude(typeof(LteTXTimeMaskMeasure))]
    [XmlInclude(typeof(Cdma2kTXObwMeasure))]
    [XmlInclude(typeof(Cdma2kTXAcprMeasure))]
    [XmlInclude(typeof(Cdma2kTXEvmMeasure))]
    [XmlInclude(typeof(TdscdmaTXTimeMaskMeasure))]
    [XmlInclude(typeof(RXCW))]
    [XmlInclude(typeof(TdscdmaTXSemMeasure))]
    [XmlInclude(typeof(TdscdmaTXAclrMeasure))]
    [XmlInclude(typeof(InstrumentIgnore))]
    [XmlInclude(typeof(TXPolarMeasure))]
    [XmlInclude(typeof(FftTXAnalyser))]
    [XmlInclude(typeof(InstrumentOnly))]
    [XmlInclude(typeof(GsmRXLoopBERMeasure))]
    [XmlInclude(typeof(GsmRXLoopBLERMeasure))]
    [XmlInclude(typeof(GsmRXLevelMeasure))]
    [XmlInclude(typeof(WcdmaRXLoopBERMeasure))]
    [XmlInclude(typeof(WcdmaRXLevelMeasure))]
    [XmlInclude(typeof(WcdmaTXILPCMeasure))]
    [XmlInclude(typeof(WcdmaTXOutputPowerMeasure))]
    [XmlInclude(typeof(LteRXThroughputMeasure))]
    [XmlInclude(typeof(LteRXLevelMeasure))]
    [XmlInclude(typeof(TdscdmaRXLevelMeasure))]
    [XmlInclude(typeof(Cdma2kRXLevelMeasure))]
    [XmlInclude(typeof(TdscdmaTXEvmMeasure))]
    [XmlInclude(typeof(RXArbFile))]
    [XmlInclude(typeof(TXPowerMeasure))]
    [XmlInclude(typeof(Route))]
    [XmlInclude(typeof(GsmTXOrfsMeasure))]
    [XmlInclude(typeof(GsmTXPvtMeasure))]
    [XmlInclude(typeof(GsmTXPferMeasure))]
    [XmlInclude(typeof(GsmTXEvmMeasure))]
    [XmlInclude(typeof(WcdmaTXAclrMeasure))]
    [XmlInclude(typeof(WcdmaTXEvmMeasure))]
    [XmlInclude(typeof(WcdmaTXObwMeasure))]
    [XmlInclude(typeof(WcdmaTXSemMeasure))]
    public abstract class InstrumentExtension
    {
        /// <summary>
        /// Unique identifier for the Instrument Extension type.
        /// </summary>
        public abstract InstrumentExtensionType InstrumentExtentionType
        {
            // Getter only, so every concrete subclass returns one fixed enum value, as
            // GsmTXPvtMeasure returns InstrumentExtensionType.GsmTXPvtMeasure. XmlSerializer skips
            // read-only properties, so this value is not stored in XML and instead follows from
            // the concrete type recreated on reading.
            get;
        }

        /// <summary>
        /// Empty constructor.
        /// </summary>
        protected InstrumentExtension()
        {
        }
    }
}
