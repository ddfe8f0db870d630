using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Interface to Send messages. For real application use this is wired to NtaClient.
    /// </summary>
    public interface INta2Interface
    {
        /// <summary>
        /// Send Sequence request over NTA.
        /// </summary>
        /// <param name="seq">Request sequence</param>
        /// <param name="timespan">Timeout</param>
        /// <returns>Response message</returns>
        BlockResponse SendSequenceRequest(BlockSequence seq, TimeSpan timespan);

        /// <summary>
        /// This is used for D-version only.
        /// Wait for results.
        /// </summary>
        /// <param name="timespan">Timeout</param>
        /// <returns>Response message</returns>
        BlockResponse WaitForResults(TimeSpan timespan);
    }
}
