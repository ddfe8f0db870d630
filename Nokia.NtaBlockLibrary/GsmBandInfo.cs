/*
 * Maps a country choice to the GSM low and high band used there and keeps the choice beside the
 * result; the constructor fills all three values, and the setters allow later changes without
 * checking that they still agree.
 */
namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Specifies Gsm Band information based on the country
    /// </summary>
    public class GsmBandInfo
    {
        private GsmBand lowBand;
        private GsmBand highBand;
        private GsmBandCountry bandCountry;

        public GsmBand LowBand
        {
            get { return lowBand; }
            set { lowBand = value; }
        }

        public GsmBand HighBand
        {
            get { return highBand; }
            set { highBand = value; }
        }

        public GsmBandCountry BandCountry
        {
            get { return bandCountry; }
            set { bandCountry = value; }
        }

        /// <summary>
        /// Instantiate a GsmBandInfo
        /// </summary>
        /// <param name="bandCountry">country band</param>
        public GsmBandInfo(GsmBandCountry bandCountry)
        {
            BandCountry = bandCountry;
            // EU selects GSM900 and GSM1800, and US selects GSM850 and GSM1900; any other value
            // leaves both bands at the enum's default zero value.
            switch (bandCountry)
            {
                case GsmBandCountry.EU:
                    LowBand = GsmBand.GSM900;
                    HighBand = GsmBand.GSM1800;
                    break;
                case GsmBandCountry.US:
                    LowBand = GsmBand.GSM850;
                    HighBand = GsmBand.GSM1900;
                    break;
                default:

                    break;
            }
        }
    }
}
