/*
 * Request sub-block that carries one 16-bit time value in milliseconds and has its own binary
 * serialization. GetObjectData writes the base data and then the time under the key "time". The
 * private serialization constructor reads the base data back and then that same key, so the two
 * key strings must change together.
 */
using System;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class EmBackupBatteryDischargeTestRequest : SubBlock, ISerializable
    {
        
        #region Fields
        /// <summary>
        /// The value is still serialized, because GetObjectData writes it explicitly and
        /// NonSerialized only affects field-by-field serialization.
        /// </summary>
        [NonSerialized]
        private ushort time;
        #endregion

        #region Constructors
        public EmBackupBatteryDischargeTestRequest()
        {
        }
        public EmBackupBatteryDischargeTestRequest(ushort time)
        {
            this.Time = time;
        }
        #endregion

        #region Properties
        
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.EmBackupBatteryDischargeTestRequest;
            }
        }

        [Description("Time [ms]\r\n\nRange [0..65535] ms")]
        [PropertyOrder(1)]
        public ushort Time
        {
            get { return time; }
            set { time = value; }
        }

        #endregion

        #region Serialization
        /// <summary>
        /// Because this class lists ISerializable itself, the interface maps to this public method,
        /// which hides the base one with new. Base data is written first, matching the read order
        /// in the constructor below.
        /// </summary>
        public new void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("time", this.time);
            
        }

        private EmBackupBatteryDischargeTestRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.time = info.GetUInt16("time");
        }
        #endregion
    }

   
}
