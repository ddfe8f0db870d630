using System;
using System.Text;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi
{
    /// <summary>
    /// Helpers of the Chi components: ISI message bytes and words, the ISI common message, text and tracing.
    /// </summary>
    public static class HelperFunctions
    {
        /// <summary>
        /// Message id of the ISI common message, which a server sends instead of the response it cannot give.
        /// </summary>
        private const byte CommonMessage = 0xF0;

        /// <summary>
        /// Common message sub-id: the service needs authentication first.
        /// </summary>
        private const byte CommServiceNotAuthenticatedResp = 0x17;

        /// <summary>
        /// Trace of <see cref="AppendTraceText"/>.
        /// </summary>
        private static readonly MarvinTraceSource Trace = new MarvinTraceSource("Nokia.Chi");

        /// <summary>
        /// Writes a line to the Chi trace.
        /// </summary>
        /// <param name="text">The line.</param>
        public static void AppendTraceText(string text)
        {
            // One static trace source, "Nokia.Chi", is shared by all callers.
            Trace.TraceInformation(text);
        }

        /// <summary>
        /// Gives the milliseconds since a start time.
        /// </summary>
        /// <param name="startTime">The start time (DateTime.Now when it started).</param>
        /// <returns>The milliseconds elapsed.</returns>
        public static double GetTimeSpan(this DateTime startTime)
        {
            // Uses local time, so startTime must come from DateTime.Now too. A clock change in
            // between skews the result.
            return (DateTime.Now - startTime).TotalMilliseconds;
        }

        /// <summary>
        /// Reads bytes as ASCII text.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>The text.</returns>
        public static string ByteArrayToString(byte[] bytes)
        {
            // Bytes above 0x7F come out as '?', and zero bytes stay in the string as '\0'.
            return Encoding.ASCII.GetString(bytes);
        }

        /// <summary>
        /// Writes text into an ISI message as a field of fixed length: its ASCII bytes, cut or padded with zeros.
        /// </summary>
        /// <param name="message">The message, which grows by the field.</param>
        /// <param name="text">The text.</param>
        /// <param name="length">The length of the field.</param>
        public static void StringToMsg(ref IsiMessage message, string text, int length)
        {
            // Null text gives a field of all zeros. Characters outside ASCII become '?'.
            var bytes = Encoding.ASCII.GetBytes(text ?? string.Empty);
            // "AB" with length 4 gives 41 42 00 00, and "ABCDE" with length 3 gives 41 42 43. A
            // length of 0 or less adds nothing.
            for (int i = 0; i < length; i++)
            {
                message += i < bytes.Length ? bytes[i] : (byte)0;
            }
        }

        /// <summary>
        /// Describes an ISI message for the trace.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="request">Whether it is a request (true) or a response (false).</param>
        /// <returns>The description.</returns>
        public static string IsiMsgtoConsole(IsiMessage message, bool request)
        {
            // The message part is whatever IsiMessage.ToString gives.
            return string.Format("{0}: {1}", request ? "ISI request" : "ISI response", message);
        }

        /// <summary>
        /// Tells whether a response is the ISI common message (the service is not supported, needs authentication,
        /// or the common version response).
        /// </summary>
        /// <param name="message">The response.</param>
        /// <returns>True for a common message.</returns>
        public static bool IsThisCommonMsg(IsiMessage message)
        {
            // Only the message id is compared, so any sub-id counts as a common message.
            return message.MessageId == CommonMessage;
        }

        /// <summary>
        /// Tells whether a response is the ISI common message that the service needs authentication.
        /// </summary>
        /// <param name="message">The response.</param>
        /// <returns>True if the service needs authentication.</returns>
        public static bool IsThisCommonAuthMsg(IsiMessage message)
        {
            // The order matters: the sub-id byte is read only for a common message that carries
            // data.
            return IsThisCommonMsg(message) && message.IsiDataLength > 0 && message[10] == CommServiceNotAuthenticatedResp;
        }

        /// <summary>
        /// Gives the most significant byte of a 16-bit word.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <returns>The byte.</returns>
        public static byte MsOfWord(int word)
        {
            // Bits above the word are dropped: 0x1234 gives 0x12, and -1 gives 0xFF.
            return (byte)(word >> 8);
        }

        /// <summary>
        /// Gives the least significant byte of a 16-bit word.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <returns>The byte.</returns>
        public static byte LsOfWord(int word)
        {
            // 0x1234 gives 0x34.
            return (byte)word;
        }

        /// <summary>
        /// Makes a signed 16-bit word of its bytes.
        /// </summary>
        /// <param name="ms">The most significant byte.</param>
        /// <param name="ls">The least significant byte.</param>
        /// <returns>The word.</returns>
        public static short MsLsToWord(byte ms, byte ls)
        {
            // The cast keeps the sign bit: 0xFF, 0xFE gives -2.
            return (short)(ms << 8 | ls);
        }

        /// <summary>
        /// Makes an unsigned 16-bit word of its bytes.
        /// </summary>
        /// <param name="ms">The most significant byte.</param>
        /// <param name="ls">The least significant byte.</param>
        /// <returns>The word.</returns>
        public static ushort UMsLsToWord(byte ms, byte ls)
        {
            // 0xFF, 0xFE gives 65534.
            return (ushort)(ms << 8 | ls);
        }

        /// <summary>
        /// Gives the most significant byte of a 32-bit word.
        /// </summary>
        /// <param name="dword">The word.</param>
        /// <returns>The byte.</returns>
        public static byte HiByteOfDWord(uint dword)
        {
            // 0x12345678 gives 0x12.
            return (byte)(dword >> 24);
        }

        /// <summary>
        /// Gives the second byte of a 32-bit word.
        /// </summary>
        /// <param name="dword">The word.</param>
        /// <returns>The byte.</returns>
        public static byte HMidByteOfDWord(uint dword)
        {
            // 0x12345678 gives 0x34.
            return (byte)(dword >> 16);
        }

        /// <summary>
        /// Gives the third byte of a 32-bit word.
        /// </summary>
        /// <param name="dword">The word.</param>
        /// <returns>The byte.</returns>
        public static byte LMidByteOfDWord(uint dword)
        {
            // 0x12345678 gives 0x56.
            return (byte)(dword >> 8);
        }

        /// <summary>
        /// Gives the least significant byte of a 32-bit word.
        /// </summary>
        /// <param name="dword">The word.</param>
        /// <returns>The byte.</returns>
        public static byte LoByteOfDWord(uint dword)
        {
            // 0x12345678 gives 0x78.
            return (byte)dword;
        }

        /// <summary>
        /// Makes an unsigned 32-bit word of its bytes, most significant first.
        /// </summary>
        /// <param name="b1">The most significant byte.</param>
        /// <param name="b2">The second byte.</param>
        /// <param name="b3">The third byte.</param>
        /// <param name="b4">The least significant byte.</param>
        /// <returns>The word.</returns>
        public static uint fourBytesToUInt32(byte b1, byte b2, byte b3, byte b4)
        {
            // b1 << 24 is a negative int when b1 is 0x80 or more. The unchecked cast keeps the
            // bits, so 0x80, 0, 0, 1 gives 0x80000001.
            return (uint)(b1 << 24 | b2 << 16 | b3 << 8 | b4);
        }

        /// <summary>
        /// Makes a signed 32-bit word of its bytes, most significant first.
        /// </summary>
        /// <param name="b1">The most significant byte.</param>
        /// <param name="b2">The second byte.</param>
        /// <param name="b3">The third byte.</param>
        /// <param name="b4">The least significant byte.</param>
        /// <returns>The word.</returns>
        public static int fourBytesToInt32(byte b1, byte b2, byte b3, byte b4)
        {
            // Bytes 0xFF, 0xFF, 0xFF, 0xFE give -2.
            return b1 << 24 | b2 << 16 | b3 << 8 | b4;
        }
    }
}
