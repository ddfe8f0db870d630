using System.Collections.Generic;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    public sealed class LtetddRXIqResponse : LteResponseSubBlock
    {
        #region Fields

        /// <summary>
        /// Set by the full constructor; nothing in this class ties it to which subframe lists are
        /// filled.
        /// </summary>
        private LteSubFrames radioFrameActivity;
        private List<short> i_sf1;
        private List<short> q_sf1;
        private List<short> i_sf2;
        private List<short> q_sf2;
        private List<short> i_sf3;
        private List<short> q_sf3;
        private List<short> i_sf4;
        private List<short> q_sf4;
        private List<short> i_sf5;
        private List<short> q_sf5;
        private List<short> i_sf6;
        private List<short> q_sf6;
        private List<short> i_sf7;
        private List<short> q_sf7;
        private List<short> i_sf8;
        private List<short> q_sf8;
        #endregion

        #region Constructors
        public LtetddRXIqResponse()
        {
        }

        public LtetddRXIqResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Takes ten I/Q pairs in subframe order. Any of them may be null, since none are checked.
        /// </summary>
        public LtetddRXIqResponse(LteBand rfBand, ushort channel, LteSubFrames radioFrameActivity, List<short> i_sf1, List<short> q_sf1  , List<short> i_sf2, List<short> q_sf2  , List<short> i_sf3, List<short> q_sf3  , List<short> i_sf4, List<short> q_sf4,
            List<short> i_sf5, List<short> q_sf5, List<short> i_sf6, List<short> q_sf6, List<short> i_sf7, List<short> q_sf7, List<short> i_sf8, List<short> q_sf8,
            List<short> i_sf9, List<short> q_sf9, List<short> i_sf10, List<short> q_sf10)
            : base(rfBand, channel)
        {
            // Each assignment goes through a setter that only stores the reference, so later
            // changes a caller makes to a list show up in this object.
            this.RadioFrameActivity = radioFrameActivity;
            this.I_sf1 = i_sf1;
            this.Q_sf1 = q_sf1;
            this.I_sf2 = i_sf2;
            this.Q_sf2 = q_sf2;
            this.I_sf3 = i_sf3;
            this.Q_sf3 = q_sf3;
            this.I_sf4 = i_sf4;
            this.Q_sf4 = q_sf4;
            this.I_sf5 = i_sf5;
            this.Q_sf5 = q_sf5;
            this.I_sf6 = i_sf6;
            this.Q_sf6 = q_sf6;
            this.I_sf7 = i_sf7;
            this.Q_sf7 = q_sf7;
            this.I_sf8 = i_sf8;
            this.Q_sf8 = q_sf8;
            this.I_sf9 = i_sf9;
            this.Q_sf9 = q_sf9;
            this.I_sf10 = i_sf10;
            this.Q_sf10 = q_sf10;
        }

        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LtetddRXIqResponse;
            }
        }
        #endregion

        #region Properties
        public LteSubFrames RadioFrameActivity
        {
            get { return radioFrameActivity; }
            set { radioFrameActivity = value; }
        }


        /// <summary>
        /// Only I_sf1 counts, so a null I_sf1 gives 0 even if other lists hold samples. A count
        /// such as 70000 is cast to ushort and gives 4464 in the default unchecked context.
        /// </summary>
        public ushort VectorLength
        {
            get { return this.i_sf1 == null ? (ushort)0 : (ushort)this.i_sf1.Count; }
        }

        /// <summary>
        /// No constructor sets this, so it keeps the enum's default value until assigned.
        /// </summary>
        public IQSelect IQSelect { get; set; }
        public List<short> I_sf1
        {
            get { return i_sf1; }
            set { i_sf1 = value; }
        }
        public List<short> I_sf2
        {
            get { return i_sf2; }
            set { i_sf2 = value; }
        }
        public List<short> I_sf3
        {
            get { return i_sf3; }
            set { i_sf3 = value; }
        }
        public List<short> I_sf4
        {
            get { return i_sf4; }
            set { i_sf4 = value; }
        }
        public List<short> I_sf5
        {
            get { return i_sf5; }
            set { i_sf5 = value; }
        }

        public List<short> I_sf6
        {
            get { return i_sf6; }
            set { i_sf6 = value; }
        }
        public List<short> I_sf7
        {
            get { return i_sf7; }
            set { i_sf7 = value; }
        }
        public List<short> I_sf8
        {
            get { return i_sf8; }
            set { i_sf8 = value; }
        }
        public List<short> Q_sf1
        {
            get { return q_sf1; }
            set { q_sf1 = value; }
        }
        public List<short> Q_sf2
        {
            get { return q_sf2; }
            set { q_sf2 = value; }
        }
        public List<short> Q_sf3
        {
            get { return q_sf3; }
            set { q_sf3 = value; }
        }
        public List<short> Q_sf4
        {
            get { return q_sf4; }
            set { q_sf4 = value; }
        }
        public List<short> Q_sf5
        {
            get { return q_sf5; }
            set { q_sf5 = value; }
        }
        public List<short> Q_sf6
        {
            get { return q_sf6; }
            set { q_sf6 = value; }
        }
        public List<short> Q_sf7
        {
            get { return q_sf7; }
            set { q_sf7 = value; }
        }
        public List<short> Q_sf8
        {
            get { return q_sf8; }
            set { q_sf8 = value; }
        }

        /// <summary>
        /// These auto-properties use hidden backing fields and otherwise behave like the
        /// field-backed properties above.
        /// </summary>
        public List<short> I_sf9 { get; set; }

        public List<short> Q_sf9 { get; set; }

        public List<short> I_sf10 { get; set; }

        public List<short> Q_sf10 { get; set; }
        #endregion

    }
}
