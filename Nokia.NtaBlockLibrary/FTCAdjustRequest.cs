/*
 * Builds a request that sets a frame adjust counter for one radio system, and checks the value
 * against that system's range each time FTC is assigned. The check reads the system field, so
 * System must be set before FTC; the two-argument constructor sets them in that order. A value
 * outside the range, or a system without a case, raises NtaBlockException, and the field keeps its
 * old value.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This request allows the NTA to adjust FTC.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class FTCAdjustRequest : SubBlock
    {

        #region Fields
        [NonSerialized]
        private RFMode system;


        /// <summary>
        /// Set only through the FTC setter after the range check. It stays 0 when the parameterless
        /// constructor is used and FTC is never assigned.
        /// </summary>
        private ushort ftc;

        [PropertyOrder(1), Description("RF System : GSM, WCDMA, TDSCDMA, LTE, CDMA2K")]
        public RFMode System
        {
            get { return this.system; }
            set { this.system = value; }
        }

        [PropertyOrder(2), Description("Frame adjust counter \n" +
                   "GSM: values can be between 0 - 4999 \n" +
                   "WCDMA: values can be between 0 - 38399 \n" +
                   "TDSCDMA: values can be between 0 - 6399 \n" +
                   "LTE: values can be between 0 - 1920 \n " +
                   "CDMA2K : values can be between 0 - 24576")]
        public ushort FTC
        {
            get
            {
                return this.ftc;
            }
            set
            {
                // Validates against the current system field. Assigning System later does not
                // recheck a stored FTC value.
                this.ftc = checkFTCValue(system, value);
            }
        }
        # endregion

        # region Methods
        public FTCAdjustRequest() { }

        public FTCAdjustRequest(RFMode system, ushort ftc)
        {
            // System is set first because the FTC setter checks the value against it.
            this.System = system;
            this.FTC = ftc;
        }

        /// <summary>
        /// Returns the value unchanged when it is at or below the inclusive upper limit for the
        /// system: GSM 4999, WCDMA 38399, TDSCDMA 6399, LTE 1920, CDMA2K 24576. For example, WCDMA
        /// with 38399 passes, while LTE with 2000 throws NtaBlockException.
        /// </summary>
        private ushort checkFTCValue(RFMode system, ushort ftc)
        {
            switch (system)
            {
                case RFMode.GSM:
                    if (0 <= ftc && ftc <= 4999)
                    {
                        return ftc;
                    }
                    else
                    {
                        throw new NtaBlockException(string.Format("invalid channel={0} in system={1}", ftc, system.ToString()));
                    }

                case RFMode.WCDMA:
                    if (0 <= ftc && ftc <= 38399)
                    {
                        return ftc;
                    }
                    else
                    {
                        throw new NtaBlockException(string.Format("invalid channel={0} in system={1}", ftc, system.ToString()));
                    }

                case RFMode.TDSCDMA:
                    if (0 <= ftc && ftc <= 6399)
                    {
                        return ftc;
                    }
                    else
                    {
                        throw new NtaBlockException(string.Format("invalid channel={0} in system={1}", ftc, system.ToString()));
                    }

                case RFMode.LTE:
                    if (0 <= ftc && ftc <= 1920)
                    {
                        return ftc;
                    }
                    else
                    {
                        throw new NtaBlockException(string.Format("invalid channel={0} in system={1}", ftc, system.ToString()));
                    }
                case RFMode.CDMA2K:
                    if (0 <= ftc && ftc <= 24576)
                    {
                        return ftc;
                    }
                    else
                    {
                        throw new NtaBlockException(string.Format("invalid channel={0} in system={1}", ftc, system.ToString()));
                    }
                // Any RFMode value without a case above is rejected, whatever the counter.
                default:
                    throw new NtaBlockException(string.Format("invalid system={0}", system.ToString()));
            }
        }
        # endregion

        #region Public

        /// <summary>
        /// Order 0 places the block tag ahead of System and FTC in the property grid.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.FTCAdjustRequest; }
        }
        # endregion
    }
}
