using System;
using Nokia.Connectivity.Messaging.Messages;

namespace Nokia.Chi.Connectivity
{
    /// <summary>
    /// This interface contains all methods for trace messaging communication
    /// </summary>
    public interface IBaseMessaging : IInitializable, IReleasable
    {
        /// <summary>
        /// This method is to initialize messgaing
        /// </summary>
        /// <param name="objectFilter">Object filter</param>
        /// <param name="userDefinedFilter">User defined filter</param>
        void Initialize(bool objectFilter, bool userDefinedFilter);

        /// <summary>
        /// This method is send and receive the messages
        /// </summary>
        /// <param name="req">Request</param>
        /// <param name="timeSpan">Timeout</param>
        /// <returns>Confirmation or response</returns>
        byte[] SendAndReceive(Message req, TimeSpan timeSpan);

        /// <summary>
        /// This method is to send and receive the messages
        /// </summary>
        /// <param name="req">Request</param>
        /// <param name="timeSpan">Timeout</param>
        /// <returns>Confirmation or response</returns>
        byte[] MsgIO(Message req, TimeSpan timeSpan);

        /// <summary>
        /// This method is only to send the messages
        /// </summary>
        /// <param name="req">Request</param>
        /// <param name="timeSpan">Timeout</param>
        void Send(Message req, TimeSpan timeSpan);

        /// <summary>
        /// This method is only to wait the response
        /// </summary>
        /// <param name="timeSpan">Timeout</param>
        /// <returns>Response from the device</returns>
        byte[] Wait(TimeSpan timeSpan);

        /// <summary>
        /// This method is only to wait the indications
        /// </summary>
        /// <param name="timeSpan">Timeout</param>
        /// <returns>Indications from the device</returns>
        byte[] WaitInd(TimeSpan timeSpan);

        /// <summary>
        /// This method is only to  send and receive the messages asynchronously
        /// </summary>
        /// <param name="req">Request</param>
        /// <param name="leaveFilterFalse">Leave filter false</param>
        /// <param name="timeSpan">Timeout</param>
        /// <returns>Confirmation or response</returns>
        byte[] SendAndReceiveAsync(Message req, TimeSpan timeSpan, bool leaveFilterFalse);

        /// <summary>
        /// This method is to wait the indications
        /// </summary>
        /// <param name="timeSpan">Timeout</param>
        /// <param name="leaveFilterFalse">Leave filter false</param>
        /// <returns>Indications from the device</returns>
        byte[] WaitIndAsync(TimeSpan timeSpan, bool leaveFilterFalse);

        /// <summary>
        /// This method is to wait the response
        /// </summary>
        /// <param name="timeSpan">Timeout</param>
        /// <param name="leaveFilterFalse">Leave filter false</param>
        /// <returns>Response from the device</returns>
        byte[] WaitAsync(TimeSpan timeSpan, bool leaveFilterFalse);
    }
}
