using System;
using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;

namespace Nokia.Chi.Connectivity.JsonMessaging
{
    /// <summary>
    /// Defines operations for Json messaging.
    /// </summary>
    public interface IJsonMessaging : IInitializable, IReleasable
    {
        /// <summary>
        /// Sends a Json message to phone. 
        /// Waits for a response from the connection until a specified timeout is reached 
        /// </summary>
        /// <param name="req">The request to send.</param>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the wait for the response isn't ended.</param>
        /// <returns>An object containing either a Result or Error object from the received JSON response.
        /// </returns>
        JsonRpcResponse SendAndReceive(JsonRpcRequest req, TimeSpan timeSpan);



        /// <summary>
        /// Sends a Json message to phone 
        /// </summary>
        /// <param name="req">The request to send</param>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the wait for the response isn't ended.</param> 
        /// <remarks>Handles sending a JSON message.</remarks>
        void Send(JsonRpcRequest req, TimeSpan timeSpan);
        
       
        /// <summary>
        /// Writes a message and waits for a response until a specified timeout.
        /// </summary>
        /// <param name="strdata">The message to send to the phone.</param>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the response isn't available..</param>
        /// <returns>
        /// A string representation of a phone response.
        /// </returns>
        string SendSynchronous(string strdata, TimeSpan timeSpan);


        /// <summary>
        /// Writes a message and waits for a response until a default timeout 5s.
        /// </summary>
        /// <param name="strdata">The message to send to the phone.</param>
        /// <returns>
        /// A string representation of a phone response.
        /// </returns>
        string SendSynchronous(string strdata);




        /// <summary>
        /// Waits for a response from the connection until a specified timeout is reached.
        /// </summary>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the wait for the response isn't ended.</param>
        /// <returns>An object containing either a Result or Error object from the received JSON response.
        /// </returns>
        JsonRpcResponse Wait(TimeSpan timeSpan);


        /// <summary>
        /// Waits for a response from the connection until a specified timeout is reached.
        /// </summary>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the wait for the response isn't ended.</param>
        /// <returns>The response received.</returns>
        string WaitInd(TimeSpan timeSpan);

    }
}
