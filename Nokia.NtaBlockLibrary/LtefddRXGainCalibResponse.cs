/*
 * Response sub-block for an LTE FDD receive gain calibration result. It adds no fields of its own,
 * hands the raw ushort data list and the optional status and info to the ResponseSubBlockData
 * base, and only supplies its sub-block type.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Nokia.NtaBlockLibrary
{
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtefddRXGainCalibResponse : ResponseSubBlockData
    {
        public LtefddRXGainCalibResponse()
        {
        }

        public LtefddRXGainCalibResponse(List<ushort> data)
            : base(data)
        {
        }

        public LtefddRXGainCalibResponse(int status, int info, List<ushort> data)
            : base(status, info, data)
        {

        }

        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LtefddRXGainCalibResponse;
            }
        }
    }
}
