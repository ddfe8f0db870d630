/*
 * Carries the CDMA2000 RX FER response, and SubBlockType gives its fixed tag. The (status, info)
 * constructor hands both values to the base. The band and channel constructor fills the base first
 * and then sets Ber.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class Cdma2kRXFerResponse : Cdma2kResponseSubBlock
    {
        #region Construction
        public Cdma2kRXFerResponse()
        {
        }

        public Cdma2kRXFerResponse(int status, int info) :
            base(status, info) { }

        public Cdma2kRXFerResponse(Cdma2kBand rfBand, string channel, short ber) :
            base(rfBand, channel) { 
                Ber = ber; 
        }


        #endregion
        #region Public

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.Cdma2kRXFerResponse; }
        }

        short ber;
        public short Ber
        {
            get { return this.ber; }
            set { this.ber = value; }
        }

        #endregion
    }
}
