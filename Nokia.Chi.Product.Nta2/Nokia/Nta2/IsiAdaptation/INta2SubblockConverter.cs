/*
 * Contract for converting a request SubBlock into the bytes appended to an outgoing message.
 */
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation
{
    public interface INta2SubblockConverter
    {
        byte[] ToIsiMessage(SubBlock subblock);
    }
}
