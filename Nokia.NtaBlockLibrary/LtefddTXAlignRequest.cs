/*
 * Defines a serializable LTE FDD sub-block for a TX alignment request: band and channel go to the
 * base class, plus two 16-bit values, duration and a configuration pattern. Values come from the
 * public constructor or the properties. GetObjectData writes them under the keys Duration and
 * ConfigPattern, and the private deserialization constructor reads them back under the same keys,
 * so those strings must stay matched.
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
    public sealed class LtefddTXAlignRequest : LtefddSubBlock, ISerializable
    {
        
        #region Fields
        private ushort duration;
        private ushort configPattern;
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves duration and configPattern at zero.
        /// </summary>
        public LtefddTXAlignRequest()
        {
        }
     
        private LtefddTXAlignRequest(LteBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        public LtefddTXAlignRequest(LteBand rfBand, string channel, ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            this.Duration = duration;
            this.ConfigPattern = configPattern;
        }

        /// <summary>
        /// Base data is restored first; GetUInt16 throws if a key written by GetObjectData is
        /// absent.
        /// </summary>
        private LtefddTXAlignRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            duration = info.GetUInt16("Duration");
            configPattern = info.GetUInt16("ConfigPattern");
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stores the base-class values in the same SerializationInfo as this type's two
            // values.
            base.GetObjectData(info, context);
            info.AddValue("Duration", duration);
            info.AddValue("ConfigPattern", configPattern);
        }

        #endregion

        #region Properties

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                // Fixed tag for this sub-block kind, independent of instance state.
                return SubBlockType.LtefddTXAlignRequest;
            }
        }
        [PropertyOrder(3)]
        [Description("Duration for which measurement is to be made\r\n\nDuration in multiple of N * 1 µs\r\n\nValid Range: [0.001;25]ms\r\n\nResolution: 1 µs/bit\r\n")]
        public ushort Duration
        {
            get { return duration; }
            set 
            { 
                // Any ushort is stored unchecked; for example, 25 ms at 1 µs per unit is 25000.
                duration = value; 
            }
        }

        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        [PropertyOrder(4)]
        public ushort ConfigPattern
        {
            get { return configPattern; }
            set { configPattern = value; }
        }


        #endregion
    }
}
