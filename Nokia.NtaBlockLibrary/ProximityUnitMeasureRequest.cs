/*
 * Request sub-block that carries one millisecond time value for a proximity unit measurement, with
 * the sub-block type fixed to ProximityUnitMeasureRequest.
 */
using System;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Windows;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class ProximityUnitMeasureRequest : SubBlock, ISerializable
    {
        #region Fields
        private ushort time;
        #endregion

        #region Constructors
        public ProximityUnitMeasureRequest()
        {
        }

        /// <summary>
        /// Writes the field directly. The Time setter does nothing more, so this matches setting
        /// the property.
        /// </summary>
        public ProximityUnitMeasureRequest(ushort time)
        {
            this.time = time;
        }

        #endregion

        #region Properties
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get 
            { 
                return SubBlockType.ProximityUnitMeasureRequest; 
            }
        }
        
        /// <summary>
        /// Any ushort is accepted, which gives 0 to 65535 ms.
        /// </summary>
        [Description("Time(ms)")]
        [PropertyOrder(1)]
        public ushort Time
        {
            get { return time; }
            set { time = value; }
        }

        #endregion

        
    }
}
