/*
 * Holds upper and lower segment power values, each in an absolute and a relative form.
 */
namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    public class Cdma2kSegmentPower
    {
        public double UpperAbs { get; set; }

        public double UpperRel { get; set; }


        public double LowerAbs { get; set; }

        public double LowerRel { get; set; }
    }
}
