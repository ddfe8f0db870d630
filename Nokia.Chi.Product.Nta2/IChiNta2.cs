/*
 * Extends IInitializable and IReleasable with a converter-taking Initialize, a sequence send that
 * awaits its reply, and a separate wait for further results.
 */
using System;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2
{
    /// <summary>
    /// CHI-NTA2 Interface
    /// </summary>
    public interface IChiNta2 : IInitializable, IReleasable
    {
        void Initialize(global::Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter.IsiConverter converter);
        BlockResponse SendSequenceRequest(BlockSequence seq, TimeSpan timespan);
        BlockResponse WaitForResults(TimeSpan timespan);
    }
}
