// Stand-in for the Murzim core library (Nokia.Murzim), which is not here: the contracts that the Murzim connections
// (Lucid, FUSE) implement and the Murzim components use, the tracer and the exceptions they share.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;

namespace Nokia.Murzim
{
    /// <summary>
    /// A component that is initialized before use.
    /// </summary>
    public interface IInitializable
    {
        /// <summary>
        /// Initializes the component.
        /// </summary>
        void Initialize();
    }

    /// <summary>
    /// Base class of the Murzim components that run their work on a multithreaded-apartment thread; the same as the Chi one.
    /// </summary>
    public abstract class SynchronizeInvoke : Nokia.Chi.SynchronizeInvoke
    {
    }

    /// <summary>
    /// A component that is released after use.
    /// </summary>
    public interface IReleasable
    {
        /// <summary>
        /// Releases the component.
        /// </summary>
        void Release();
    }

    /// <summary>
    /// A shared resource was being created or released by another caller at the same time.
    /// </summary>
    [Serializable]
    public class SimultaneousResourceHandlingException : Exception
    {
        public SimultaneousResourceHandlingException() { }
        public SimultaneousResourceHandlingException(string message) : base(message) { }
        public SimultaneousResourceHandlingException(string message, Exception inner) : base(message, inner) { }
        protected SimultaneousResourceHandlingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Another transaction holds the connection.
    /// </summary>
    [Serializable]
    public class TransactionOngoingException : Exception
    {
        public TransactionOngoingException() { }
        public TransactionOngoingException(string message) : base(message) { }
        public TransactionOngoingException(string message, Exception inner) : base(message, inner) { }
        protected TransactionOngoingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The phone or the component it was talking to gave an answer that tells of a failure.
    /// </summary>
    [Serializable]
    public class InvalidResponseException : Exception
    {
        public InvalidResponseException() { }
        public InvalidResponseException(string message) : base(message) { }
        public InvalidResponseException(string message, Exception inner) : base(message, inner) { }
        protected InvalidResponseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

namespace Nokia.Murzim.Connectivity
{
    /// <summary>
    /// A connection to a phone.
    /// </summary>
    public interface IMurzimConnection
    {
        /// <summary>
        /// Gets the connection identifier.
        /// </summary>
        /// <returns>The identifier.</returns>
        string GetConnectionId();

        /// <summary>
        /// Creates the messaging of the connection.
        /// </summary>
        /// <returns>The messaging.</returns>
        IMurzimMessaging CreateMessaging();

        /// <summary>
        /// Creates the product identity of the connected phone.
        /// </summary>
        /// <returns>The product identity.</returns>
        IMurzimProductIdentity CreateProductIdentity();
    }

    /// <summary>
    /// Raw messages to and from a phone.
    /// </summary>
    public interface IMurzimMessaging
    {
        /// <summary>
        /// Sends a message.
        /// </summary>
        /// <param name="data">The message.</param>
        /// <param name="timeout">The timeout.</param>
        void Send(byte[] data, TimeSpan timeout);

        /// <summary>
        /// Receives a message.
        /// </summary>
        /// <param name="timeout">How long to wait for it.</param>
        /// <returns>The message.</returns>
        byte[] Receive(TimeSpan timeout);

        /// <summary>
        /// Reserves the connection.
        /// </summary>
        /// <param name="reservationId">The reservation identifier.</param>
        void ReserveConnection(string reservationId);

        /// <summary>
        /// Ends the reservation.
        /// </summary>
        void ReleaseReservation();

        /// <summary>
        /// Gets the starts of the last messages sent.
        /// </summary>
        /// <returns>The messages.</returns>
        Queue<byte[]> GetTraces();
    }

    /// <summary>
    /// What the connected phone is.
    /// </summary>
    public interface IMurzimProductIdentity
    {
        /// <summary>
        /// Gets the product type, e.g. "RM-914".
        /// </summary>
        /// <returns>The product type.</returns>
        string ProductType();

        /// <summary>
        /// Gets the product name, e.g. "Lumia 520".
        /// </summary>
        /// <returns>The product name.</returns>
        string ProductName();

        /// <summary>
        /// Gets the USB vendor and product id, e.g. "0421 0661".
        /// </summary>
        /// <returns>The ids.</returns>
        string VipPid();
    }
}

namespace Nokia.Murzim.Diagnostics
{
    /// <summary>
    /// Tracing for the Murzim classes, on the "MurzimTraceSource" trace source that the application configures.
    /// </summary>
    /// <typeparam name="T">The tracing class; its name prefixes every message.</typeparam>
    public static class Tracer<T>
    {
        /// <summary>
        /// The trace source shared by all tracing classes.
        /// </summary>
        private static readonly TraceSource Source = new TraceSource("MurzimTraceSource");

        /// <summary>
        /// Writes an information message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteInformation(string message)
        {
            Source.TraceEvent(TraceEventType.Information, 0, "{0}: {1}", typeof(T).Name, message);
        }

        /// <summary>
        /// Writes a formatted information message.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The format arguments.</param>
        public static void WriteInformation(string format, params object[] args)
        {
            WriteInformation(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        /// <summary>
        /// Writes a formatted error message.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The format arguments.</param>
        public static void WriteError(string format, params object[] args)
        {
            Source.TraceEvent(TraceEventType.Error, 0, "{0}: {1}", typeof(T).Name, string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }
}
