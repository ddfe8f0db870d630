/*
 * Models the request and response sub-blocks of a phone test block sequence: GPS, CDMA2000, LTE
 * FDD/TDD, TD-SCDMA, GSM and accelerometer. It also holds the TXPolarMeasure instrument extension,
 * a drop-down editor for LTE bands, and the BlockResponse status holder. Editable properties carry
 * PropertyOrder and Description attributes, which PropertySorter uses to arrange and explain them
 * in a property grid. Some setters reject out-of-range values with NotSupportedException, and
 * constructors that assign through those setters apply the same checks. Levels are stored as Q8
 * fixed-point shorts. Several types support ISerializable, where write and read must use the same
 * key names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.InstrumentSubBlocks;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// GPS receive trigger request with four settings. Field-based serialization is replaced by
    /// GetObjectData and the matching private constructor.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Serializable]
    public sealed class GpsRXTriggerRequest : SubBlock, ISerializable
    {
        private short triggerLevel;

        private ushort timeout;

        /// <summary>
        /// Defaults used when the public parameterless constructor is called, 32 for the sample
        /// count and 10 for the integration count, both inside the 1–255 range that the setters
        /// enforce.
        /// </summary>
        private byte sampleCount = 32;

        private byte integrationCount = 10;

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType => SubBlockType.GpsRXTriggerRequest;

        [PropertyOrder(1)]
        [Description("Sample count per FFT in multiples of 1000.\r\n\nRange [1-255], default value is 32")]
        public byte SampleCount
        {
            get
            {
                return sampleCount;
            }
            set
            {
                // A byte cannot exceed 255, so zero is the only value left to reject; 1 through
                // 255 are all stored.
                if (value == 0)
                {
                    throw new NotSupportedException("Sample count needs to be between 1 to 255");
                }
                sampleCount = value;
            }
        }

        [PropertyOrder(2)]
        [Description("Amount of FFT \r\n\nRange [1-255], default value is 10")]
        public byte IntegrationCount
        {
            get
            {
                return integrationCount;
            }
            set
            {
                if (value == 0)
                {
                    throw new NotSupportedException("Integration count needs to be between 1 to 255");
                }
                integrationCount = value;
            }
        }

        /// <summary>
        /// Q8 level: at 1/256 dBm per bit, a stored 256 means 1 dBm and a stored -5120 means -20
        /// dBm. The full short range maps to -128 to about 127.996 dBm.
        /// </summary>
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Trigger Level [dBm]\r\n\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128; 127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [PropertyOrder(3)]
        public short TriggerLevel
        {
            get
            {
                return triggerLevel;
            }
            set
            {
                triggerLevel = value;
            }
        }

        [PropertyOrder(4)]
        [Description("Time for block execution [ms]\r\n\nRange: [0; 65535] ms")]
        public ushort Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        public GpsRXTriggerRequest()
        {
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, so a zero sample or integration
        /// count throws here just as it does through the property grid.
        /// </summary>
        private GpsRXTriggerRequest(byte sampleCount, byte integrationCount, short triggerLevel, ushort timeOut)
        {
            SampleCount = sampleCount;
            IntegrationCount = integrationCount;
            TriggerLevel = triggerLevel;
            Timeout = timeOut;
        }

        /// <summary>
        /// Writes the base sub-block state first, then the four fields under fixed keys. The
        /// deserialization constructor reads the same keys, so renaming one side alone would break
        /// reading saved data.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("triggerLevel", triggerLevel);
            info.AddValue("timeout", timeout);
            info.AddValue("sampleCount", sampleCount);
            info.AddValue("integrationCount", integrationCount);
        }

        /// <summary>
        /// Restores the fields straight from the stored values without going through the setters,
        /// so the zero checks of SampleCount and IntegrationCount are not run on deserialized data.
        /// </summary>
        private GpsRXTriggerRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            triggerLevel = info.GetInt16("triggerLevel");
            timeout = info.GetUInt16("timeout");
            sampleCount = info.GetByte("sampleCount");
            integrationCount = info.GetByte("integrationCount");
        }
    }
}

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// Settings for a TX polar measurement. Nullable slot timings stay unset unless given, and
    /// three properties are hidden from the property grid.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class TXPolarMeasure : InstrumentExtension
    {
        /// <summary>
        /// Chooses the unit that SlotDuration, SlotOffsetTime and SlotMeasureTime are counted in.
        /// </summary>
        public enum EnumDurationUnit
        {
            SymbolTime,
            FrameTime,
            NanoSecond
        }

        private string blockSlot;

        /// <summary>
        /// NaN marks that no expected level has been given. A caller can test it with double.IsNaN,
        /// because NaN never equals itself.
        /// </summary>
        private double expectedLevel = double.NaN;

        /// <summary>
        /// Null means no duration was given, which per its description makes the value come from
        /// the sub-block. The two other nullable slot fields below use null the same way.
        /// </summary>
        private ushort? slotDuration = null;

        private ushort? slotOffsetTime = null;

        private ushort? slotMeasureTime = null;

        private ushort preTrigger;

        private EnumDurationUnit slotDurationUnit;

        private double frequencyError;

        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType => InstrumentExtensionType.TxPolarMeasure;

        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks")]
        [PropertyOrder(1)]
        public string BlockSlot
        {
            get
            {
                return blockSlot;
            }
            set
            {
                blockSlot = value;
            }
        }

        [Description("This is mandatory where we can not derive powerlevel from Sub-block.")]
        [PropertyOrder(2)]
        public double ExpectedLevel
        {
            get
            {
                return expectedLevel;
            }
            set
            {
                expectedLevel = value;
            }
        }

        [Description("Amount of I/Q samples for pre-trigger function.")]
        [PropertyOrder(3)]
        public ushort PreTrigger
        {
            get
            {
                return preTrigger;
            }
            set
            {
                preTrigger = value;
            }
        }

        [Description("Used for selecting in what units the duration to be considered.")]
        [PropertyOrder(4)]
        public EnumDurationUnit SlotDurationUnit
        {
            get
            {
                return slotDurationUnit;
            }
            set
            {
                slotDurationUnit = value;
            }
        }

        [PropertyOrder(5)]
        [Description("Duration of each slot; based on the selected unit in previous field. It will take from sub-block if not defined.")]
        public ushort? SlotDuration
        {
            get
            {
                return slotDuration;
            }
            set
            {
                slotDuration = value;
            }
        }

        [PropertyOrder(6)]
        [Description("Startpoint of the measurement in defin time unit. Do not set when you are not sure about your doing.")]
        public ushort? SlotOffsetTime
        {
            get
            {
                return slotOffsetTime;
            }
            set
            {
                slotOffsetTime = value;
            }
        }

        [Description("Duration to be measured on in define time unit. Do not set when you are not sure about your doing.")]
        [PropertyOrder(7)]
        public ushort? SlotMeasureTime
        {
            get
            {
                return slotMeasureTime;
            }
            set
            {
                slotMeasureTime = value;
            }
        }

        /// <summary>
        /// Amplitude, Phase and FrequencyError are hidden from the property grid and are set by no
        /// constructor here. They stay null, null and 0 until assigned from outside.
        /// </summary>
        [Browsable(false)]
        public double[] Amplitude { get; set; }

        [Browsable(false)]
        public double[] Phase { get; set; }

        [Browsable(false)]
        public double FrequencyError
        {
            get
            {
                return frequencyError;
            }
            set
            {
                frequencyError = value;
            }
        }

        public TXPolarMeasure()
        {
        }

        /// <summary>
        /// Full constructor; every shorter overload below chains to it. The misspelt parameter name
        /// slotDuraiton is part of the public signature, so callers passing it by name depend on
        /// that spelling.
        /// </summary>
        public TXPolarMeasure(double expectedLevel, string blockSlot, ushort preTrigger, EnumDurationUnit slotDurationUnit, ushort? slotDuraiton, ushort? slotMeasureTime, ushort? slotOffsetTime)
        {
            ExpectedLevel = expectedLevel;
            BlockSlot = blockSlot;
            PreTrigger = preTrigger;
            SlotDurationUnit = slotDurationUnit;
            SlotDuration = slotDuraiton;
            SlotMeasureTime = slotMeasureTime;
            SlotOffsetTime = slotOffsetTime;
        }

        /// <summary>
        /// Each shorter overload fills the missing trailing argument and chains on. For example,
        /// new TXPolarMeasure(-10.0) gives blockSlot null, preTrigger 0, unit SymbolTime, and all
        /// three slot timings null.
        /// </summary>
        public TXPolarMeasure(double expectedLevel, string blockSlot, ushort preTrigger, EnumDurationUnit slotDurationUnit, ushort? slotDuraiton, ushort? slotMeasureTime)
            : this(expectedLevel, blockSlot, preTrigger, slotDurationUnit, slotDuraiton, slotMeasureTime, null)
        {
        }

        public TXPolarMeasure(double expectedLevel, string blockSlot, ushort preTrigger, EnumDurationUnit slotDurationUnit, ushort? slotDuraiton)
            : this(expectedLevel, blockSlot, preTrigger, slotDurationUnit, slotDuraiton, null)
        {
        }

        public TXPolarMeasure(double expectedLevel, string blockSlot, ushort preTrigger, EnumDurationUnit slotDurationUnit)
            : this(expectedLevel, blockSlot, preTrigger, slotDurationUnit, null)
        {
        }

        public TXPolarMeasure(double expectedLevel, string blockSlot, ushort preTrigger)
            : this(expectedLevel, blockSlot, preTrigger, EnumDurationUnit.SymbolTime)
        {
        }

        public TXPolarMeasure(double expectedLevel, string blockSlot)
            : this(expectedLevel, blockSlot, 0)
        {
        }

        public TXPolarMeasure(double expectedLevel)
            : this(expectedLevel, null)
        {
        }
    }
}

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// CDMA2000 TX response that adds only its sub-block type. Its constructors pass band/channel
    /// or status/info through to the base.
    /// </summary>
    public sealed class Cdma2kTXDbmResponse : Cdma2kResponseSubBlock
    {

        public override SubBlockType SubBlockType => SubBlockType.Cdma2kTXDbmResponse;

        public Cdma2kTXDbmResponse()
        {
        }

        public Cdma2kTXDbmResponse(Cdma2kBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        public Cdma2kTXDbmResponse(int status, int info)
            : base(status, info)
        {
        }
    }
    /// <summary>
    /// LTE FDD receive SNR response holding two plain signed values. Without setting them, both
    /// stay 0.
    /// </summary>
    public sealed class LtefddRXSnrResponse : ResponseSubBlockData
    {
        public short SNR { get; set; }

        public short IQDifference { get; set; }

        public override SubBlockType SubBlockType => SubBlockType.LtefddRXSnrResponse;

        public LtefddRXSnrResponse()
        {
        }

        public LtefddRXSnrResponse(int status, int info)
            : base(status, info)
        {
        }
    }

    /// <summary>
    /// CDMA2000 receive sync request: a timeout plus the list of receive points handed to the base
    /// type.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kRXSyncRequest : Cdma2kSubBlockPoints
    {
        private ushort timeout;

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType => SubBlockType.Cdma2kRXSyncRequest;

        /// <summary>
        /// Counted in 20 ms frames, so 50 means 1 s and the maximum 65535 means 1310.7 s.
        /// </summary>
        [Description("Unit of measure: CDMA2K frametime\r\n\nAvailable range: [0, 1310.72] sResolution: 20ms/bit")]
        [PropertyOrder(1)]
        public ushort Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        public Cdma2kRXSyncRequest()
        {
        }

        public Cdma2kRXSyncRequest(ushort timeout, List<Cdma2kRXPoint> points)
            : base(points)
        {
            Timeout = timeout;
        }
    }
    /// <summary>
    /// CDMA2000 receive RSSI response whose only extra data is a signed RSSI value.
    /// </summary>
    public sealed class Cdma2kRXRssiResponse : Cdma2kResponseSubBlock
    {
        private short rssiValue;

        public short RSSIValue
        {
            get
            {
                return rssiValue;
            }
            set
            {
                rssiValue = value;
            }
        }

        public override SubBlockType SubBlockType => SubBlockType.Cdma2kRXRssiResponse;

        public Cdma2kRXRssiResponse()
        {
        }

        public Cdma2kRXRssiResponse(int status, int info)
            : base(status, info)
        {
        }

        public Cdma2kRXRssiResponse(Cdma2kBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }
    }
}

namespace Nokia.NtaBlockLibrary.UISupport
{
    /// <summary>
    /// Property-grid drop-down that limits the LteBand choices offered according to the sub-block
    /// being edited.
    /// </summary>
    public class LteBandEnumPropertyUiEditor : UITypeEditor
    {
        /// <summary>
        /// Kept between EditValue and the selection handler, because the handler must close the
        /// drop-down that EditValue opened.
        /// </summary>
        private IWindowsFormsEditorService edSvc;

        /// <summary>
        /// Zero-based position of the last selected list entry. If the selection event fires with
        /// no item selected, -1 wraps to 65535 in the cast.
        /// </summary>
        private ushort index;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        private ListBox listBox = new ListBox();

        public LteBandEnumPropertyUiEditor()
        {
            listBox = new ListBox();
            listBox.BorderStyle = BorderStyle.None;
            // Picking an entry immediately closes the drop-down, so the user commits with a single
            // click.
            listBox.SelectedIndexChanged += lisBox_SelectedIndexChanged;
        }

        private void lisBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            index = (ushort)listBox.SelectedIndex;
            edSvc.CloseDropDown();
        }

        /// <summary>
        /// Shows the list and returns the chosen band. When context, instance or provider is
        /// missing, no list is shown, and the result depends only on the list box's current
        /// selection.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                // Only sub-blocks are accepted, because the choices are derived from the
                // SubBlockType name. Any other edited object raises InvalidOperationException.
                SubBlock subBlock = context.Instance as SubBlock;
                if (subBlock == null)
                {
                    throw new System.InvalidOperationException("The LteBand Editor can be only asigned in Ltebands blocks.");
                }

                // The choice is made by substring match on the enum name, which is case-sensitive.
                // A type named LtetddRXWaitRequest offers only Band33, an Ltefdd type offers only
                // Band1, and anything else gets every LteBand name.
                string subBlockName = subBlock.SubBlockType.ToString();
                listBox.Items.Clear();
                if (subBlockName.Contains("Ltetdd"))
                {
                    listBox.Items.Add(LteBand.Band33);
                }
                else if (subBlockName.Contains("Ltefdd"))
                {
                    listBox.Items.Add(LteBand.Band1);
                }
                else
                {
                    // This branch adds names as strings, while the other two add enum values. Both
                    // forms work with the final parse, because it goes through ToString.
                    listBox.Items.AddRange(Enum.GetNames(typeof(LteBand)));
                }
                // Blocks until the drop-down is closed, either by the selection handler or by the
                // user dismissing it.
                edSvc.DropDownControl(listBox);
            }
            // With nothing selected, the incoming value is returned unchanged. Otherwise the
            // selected text is parsed back into an LteBand value.
            return listBox.SelectedItem == null ? value : Enum.Parse(typeof(LteBand), listBox.SelectedItem.ToString());
        }
    }
}

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Abstract TD-SCDMA call-init response carrying a band and a channel. Derived types supply the
    /// concrete form.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Serializable]
    public abstract class TdScdmaCallInitResponse : ResponseSubBlock
    {
        private TdScdmaBand rfBand;

        private ushort channel;

        public override SubBlockType SubBlockType => SubBlockType.TdScdmaCallInitResponse;

        /// <summary>
        /// Orders 10 and 20 leave gaps, so a derived type can place its own properties between or
        /// after these two.
        /// </summary>
        [PropertyOrder(10)]
        [Description("Band\r\n\n0=band_I, 1=band_II, 2=band_III, …\r\n")]
        public TdScdmaBand RFBand
        {
            get
            {
                return rfBand;
            }
            set
            {
                rfBand = value;
            }
        }

        [Description("ETSI channel\r\n\n3gpp uarfcn\r\n")]
        [PropertyOrder(20)]
        public ushort Channel
        {
            get
            {
                return channel;
            }
            set
            {
                channel = value;
            }
        }

        public TdScdmaCallInitResponse()
        {
        }

        /// <summary>
        /// Status/info construction is protected here, so only derived response types can build an
        /// instance from a status code.
        /// </summary>
        protected TdScdmaCallInitResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Even though it is public, this constructor can only be reached from a derived type's
        /// constructor, because the class is abstract.
        /// </summary>
        public TdScdmaCallInitResponse(TdScdmaBand rfBand, ushort channel)
        {
            RFBand = rfBand;
            Channel = channel;
        }
    }

    /// <summary>
    /// Same band/channel shape as the call-init response above, but reports TdScdmaCallResponse as
    /// its type.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public abstract class TdScdmaCallResponse : ResponseSubBlock
    {
        private TdScdmaBand rfBand;

        private ushort channel;

        public override SubBlockType SubBlockType => SubBlockType.TdScdmaCallResponse;

        [Description("Band\r\n\n0=band_I, 1=band_II, 2=band_III, …\r\n")]
        [PropertyOrder(10)]
        public TdScdmaBand RFBand
        {
            get
            {
                return rfBand;
            }
            set
            {
                rfBand = value;
            }
        }

        [PropertyOrder(20)]
        [Description("ETSI channel\r\n\n3gpp uarfcn\r\n")]
        public ushort Channel
        {
            get
            {
                return channel;
            }
            set
            {
                channel = value;
            }
        }

        public TdScdmaCallResponse()
        {
        }

        protected TdScdmaCallResponse(int status, int info)
            : base(status, info)
        {
        }

        public TdScdmaCallResponse(TdScdmaBand rfBand, ushort channel)
        {
            RFBand = rfBand;
            Channel = channel;
        }
    }
    /// <summary>
    /// LTE TDD receive wait request. It waits on a signal level with a chosen trigger edge, signal
    /// path, IQ type and timeout.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Serializable]
    public sealed class LtetddRXWaitRequest : LtetddSubBlock, ISerializable
    {
        /// <summary>
        /// Marked NonSerialized, so field-based binary serialization leaves the timeout out, and it
        /// comes back as 0 after such a round trip.
        /// </summary>
        [NonSerialized]
        private ushort timeout;

        private short triggerLevel;

        private TriggerMode triggerMode;

        private RFSignalPath rfSignalPath;

        private IQSelect iqSelect;

        private short bandwidth;

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType => SubBlockType.LtetddRXWaitRequest;

        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {
            get
            {
                return rfSignalPath;
            }
            set
            {
                rfSignalPath = value;
            }
        }

        /// <summary>
        /// Bandwidth is a code, not a frequency. Per the description, 0 means 1.4 MHz and 5 means
        /// 20 MHz, and no constructor here sets it, so it starts at 0.
        /// </summary>
        [PropertyOrder(4)]
        [Description("Bandwidth\r\n\n0 = 1.4 MHz\r\n1 = 3 MHz\r\n2 = 5 MHz\r\n3 = 10 MHz\r\n4 = 15 MHz\r\n5 =  = 20 MHz")]
        public short Bandwidth
        {
            get
            {
                return bandwidth;
            }
            set
            {
                bandwidth = value;
            }
        }

        [PropertyOrder(5)]
        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
        public IQSelect IQSelect
        {
            get
            {
                return iqSelect;
            }
            set
            {
                iqSelect = value;
            }
        }

        /// <summary>
        /// Q8 level: at 1/256 dBm per bit, a stored -20480 means -80 dBm, and the wait ends once
        /// the signal passes it.
        /// </summary>
        [Description("Expected signal level at the device antenna, wait occurs until level exceeds this level.\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.000 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(6)]
        public short TriggerLevel
        {
            get
            {
                return triggerLevel;
            }
            set
            {
                triggerLevel = value;
            }
        }

        [Description("Trigger Mode :\r\n0 = Rising edge, 1 = Falling edge")]
        [PropertyOrder(7)]
        public TriggerMode TriggerMode
        {
            get
            {
                return triggerMode;
            }
            set
            {
                triggerMode = value;
            }
        }

        /// <summary>
        /// Counted in 10 ms LTE frames, so 100 means 1 s and the maximum 65535 means 655.35 s.
        /// </summary>
        [PropertyOrder(8)]
        [Description("Time out in LTE Frames\r\n\nAvailable range: [0, 655.36] sResolution: 10 ms/bit")]
        public ushort Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        public LtetddRXWaitRequest()
        {
        }

        private LtetddRXWaitRequest(LteBand band, string channel)
            : base(band, channel)
        {
        }

        /// <summary>
        /// The band and channel go to the base. The remaining settings are copied here, with
        /// iqSelect and triggerMode written straight to their fields; their setters have no checks,
        /// so the result is the same.
        /// </summary>
        public LtetddRXWaitRequest(LteBand band, string channel, RFSignalPath rfSignalPath, IQSelect iqSelect, short triggerLevel, ushort timeout, TriggerMode triggerMode)
            : base(band, channel)
        {
            TriggerLevel = triggerLevel;
            Timeout = timeout;
            RFSignalPath = rfSignalPath;
            this.iqSelect = iqSelect;
            this.triggerMode = triggerMode;
        }
    }
    /// <summary>
    /// TD-SCDMA receive BER request. Its bit count and PRBS sequence are validated, and it has
    /// helpers that turn the level and duration into dBm and milliseconds.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class TdScdmaRXBerRequest : TdScdmaSubBlock, ISerializable
    {
        private ushort duration;

        private ushort configPattern;

        private RFSignalPath rfSignalPath;

        private short expectedLevel;

        /// <summary>
        /// The defaults of 10000 bits and sequence 9 already satisfy the setter checks, so a
        /// parameterless instance is valid as built.
        /// </summary>
        private ushort amountOfBits = 10000;

        private ushort sequence = 9;

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType => SubBlockType.TdScdmaRXBerRequest;

        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public override RFSignalPath RFSignalPath
        {
            get
            {
                return rfSignalPath;
            }
            set
            {
                rfSignalPath = value;
            }
        }

        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(4)]
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short ExpectedLevel
        {
            get
            {
                return expectedLevel;
            }
            set
            {
                expectedLevel = value;
            }
        }

        [PropertyOrder(5)]
        [Description("Available Range: [10000 – 30000] bits")]
        public ushort AmountOfBits
        {
            get
            {
                return amountOfBits;
            }
            set
            {
                // Both bounds are inclusive: 10000 and 30000 are accepted, while 9999 or 30001
                // throw NotSupportedException and leave the old value in place.
                if (value < 10000 || value > 30000)
                {
                    throw new NotSupportedException("Please define the Amounts of Bits between 10000 to 30000.");
                }

                amountOfBits = value;
            }
        }

        [PropertyOrder(6)]
        [Description("Pseudorandom binary sequence {9, 11, 15, 16}")]
        public ushort Sequence
        {
            get
            {
                return sequence;
            }
            set
            {
                // Only the four listed sequence lengths are stored. For example, 11 is kept, and
                // 10 reaches the default branch and throws. The default label being written first
                // does not change the matching.
                switch (value)
                {
                    default:
                        throw new NotSupportedException("Possible values of Sequence is 9, 11, 15 or 16.");
                    case 9:
                    case 11:
                    case 15:
                    case 16:
                        sequence = value;
                        break;
                }
            }
        }

        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in TD-SCDMA Sub frames (5ms)\r\n")]
        [PropertyOrder(7)]
        public ushort Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        [PropertyOrder(8)]
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        public ushort ConfigPattern
        {
            get
            {
                return configPattern;
            }
            set
            {
                configPattern = value;
            }
        }

        public TdScdmaRXBerRequest()
        {
        }

        private TdScdmaRXBerRequest(TdScdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// AmountOfBits and Sequence are assigned last and can throw. An invalid value then aborts
        /// construction after the four unchecked settings have been copied.
        /// </summary>
        public TdScdmaRXBerRequest(TdScdmaBand rfBand, string channel, RFSignalPath rfSignalPath, short expectedLevel, ushort amountOfbits, ushort sequence, ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            Duration = duration;
            ConfigPattern = configPattern;
            RFSignalPath = rfSignalPath;
            ExpectedLevel = expectedLevel;
            AmountOfBits = amountOfbits;
            Sequence = sequence;
        }

        /// <summary>
        /// Turns the Q8 expected level into dBm. At 1/256 dBm per bit, a stored -17920 gives -70
        /// dBm.
        /// </summary>
        public double GetExpectedLevelInDbm()
        {
            double result = NumberConversions.ConvertQ8ToDouble(expectedLevel);
            return result;
        }

        /// <summary>
        /// Multiplies the sub-frame count by the sub-frame length in seconds, then by 1000. Taking
        /// the 5 ms sub-frame from the Duration description, 200 sub-frames give 200 × 0.005 × 1000
        /// = 1000 ms.
        /// </summary>
        public double GetTimeInMilliseconds()
        {
            double num = duration * SignalAdaption.Constant.tdscdmaSubFrameTimeSec;
            double num2 = num * 1000.0;
            return num2;
        }
    }
    /// <summary>
    /// LTE FDD receive BLER response. The result is kept in a signed property named Ber, next to
    /// the band and channel held by the base.
    /// </summary>
    public sealed class LtefddRXBlerResponse : LteResponseSubBlock
    {
        private short ber;

        public short Ber
        {
            get
            {
                return ber;
            }
            set
            {
                ber = value;
            }
        }

        public override SubBlockType SubBlockType => SubBlockType.LtefddRXBlerResponse;

        public LtefddRXBlerResponse()
        {
        }

        public LtefddRXBlerResponse(int status, int info)
            : base(status, info)
        {
        }

        public LtefddRXBlerResponse(LteBand rfBand, ushort channel, short ber)
            : base(rfBand, channel)
        {
            Ber = ber;
        }
    }
    /// <summary>
    /// Accelerometer measurement request with a single time in milliseconds, up to 65535 ms.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Serializable]
    public sealed class AccelerometerUnitMeasureRequest : SubBlock, ISerializable
    {
        private ushort time;

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType => SubBlockType.AccelerometerUnitMeasureRequest;

        [PropertyOrder(1)]
        [Description("Time(ms)")]
        public ushort Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        public AccelerometerUnitMeasureRequest()
        {
        }

        public AccelerometerUnitMeasureRequest(ushort time)
        {
            Time = time;
        }
    }
    /// <summary>
    /// GSM receive gain calibration request. It is only a list of receive points, and its
    /// deserialization constructor leaves all restoring to the base.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Serializable]
    public sealed class GsmRXGainCalibRequest : GsmSubBlockPoints, ISerializable
    {
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType => SubBlockType.GsmRXGainCalibRequest;

        public GsmRXGainCalibRequest()
        {
        }

        public GsmRXGainCalibRequest(List<GsmRXPoint> points)
            : base(points)
        {
        }

        private GsmRXGainCalibRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Result of a block sequence, adding a status code to the sequence data.
    /// </summary>
    public class BlockResponse : BlockSequence
    {
        /// <summary>
        /// Status of a sequence that the phone ran without error.
        /// </summary>
        public const int OK = 0;

        /// <summary>
        /// An int starts at 0, which equals OK, so a new BlockResponse reports success until Status
        /// is assigned.
        /// </summary>
        public int Status
        {
            get;
            set;
        }

        public BlockResponse()
        {
        }
    }
    /// <summary>
    /// TD-SCDMA receive RSSI request. Its time-slot activity mask is written to XML as a 16-bit
    /// number, and a string-based constructor accepts the band and mask as text.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Serializable]
    public sealed class TdScdmaRXRssiRequest : TdScdmaSubBlock, ISerializable
    {
        /// <summary>
        /// Marked NonSerialized, so field-based binary serialization leaves the IQ type out, and it
        /// comes back as the enum's zero value.
        /// </summary>
        [NonSerialized]
        private IQSelect iqSelect;

        private short expectedLevel;

        private TdScdmaTimeSlots tSActivity;

        private RFSignalPath rfSignalPath;

        /// <summary>
        /// Hidden from XML so the mask is written only through TSActivityAsInt16. The flag editor
        /// lets several time slots be ticked at once.
        /// </summary>
        [XmlIgnore]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [PropertyOrder(4)]
        [Description("Activity in each time-slot as a mask representing all time-slots\r\n\nIf activity = 0 then no activity should be made for this frame but response will still be received")]
        public TdScdmaTimeSlots TSActivity
        {
            get
            {
                return tSActivity;
            }
            set
            {
                tSActivity = value;
            }
        }

        /// <summary>
        /// XML form of the activity mask, written under the element name TSActivity and hidden from
        /// the grid.
        /// </summary>
        [XmlElement("TSActivity")]
        [Browsable(false)]
        public short TSActivityAsInt16
        {
            get
            {
                // The cast goes through ushort so the bit pattern survives. A mask of 0xFFFF is
                // written as -1 and read back as 65535.
                return (short)(ushort)tSActivity;
            }
            set
            {
                tSActivity = (TdScdmaTimeSlots)(ushort)value;
            }
        }

        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
        [PropertyOrder(5)]
        public IQSelect IQSelect
        {
            get
            {
                return iqSelect;
            }
            set
            {
                iqSelect = value;
            }
        }

        [PropertyOrder(6)]
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short ExpectedLevel
        {
            get
            {
                return expectedLevel;
            }
            set
            {
                expectedLevel = value;
            }
        }

        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public override RFSignalPath RFSignalPath
        {
            get
            {
                return rfSignalPath;
            }
            set
            {
                rfSignalPath = value;
            }
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType => SubBlockType.TdScdmaRXRssiRequest;

        public TdScdmaRXRssiRequest()
        {
        }

        private TdScdmaRXRssiRequest(TdScdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        public TdScdmaRXRssiRequest(TdScdmaBand rfBand, string channel, IQSelect iqSelect, TdScdmaTimeSlots tSActivity, short expectedLevel, RFSignalPath rfSignalPath)
            : base(rfBand, channel)
        {
            IQSelect = iqSelect;
            TSActivity = tSActivity;
            ExpectedLevel = expectedLevel;
            RFSignalPath = rfSignalPath;
        }

        /// <summary>
        /// Text variant: the band string goes to the base constructor, and the activity string is
        /// converted here.
        /// </summary>
        public TdScdmaRXRssiRequest(string strRFBand, string channel, IQSelect iqSelect, string strTSActivity, short expectedLevel, RFSignalPath rfSignalPath)
            : base(strRFBand, channel)
        {
            IQSelect = iqSelect;
            // Only ArgumentException from the conversion is wrapped, as NtaBlockException with the
            // original attached as the inner exception. Other exception types pass through
            // unchanged.
            try
            {
                TSActivity = StringConversions.ConvertToTdScdmaTimeSlots(strTSActivity);
            }
            catch (ArgumentException innerException)
            {
                throw new NtaBlockException("String conversion failure", innerException);
            }

            ExpectedLevel = expectedLevel;
            RFSignalPath = rfSignalPath;
        }
    }
}
