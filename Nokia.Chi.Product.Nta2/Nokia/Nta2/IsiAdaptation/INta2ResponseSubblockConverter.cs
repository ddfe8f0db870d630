/*
 * Contract for converting a response subblock's bytes into a ResponseSubBlock.
 */
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation
{
    public interface INta2ResponseSubblockConverter
    {
        ResponseSubBlock ToResponseSublock(byte[] bytes);
    }
}
