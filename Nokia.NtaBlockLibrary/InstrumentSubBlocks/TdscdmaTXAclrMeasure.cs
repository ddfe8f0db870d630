/*
 * Configures an instrument-side TD-SCDMA transmit ACLR measurement. BlockSlot and
 * NoOfFollowingSteps are the editable inputs. The carrier power and the ACLR table are results
 * hidden from property browsing.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class TdscdmaTXAclrMeasure : InstrumentExtension
    {
        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get
            {
                return InstrumentExtensionType.TdscdmaTXAclrMeasure;
            }
        }

        /// <summary>
        /// When this is left undefined, the description says the template of the first burst in the
        /// frame is measured.
        /// </summary>
        [Description("Used to identify which slots of the signal should be measured or if the measurement is on multiple sub blocks. \r \nIf not defined the template of the first burst in the frame is measured")]
        [PropertyOrder(1)]
        public string BlockSlot
        {
            get;
            set;
        }

        [PropertyOrder(2)]
        [Description("Consequently measured steps.")]
        public UInt32 NoOfFollowingSteps
        {
            get;
            set;
        }

        [Browsable(false)]
        [Description("power at carrier")]

        public Double Aclr_Carrier_Power
        {
            get;
            set;
        }

        /// <summary>
        /// A jagged array that stays null until a result is stored, and each inner array may have
        /// its own length.
        /// </summary>
        [Browsable(false)]
        [Description("Measured result")]
        public Double[][] Aclr
        {
            get;
            set;
        }

        public TdscdmaTXAclrMeasure()
        {
        }


    }
}
