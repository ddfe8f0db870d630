using System.Collections.Generic;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Nokia.NtaBlockLibrary
{
    public sealed class Cdma2kRXIQResponse : Cdma2kResponseSubBlock
    {
        #region Fields
        private IQSelect iqSelect;
        private List<short> i_samples;
        private List<short> q_samples;

        #endregion

        #region Constructors
        public Cdma2kRXIQResponse()
        {
        }

        public Cdma2kRXIQResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Band and channel go to the base constructor, the IQSelect goes through its property, and
        /// both lists are stored without copying.
        /// </summary>
        public Cdma2kRXIQResponse(Cdma2kBand rfBand, string channel, IQSelect iqSelect, List<short> i_samples, List<short> q_samples)
            : base(rfBand, channel)
        {
            this.IQSelect = iqSelect;
            this.i_samples = i_samples;
            this.q_samples = q_samples;
        }

        #endregion

        #region Properties

       
        public IQSelect IQSelect {
            get { return iqSelect; }
            set { iqSelect = value; }
        }

        public ushort VectorLength
        {
            get { return this.i_samples == null ? (ushort)0 : (ushort)this.i_samples.Count; }
        }

        public List<short> ISamples { 
            get { return i_samples; }
            set { i_samples = value; }
        }

        public List<short> QSamples
        {
            get { return q_samples; }
            set { q_samples = value; }
        }

        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.Cdma2kRXIQResponse;
            }
        }
        #endregion

    }
}
