using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    public sealed class TdScdmaRXIqResponse : TdScdmaResponseSubBlock
    {
        #region Variable Declaration

        private IQSelect iqSelect;
        private TdScdmaTimeSlots tSActivity;
        
        /// <summary>
        /// These lists stay null when the parameterless or status-only constructor is used, and the
        /// getters then return null.
        /// </summary>
        private List<short> i_ts1;
        private List<short> q_ts1;
        
        private List<short> i_ts2;
        private List<short> q_ts2;
        
        private List<short> i_ts3;
        private List<short> q_ts3;
        
        private List<short> i_ts4;
        private List<short> q_ts4;

        private List<short> i_ts5;
        private List<short> q_ts5;

        private List<short> i_ts6;
        private List<short> q_ts6;

        private List<short> i_ts7;
        private List<short> q_ts7;

        #endregion

        #region Constructors

        public TdScdmaRXIqResponse()
        {
        }

        private TdScdmaRXIqResponse(int status, int info, TdScdmaBand rfBand, ushort channel)
            : base(rfBand, channel)
        {
        }

        public TdScdmaRXIqResponse(int status, int info)
            : base(status, info)
        {
        }

        public TdScdmaRXIqResponse(TdScdmaBand rfBand, ushort channel, IQSelect iqSelect, TdScdmaTimeSlots tSActivity,
            List<short> i_ts1, List<short> q_ts1, List<short> i_ts2, List<short> q_ts2, List<short> i_ts3, List<short> q_ts3, List<short> i_ts4, List<short> q_ts4
            , List<short> i_ts5, List<short> q_ts5, List<short> i_ts6, List<short> q_ts6, List<short> i_ts7, List<short> q_ts7)
            : base(rfBand, channel)
        {
            this.IQSelect = iqSelect;
            this.TSActivity = tSActivity;
            // The lists are stored as given, not copied, so later changes by the caller show
            // through the getters.
            this.i_ts1 = i_ts1;
            this.i_ts2 = i_ts2;
            this.i_ts3 = i_ts3;
            this.i_ts4 = i_ts4;
            this.i_ts5 = i_ts5;
            this.i_ts6 = i_ts6;
            this.i_ts7 = i_ts7;

            this.q_ts1 = q_ts1;
            this.q_ts2 = q_ts2;
            this.q_ts3 = q_ts3;
            this.q_ts4 = q_ts4;
            this.q_ts5 = q_ts5;
            this.q_ts6 = q_ts6;
            this.q_ts7 = q_ts7;

        }
        #endregion
        #region Properties        

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXIqResponse; }
        }
        public TdScdmaTimeSlots TSActivity
        {
            get { return this.tSActivity; }
            set { this.tSActivity = value; }
        }

        public ushort VectorLength
        {
            get
            {
                // The length comes from slot 1 of the selected component only, and other slots are
                // not checked. A null list gives 0. A count above 65535 wraps in the ushort cast,
                // so 65537 reads as 1.
                if (this.IQSelect == IQSelect.Q)
                    return q_ts1 == null ? (ushort)0 : (ushort)q_ts1.Count;
                else
                    return i_ts1 == null ? (ushort)0 : (ushort)i_ts1.Count;
            }
        }

        public IQSelect IQSelect
        {
            get { return this.iqSelect; }
            set { this.iqSelect = value; }
        }

        public List<short> I_ts1
        {
            get { return this.i_ts1; }
        }

        public List<short> I_ts2
        {
            get { return this.i_ts2; }
        }

        public List<short> I_ts3
        {
            get { return this.i_ts3; }
        }

        public List<short> I_ts4
        {
            get { return this.i_ts4; }
        }

        public List<short> I_ts5
        {
            get { return this.i_ts5; }
        }

        public List<short> I_ts6
        {
            get { return this.i_ts6; }
        }

        public List<short> I_ts7
        {
            get { return this.i_ts7; }
        }


        public List<short> Q_ts1
        {
            get { return this.q_ts1; }
        }

        public List<short> Q_ts2
        {
            get { return this.q_ts2; }
        }

        public List<short> Q_ts3
        {
            get { return this.q_ts3; }
        }

        public List<short> Q_ts4
        {
            get { return this.q_ts4; }
        }


        public List<short> Q_ts5
        {
            get { return this.q_ts5; }
        }

        public List<short> Q_ts6
        {
            get { return this.q_ts6; }
        }

        public List<short> Q_ts7
        {
            get { return this.q_ts7; }
        }
        #endregion
    }
}
