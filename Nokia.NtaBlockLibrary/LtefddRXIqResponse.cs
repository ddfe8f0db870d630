using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    public sealed class LtefddRXIqResponse : LteResponseSubBlock
    {
        #region Variable Declaration

        private LteSubFrames sFActivity;
        private List<short> i_samples;
        private List<short> q_samples;

        #endregion

        #region Constructors

        public LtefddRXIqResponse()
        {
        }

        public LtefddRXIqResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// The sample lists are stored by reference, so later changes by the caller show up here.
        /// </summary>
        public LtefddRXIqResponse(LteBand rfBand, ushort channel, LteSubFrames sFActivity, List<short> i_samples, List<short> q_samples)
            : base(rfBand, channel)
        {
            this.SFActivity = sFActivity;
            this.I_samples = i_samples;
            this.Q_samples = q_samples;
        }
        #endregion

        #region Properties        

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LtefddRXIqResponse; }
        }

        public LteSubFrames SFActivity
        {
            get { return this.sFActivity; }
            set { this.sFActivity = value; }
        }

        public ushort VectorLength
        {
            get
            {
                // Counts I_samples only, and a null list gives 0. In an unchecked context the cast
                // keeps the low 16 bits, so 65536 samples read as 0.
                return i_samples == null ? (ushort)0 : (ushort)i_samples.Count;
            }
        }

        /// <summary>
        /// No constructor sets this, so it stays at its zero value unless it is assigned.
        /// </summary>
        public IQSelect IQSelect{get;set;}

        public List<short> I_samples
        {
            get { return this.i_samples; }
            set { this.i_samples = value; }
        }

        public List<short> Q_samples
        {
            get { return this.q_samples; }
            set { this.q_samples = value; }
        }

        #endregion
    }
}
