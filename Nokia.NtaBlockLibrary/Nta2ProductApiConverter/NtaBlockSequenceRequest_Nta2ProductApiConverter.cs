/*
 * Declares two calls: one takes a BlockSequence, one returns a BlockResponse.
 */
using Nokia.NtaBlockLibrary;

namespace Nokia.NtaBlockLibrary.Nta2ProductApiConverter
{
    public interface INtaProductInterface
    {
        int NtaSequenceRequest(BlockSequence block);
        BlockResponse NtaWaitForResults(int p, int timeOut_ms);
    }
}
