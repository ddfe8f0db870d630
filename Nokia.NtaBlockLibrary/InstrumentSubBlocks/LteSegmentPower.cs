/*
 * Plain container for four double values, an Abs and a Rel reading for both an upper and a lower
 * segment.
 */
namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    public class LteSegmentPower
    {
        public double UpperAbs { get; set; }
        public double UpperRel { get; set; }
        public double LowerAbs { get; set; }
        public double LowerRel { get; set; }

        public LteSegmentPower()
        {
        }
    }
}
