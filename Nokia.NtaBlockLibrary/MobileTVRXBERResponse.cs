/*
 * Carries a mobile TV RX BER response, and SubBlockType returns the fixed tag for this block. The
 * (status, info, ber) constructor hands status and info to ResponseSubBlock and then stores the
 * bit error rate value as a short.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    //#- 03308_TestNTAMobileTVRXBERService_P_r08.docx

    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class MobileTVRXBERResponse : ResponseSubBlock
    {
        #region Data Members

        private short ber;

        #endregion

        #region Construction

        public MobileTVRXBERResponse()
        {
        }

        public MobileTVRXBERResponse(int status, int info, short ber) :
            base(status, info)
        {
            BER = ber;
        }

        #endregion

        #region ISubBlock Members

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.MobileTVRXBERResponse; }
        }

        public short BER
        {
            get { return ber; }
            set { ber = value; }
        }

        #endregion
    }
}
