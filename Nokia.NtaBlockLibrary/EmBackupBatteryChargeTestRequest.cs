using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.Properties;
using System.Runtime.Serialization;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This subblock is used to measure the charging (discharging) current and compensation voltage of a device's BackUp battery. 
    /// Accuracy for reading out currents &lt;&lt; 0.1 mA
    /// Accuracy for reading out voltages &lt;&lt; 0.1 mV
    /// Each reading out should be done per adjustable (mandatory) sample speed
    /// </summary>
    [Serializable, TypeConverter(typeof(PropertySorter))]
    public sealed class EmBackupBatteryChargeTestRequest : SubBlock, ISerializable
    {
        public EmBackupBatteryChargeTestRequest()
            : base()
        { }
        
        /// <summary>
        /// Time is in ms. Every ushort value from 0 to 65535 is accepted without a check.
        /// </summary>
        public EmBackupBatteryChargeTestRequest(ushort time)
            : base()
        {
            this.Time = time;
        }
        

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.EmBackupBatteryChargeTestRequest; }
        }
        [NonSerialized]
        private ushort time;

        /// <summary>
        /// Time [ms]
        /// 
        /// Range [0..65535] ms
        /// </summary>
        [PropertyOrder(1)]
        [Description("Time [ms]\r\n\nRange [0..65535] ms")]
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

        /// <summary>
        /// Writes the base state first, then time under the key "time". The private constructor
        /// below reads the same key, so the two names must stay identical.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("time", time);
        }

        /// <summary>
        /// Called when deserializing. Base state is restored before time is read back with
        /// GetUInt16, mirroring the write order in GetObjectData.
        /// </summary>
        private EmBackupBatteryChargeTestRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            time = info.GetUInt16("time");
        }
   
}
}
