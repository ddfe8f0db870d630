using System;
using System.ComponentModel;
using System.Security.Permissions;

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Derives from InstrumentExtension
    /// Used to measure the average BLER of decoded RLC blocks.  A single frame of bits 
    /// to measure is defined within this structure.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class GsmRXLoopBLERMeasure : InstrumentExtension
    {

        /// <summary>
        /// The default of 2000 lies inside the accepted range of 1 to 200000.
        /// </summary>
        uint numberOfRlcBlocks = 2000;


        /// <summary>
        /// The default scheme is MCS5 until ModCodeScheme is set.
        /// </summary>
        ModulationCodeScheme modCode = ModulationCodeScheme.MCS5;

        /// <summary>
        /// Extension type
        /// </summary>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            // Fixed extension tag; every instance reports GsmRXLoopBLERMeasure.
            get { return InstrumentExtensionType.GsmRXLoopBLERMeasure; }
        }

        
        /// <summary>
        /// Identifies which slots of the signal should be measured (not in use).
        /// </summary>        
        [Description("(not in use – for future purpose) \r\n" +
                     "Used to identify which slots of the signal should be measured\r \n")]
        [PropertyOrder(1)]        
        public string BlockSlot { get; set; }

        /// <summary>
        /// Defines the amount of bits for the BER calculation
        /// </summary>
        [PropertyOrder(2)]
        [Description("Defines the amount of bits for the BER calculation \r\n" +
                     "Range: [1;200000]")]
        public uint NumberOfRlcBlocks
        {
            get
            {
                return numberOfRlcBlocks;
            }
            set
            {
                // Both bounds are inclusive, so 1 and 200000 are accepted. 0 or 200001 throws
                // NotSupportedException and leaves the previous value unchanged.
                if (value < 1 || value > 200000)
                {
                    throw new NotSupportedException("NumberOfBits needs to be in range of 1 to 200000.");
                }
                numberOfRlcBlocks = value;
            }
        }
        /// <summary>
        /// Defines the Modulation Code Scheme
        /// </summary>
        [PropertyOrder(3)]
        [Description("Modulation Code Scheme \r\n\n" +
                     "GPRS: CS-1 ... CS-4 \r\n" +
                     "EGPRS: MCS-1 ... MCS-9")]
        public ModulationCodeScheme ModCodeScheme
        {
            get
            {
                return modCode;
            }
            set
            {
                // Stored as given, with no check that the scheme is a GPRS or EGPRS one.
                modCode = value;
            }
        }
        

        /// <summary>
        /// Block Error Rate
        /// </summary>
        [Browsable(false)]
        public uint BLER { get; set; }

    }
}
