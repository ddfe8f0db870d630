using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI.SosTest;

namespace Nokia.Chi.Product.Selftest
{
    /// <summary>
    /// Device self tests over the Test Server "SoS test" service: one self test request (0x5E) whose first byte
    /// names the service; the response starts with the result code. Texts go as a length byte and ASCII, numbers
    /// most significant byte first.
    /// </summary>
    public class ChiSelftest : IChiSelftest
    {
        /// <summary>
        /// This is the ISI message id of every request. The service constants below go in the first
        /// data byte.
        /// </summary>
        private const byte SelftestReq = 0x5E;
        private const byte StartTests = 0x01;
        private const byte ReadDescription = 0x02;
        private const byte ReadExtResults = 0x03;
        private const byte ReadIds = 0x04;
        private const byte ReadNames = 0x05;

        /// <summary>
        /// There is one shared instance per connection id, reference-counted. This lock guards both
        /// the dictionary and ReferenceCount.
        /// </summary>
        private static readonly Dictionary<string, ChiSelftest> ChiSelftestInstances = new Dictionary<string, ChiSelftest>();
        private static readonly object ChiSelftestInstancesFlagLock = new object();
        private readonly IChiConnection ChiConn;
        private IChiIsiMessaging iChiMessaging;
        private bool released;
        private bool initialized;
        private string connectionId;
        private MarvinTraceSource trace;
        /// <summary>
        /// The default response timeout is 5 seconds.
        /// </summary>
        private TimeSpan myTimeSpan = new TimeSpan(0, 0, 5);

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiSelftest"/> class.
        /// </summary>
        /// <param name="ChiConnection">The connection.</param>
        protected ChiSelftest(IChiConnection ChiConnection)
        {
            // The id is kept so that Release removes the same dictionary entry that CreateInstance
            // added.
            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        }

        /// <summary>
        /// This count is changed only while ChiSelftestInstancesFlagLock is held.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Factory method to create the ChiSelftest instance of a connection.
        /// </summary>
        /// <param name="ChiConnection">IChiConnection identifying the ISI connection context to be used.</param>
        /// <returns>ChiSelftest instance.</returns>
        /// <exception cref="SimultaneousResourceHandlingException">The method is being called at the same time by another caller.</exception>
        public static IChiSelftest CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Waits up to 5000 ms for the lock, then throws instead of blocking indefinitely.
            if (Monitor.TryEnter(ChiSelftestInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // The first caller for a connection id creates the instance, and later callers
                // share it. Each call adds one reference, which a Release has to balance.
                if (ChiSelftestInstances.ContainsKey(ChiConnection.GetConnectionId()) == false)
                {
                    ChiSelftestInstances[ChiConnection.GetConnectionId()] = new ChiSelftest(ChiConnection);
                }

                ChiSelftestInstances[ChiConnection.GetConnectionId()].ReferenceCount += 1;
                return ChiSelftestInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiSelftestInstancesFlagLock);
            }
        }

        /// <summary>
        /// Gets or sets the timeout for responses.
        /// </summary>
        public TimeSpan ResponseTimeout
        {
            get
            {
                return myTimeSpan;
            }

            set
            {
                // Zero is rejected as well as negative values.
                if (value <= TimeSpan.Zero)
                {
                    trace.TraceError("Selftest: ResponseTimeout does not allow negative ResponseTimeout: " + value);
                    throw new InvalidDataException("Selftest: ResponseTimeout does not allow negative ResponseTimeout.");
                }

                myTimeSpan = value;
            }
        }

        /// <summary>
        /// Initializes the instance and its messaging.
        /// </summary>
        public void Initialize()
        {
            // A released instance cannot be initialized again. Once the last reference is released
            // its entry is removed, so CreateInstance then builds a new one.
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            // Later calls do nothing, so the holders of a shared instance set up messaging only
            // once.
            if (initialized)
            {
                return;
            }

            iChiMessaging = ChiIsiMessaging.CreateInstance(ChiConn);
            iChiMessaging.Initialize();
            initialized = true;
        }

        /// <summary>
        /// Releases one reference; the last one releases the messaging.
        /// </summary>
        public void Release()
        {
            // A second Release after the final one does nothing.
            if (released)
            {
                return;
            }

            // Release requires Initialize to have been called first. CreateInstance followed
            // directly by Release throws here.
            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            if (Monitor.TryEnter(ChiSelftestInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // The decrement happens under the lock. Only the last reference goes on to remove
                // the entry and tear down messaging.
                if (--ReferenceCount > 0)
                {
                    return;
                }

                // The entry is removed before teardown, so a CreateInstance arriving afterwards
                // builds a new instance instead of receiving this one.
                ChiSelftestInstances.Remove(connectionId);
            }
            finally
            {
                Monitor.Exit(ChiSelftestInstancesFlagLock);
            }

            trace.Close();
            released = true;
            initialized = false;
            iChiMessaging.Release();
            iChiMessaging = null;
        }

        /// <summary>
        /// Starts self tests (request: count, ids as words; response: result code).
        /// </summary>
        /// <param name="testIds">The self test ids.</param>
        /// <returns>The device's result code of the start.</returns>
        /// <exception cref="ArgumentException">No test id was given.</exception>
        public EnumSelfTestResultCode StartListedTests(int[] testIds)
        {
            if (testIds == null || testIds.Length == 0)
            {
                throw new ArgumentException("No self test id given.", "testIds");
            }

            // The count is a single byte, and the cast keeps only its low 8 bits, so 256 ids send
            // a count of 0. For example, ids {1, 258} are sent as 02 00 01 01 02.
            List<byte> data = new List<byte> { (byte)testIds.Length };
            foreach (int id in testIds)
            {
                data.Add(HelperFunctions.MsOfWord(id));
                data.Add(HelperFunctions.LsOfWord(id));
            }

            // The result code is returned as it is. No check is made for Ok here.
            return (EnumSelfTestResultCode)SendSelftest(StartTests, "StartListedTests", data.ToArray()).IsiData[0];
        }

        /// <summary>
        /// Reads the description of a self test (response: result code, id word, name, friendly name, description,
        /// method description, detailed data description).
        /// </summary>
        /// <param name="testId">The self test id.</param>
        /// <returns>The description.</returns>
        /// <exception cref="InvalidDataException">The device did not give the description.</exception>
        public SelftestDescription ReadSelftestDescription(int testId)
        {
            // CheckResult throws unless the result is Ok, before any parsing. Byte 0 is the
            // result, bytes 1 and 2 are the id, and the five texts start at offset 3.
            IsiMessage response = SendSelftest(ReadDescription, "ReadSelftestDescription", HelperFunctions.MsOfWord(testId), HelperFunctions.LsOfWord(testId));
            CheckResult(response, "ReadSelftestDescription");
            int pos = 3;
            SelftestDescription description = new SelftestDescription();
            description.Id = HelperFunctions.UMsLsToWord(response.IsiData[1], response.IsiData[2]);
            description.Name = ReadText(response, ref pos);
            description.FriendlyName = ReadText(response, ref pos);
            description.Description = ReadText(response, ref pos);
            description.MethodDescription = ReadText(response, ref pos);
            description.DetailedDataDescription = ReadText(response, ref pos);
            return description;
        }

        /// <summary>
        /// Reads the result of a self test with its detailed data (response: result code, item count, then for each
        /// item its text, row count and rows, a row being a value count and 32-bit values).
        /// </summary>
        /// <param name="testId">The self test id.</param>
        /// <param name="runTest">Whether the device runs the test first.</param>
        /// <returns>The result and its detailed data.</returns>
        public ExtendedResultList ReadExtDetailedTestResults(int testId, bool runTest)
        {
            IsiMessage response = SendSelftest(ReadExtResults, "ReadExtDetailedTestResults", HelperFunctions.MsOfWord(testId), HelperFunctions.LsOfWord(testId), (byte)(runTest ? 1 : 0));
            ExtendedResultList result = new ExtendedResultList();
            // The result code is returned even when it is not Ok. In that case the items are still
            // parsed if a count byte is present.
            result.SelfTestResult = (EnumSelfTestResultCode)response.IsiData[0];
            result.extendedResultData = new List<ExtDataItems>();
            int pos = 2;
            // A response holding only the result byte produces no items.
            for (int item = 0; response.IsiDataLength > 1 && item < response.IsiData[1]; item++)
            {
                ExtDataItems dataItem = new ExtDataItems { detailDataString = ReadText(response, ref pos), detailedDataValues = new List<Array>() };
                // Each item is laid out as its text, a row count byte, then rows made of a value
                // count byte followed by 4-byte values. For example, one row of 2 values takes 1 +
                // 1 + 8 bytes after the text.
                for (int rows = response.IsiData[pos++]; rows > 0; rows--)
                {
                    int[] values = new int[response.IsiData[pos++]];
                    for (int i = 0; i < values.Length; i++, pos += 4)
                    {
                        values[i] = HelperFunctions.fourBytesToInt32(response.IsiData[pos], response.IsiData[pos + 1], response.IsiData[pos + 2], response.IsiData[pos + 3]);
                    }

                    dataItem.detailedDataValues.Add(values);
                }

                result.extendedResultData.Add(dataItem);
            }

            trace.TraceVerbose("Self test {0} result: {1}", testId, result.SelfTestResult);
            return result;
        }

        /// <summary>
        /// Reads the ids of the self tests of a group (response: result code, count, ids as words).
        /// </summary>
        /// <param name="action">The group.</param>
        /// <param name="resultCode">The device's result code.</param>
        /// <returns>The ids; none unless the result is Ok.</returns>
        public int[] ReadTestIDs(EnumSelfTestAction action, out EnumSelfTestResultCode resultCode)
        {
            IsiMessage response = SendSelftest(ReadIds, "ReadTestIDs", (byte)action);
            resultCode = (EnumSelfTestResultCode)response.IsiData[0];
            // The count is read only when the result is Ok. Otherwise an empty array is returned.
            int[] ids = new int[resultCode == EnumSelfTestResultCode.Ok ? response.IsiData[1] : 0];
            for (int i = 0; i < ids.Length; i++)
            {
                // Id i is in bytes 2 + 2i and 3 + 2i. For example, i = 1 reads bytes 4 and 5.
                ids[i] = HelperFunctions.UMsLsToWord(response.IsiData[2 + (2 * i)], response.IsiData[3 + (2 * i)]);
            }

            return ids;
        }

        /// <summary>
        /// Reads the names of the self tests of a group (response: result code, count, texts).
        /// </summary>
        /// <param name="action">The group.</param>
        /// <param name="resultCode">The device's result code.</param>
        /// <returns>The names; none unless the result is Ok.</returns>
        public string[] ReadTestNames(EnumSelfTestAction action, out EnumSelfTestResultCode resultCode)
        {
            IsiMessage response = SendSelftest(ReadNames, "ReadTestNames", (byte)action);
            resultCode = (EnumSelfTestResultCode)response.IsiData[0];
            // The count is read only when the result is Ok. Otherwise an empty array is returned.
            string[] names = new string[resultCode == EnumSelfTestResultCode.Ok ? response.IsiData[1] : 0];
            int pos = 2;
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = ReadText(response, ref pos);
            }

            return names;
        }

        /// <summary>
        /// Reads a text: a length byte and as many ASCII bytes.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="pos">The position in the ISI data; moves past the text.</param>
        /// <returns>The text.</returns>
        private static string ReadText(IsiMessage response, ref int pos)
        {
            // A zero length byte gives an empty string. Encoding.ASCII turns bytes above 0x7F into
            // '?'.
            int length = response.IsiData[pos++];
            string text = System.Text.Encoding.ASCII.GetString(response.IsiData, pos, length);
            pos += length;
            return text;
        }

        /// <summary>
        /// Throws unless the result code of a response is Ok.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="name">The calling method.</param>
        /// <exception cref="InvalidDataException">The result is not Ok.</exception>
        private void CheckResult(IsiMessage response, string name)
        {
            if (response.IsiData[0] != (byte)EnumSelfTestResultCode.Ok)
            {
                string msg = string.Format("{0} failed: {1}", name, (EnumSelfTestResultCode)response.IsiData[0]);
                trace.TraceError(msg);
                throw new InvalidDataException(msg);
            }
        }

        /// <summary>
        /// Sends a self test request and checks its response.
        /// </summary>
        /// <param name="service">The self test service.</param>
        /// <param name="name">The calling method, for the trace and the exceptions.</param>
        /// <param name="data">The data of the request.</param>
        /// <returns>The response.</returns>
        /// <exception cref="TimeoutException">No response came in time.</exception>
        /// <exception cref="ChiDeviceException">The service is not supported by the device.</exception>
        /// <exception cref="ChiDeviceAuthenticationException">The service requires authentication.</exception>
        private IsiMessage SendSelftest(byte service, string name, params byte[] data)
        {
            // After Release, initialized is false, so this check throws before the released check
            // is reached.
            if (!initialized) throw new InvalidOperationException("Not initialized.");
            if (released) throw new ObjectDisposedException(ToString());
            trace.TraceInformation("{0} called.", name);

            IsiMessage request = new IsiMessage();
            request.Resource = SosTestResource.ResourceId;
            request.MessageId = SelftestReq;
            // The service byte goes first, followed by the data bytes in their given order.
            request += service;
            foreach (byte value in data)
            {
                request += value;
            }

            IsiMessage response;
            try
            {
                trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", name, e.Message);
                trace.TraceError(msg);
                throw new TimeoutException(msg);
            }

            // A common message in reply means the device did not serve the request. An
            // authentication reply is told apart from a plain unsupported service.
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", name);
                    throw new ChiDeviceAuthenticationException("Service: " + name + " requires authentication before usage!");
                }

                trace.TraceError("This service {0} is not supported by the device!", name);
                throw new ChiDeviceException("Service: " + name + " is not supported by the device!");
            }

            trace.TraceVerbose("Response status: " + response.IsiData[0]);
            return response;
        }
    }
}
