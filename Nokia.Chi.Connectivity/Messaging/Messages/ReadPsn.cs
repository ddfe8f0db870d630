namespace Nokia.Chi.Connectivity.Messaging.Messages
{
    using System;
    using System.Text;
    using Nokia.Connectivity.Messaging.Messages;

    /// <summary>
    /// Reads the product serial number (PSN) over ISI: the phone info server's product info read of the PSN sub block.
    /// </summary>
    public class ReadPsn
    {
        /// <summary>
        /// The phone info server's resource.
        /// </summary>
        private const byte PhoneInfoResource = 0x1B;

        /// <summary>
        /// The message id of the product info read request.
        /// </summary>
        private const byte ProductInfoReadReq = 11;

        /// <summary>
        /// The sub block id of the PSN.
        /// </summary>
        private const int PsnSubBlock = 1;

        /// <summary>
        /// The ISI messaging.
        /// </summary>
        private IChiIsiMessaging isiMessaging;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadPsn"/> class.
        /// </summary>
        /// <param name="isiMessaging">The initialized ISI messaging.</param>
        public ReadPsn(IChiIsiMessaging isiMessaging)
        {
            // The field is always null in a new instance, so the argument is always stored. A null
            // argument makes GetPsn throw.
            if (this.isiMessaging == null)
            {
                this.isiMessaging = isiMessaging;
            }
        }

        /// <summary>
        /// Reads the PSN.
        /// </summary>
        /// <param name="timeSpan">How long to wait for the response.</param>
        /// <returns>The PSN; empty if the phone has none.</returns>
        /// <exception cref="TimeoutException">No response came in time.</exception>
        /// <exception cref="ChiDeviceException">The phone does not serve the request.</exception>
        public string GetPsn(TimeSpan timeSpan)
        {
            if (this.isiMessaging == null)
            {
                throw new Exception("Invalid isiMessaging!");
            }

            IsiMessage request = new IsiMessage();
            request.Resource = PhoneInfoResource;
            request.MessageId = ProductInfoReadReq;
            // The sub block id goes out as a 16-bit word, most significant byte first: 1 gives
            // 0x00, 0x01.
            request += HelperFunctions.MsOfWord(PsnSubBlock);
            request += HelperFunctions.LsOfWord(PsnSubBlock);

            IsiMessage response;
            try
            {
                response = this.isiMessaging.SendAndReceive(request, timeSpan);
            }
            catch (Exception ex)
            {
                // Any messaging failure is reported as a TimeoutException carrying only the
                // original message text.
                throw new TimeoutException("Exception from messaging was: " + ex.Message);
            }

            // The server sent the common message instead of the product info response.
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                throw new ChiDeviceException("Reading the PSN is not supported by the device!");
            }

            // status, number of sub blocks, sub block id (2), sub block length, string length (with its terminator), string
            byte[] data = response.IsiData;
            // Fewer than 7 data bytes, a nonzero status or zero sub blocks all give an empty PSN.
            if (data.Length < 7 || data[0] != 0 || data[1] == 0)
            {
                return string.Empty;
            }

            // The length byte counts the terminator, so one is subtracted. The result is capped to
            // the bytes after index 6. A length byte of 9 reads 8 bytes; with only 10 data bytes
            // it reads 4. A length byte of 0 gives -1, which becomes 0 below.
            int length = Math.Min(data[5] - 1, data.Length - 6);
            // Trailing zeros are cut when the string is shorter than its field.
            return Encoding.ASCII.GetString(data, 6, Math.Max(length, 0)).TrimEnd('\0');
        }
    }
}
