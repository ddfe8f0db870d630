using System;
using Nokia.NtaBlockLibrary.UISupport;
using ComponentModel = System.ComponentModel;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// RXArbFile class.
    /// </summary>
    [ComponentModel.TypeConverter(typeof(PropertySorter))]
    public class RXArbFile : InstrumentExtension
    {
        /// <summary>
        /// Null unless set. The shorter constructors all pass null down to the full constructor.
        /// </summary>
        private string fileName;

        /// <summary>
        /// Creates a new instance of RXArbFile.
        /// </summary>
        public RXArbFile()
        {
        }

        /// <summary>
        /// Creates a new instance of RXArbFile.
        /// </summary>
        /// <param name="frequencyOffset">The frequency offset.</param>
        /// <param name="level">The RF level.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="fileName">The Arb file name to be played.</param>
        public RXArbFile(double frequencyOffset, Int16? level, UInt16? duration, string fileName)
        {
            this.FrequencyOffset = frequencyOffset;
            this.Level = level;
            // The conditional keeps a missing duration as null. A given 16-bit value widens to
            // UInt32 without loss, so 65535 stays 65535.
            this.Duration = (duration == null) ? (uint?)null : (uint?)duration;
            this.FileName = fileName;
        }

        /// <summary>
        /// Creates a new instance of RXArbFile.
        /// </summary>
        /// <param name="frequencyOffset">The frequency offset.</param>
        /// <param name="level">The RF level.</param>
        /// <param name="duration">The duration.</param>
        public RXArbFile(double frequencyOffset, Int16? level, UInt16? duration)
            : this(frequencyOffset, level, duration, null)
        {
        }

        /// <summary>
        /// Creates a new instance of RXArbFile.
        /// </summary>
        /// <param name="frequencyOffset">The frequency offset.</param>
        /// <param name="level">The RF level.</param>
        public RXArbFile(double frequencyOffset, Int16? level)
            : this(frequencyOffset, level, null)
        {
        }

        /// <summary>
        /// Creates a new instance of RXArbFile.
        /// </summary>
        /// <param name="frequencyOffset">The frequency offset.</param>
        public RXArbFile(double frequencyOffset)
            : this(frequencyOffset, null, null)
        {
        }

        /// <summary>
        /// Gets the type of the instrument extention.
        /// </summary>
        /// <value>The type of the instrument extention.</value>
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            // Fixed extension tag. PropertyOrder(0) puts it first in the property grid.
            get { return InstrumentExtensionType.RXArbFile; }
        } 

        /// <summary>
        /// Gets or sets the frequency offset.
        /// </summary>
        /// <value>The frequency offset.</value>
        [ComponentModel.Description("Frquency Offset in Hz. " +
            "  \r\nUsed as frequency offset to the " +
            "frequency given in the Sub block it is attached to. " +
            "\r\nDepending on Sub block type to which the " +
            "extension is attached.\r\n")]
        [PropertyOrder(1)]
        public double FrequencyOffset
        {
            get { return frequencyOffset; }
            set { frequencyOffset = value; }
        }
        /// <summary>
        /// Stays NaN until set, which only the parameterless constructor leaves in place. NaN never
        /// compares equal to anything, itself included, so tests for an unset offset must use
        /// double.IsNaN.
        /// </summary>
        private double frequencyOffset = Double.NaN;

        /// <summary>
        /// Gets or sets the RF level.
        /// </summary>
        /// <value>The RF level.</value>
        [ComponentModel.Description("Used for setting up the instrument RF Level. " +
        " " +
        "\r\nGiven level will be applied at the device input. \r")]
        [PropertyOrder(2)]
        [ComponentModel.TypeConverter(typeof(Q8dBmTypeConverter))]
        public Int16? Level
        {
            get { return level; }
            set { level = value; }
        }
        /// <summary>
        /// Null means no level was given, and the one- and two-argument constructors leave it null.
        /// It is shown through the same Q8dBmTypeConverter as ExpectedLevel on LtetddRXIqRequest.
        /// </summary>
        private Int16? level = null;

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        [ComponentModel.Description("Used to override the time given by the" +
            " sub block so the instrument provides a longer or shorter signal" +
            " than the device is informed of.")]
        [PropertyOrder(3)]
        public UInt32? Duration
        {
            get { return duration; }
            set { duration = value; }
        }
        /// <summary>
        /// Null unless given. The property is wider than the UInt16 constructor argument, so values
        /// above 65535 can only be set through this property.
        /// </summary>
        private UInt32? duration = null;

        /// <summary>
        /// Property for FileName.
        /// </summary>
        [PropertyOrder(4)]
        [ComponentModel.Description("Arb file name refers to the instrument driver directory. If a path is part of the file name, then the specific location is used to load the file. \r\n" +
            "The Arb file name extension is depending on the RF instr:" +
            " CMW500: *.wv" +
            " AF PXI: *.aiq " +
            "\r\nInduvidual file name and path (string length <256) can be set, e.g. C:\\Marvin\\Data\\TestArbFile.wv")]
        public string FileName
        {
            // Stored exactly as given. The length limit and file extensions in the description are
            // not checked here.
            get { return fileName; }
            set { fileName = value; }
        }
    }
}
