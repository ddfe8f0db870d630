using System;
using Nokia.Connectivity.Messaging.Messages;

namespace Nokia.Chi.Connectivity.Messaging
{
    /// <summary>
    /// ISI messaging with a phone over a Chi connection.
    /// </summary>
    public interface IChiIsiMessaging : IInitializable, IReleasable
    {
        /// <summary>
        /// Sends an ISI request and waits for its response.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="timeSpan">How long to wait for the response.</param>
        /// <returns>The response.</returns>
        IsiMessage SendAndReceive(IsiMessage request, TimeSpan timeSpan);

        /// <summary>
        /// Waits for the next ISI message.
        /// </summary>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The message.</returns>
        IsiMessage Wait(TimeSpan timeSpan);

        /// <summary>
        /// Waits for the next ISI indication, whoever it is addressed to.
        /// </summary>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The indication.</returns>
        IsiMessage WaitInd(TimeSpan timeSpan);
    }
}
