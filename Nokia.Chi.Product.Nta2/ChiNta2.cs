/*
 * Turns block sequences into request messages, sends them over a messaging object bound to one
 * connection, and converts each reply back into a BlockResponse. CreateInstance builds every
 * instance and keys it in a static dictionary by connection id plus a running number, under a lock
 * it shares with ReleaseInstance. A caller must call Initialize before SendSequenceRequest or
 * WaitForResults. Initialize creates the messaging object and, unless a converter was supplied, an
 * IsiConverter holding the request and response subblock conversions of all groups. Release
 * removes the instance from the dictionary, releases the messaging object and marks the object
 * released, after which Initialize throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.Marvin;
using Nokia.RD.AccessoryFramework.isiwrapper.Common;
using Nokia.RD.AccessoryFramework.isiwrapper.Messaging;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Chi.Connectivity;
using Nokia.NtaBlockLibrary;
using Nokia.NtaBlockLibrary.InstrumentSubBlocks;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;


namespace Nokia.Chi.Product.Nta2
{
    /// <summary>
    /// This is the main class of the CHI-NTA2 Product.
    /// </summary>
    public class ChiNta2 : SynchronizeInvoke, IChiNta2, INta2Interface
    {
        #region Definition of Internal Types

        /// <summary>
        /// Registry of instances keyed by instance name; CreateInstance and ReleaseInstance read
        /// and change it only while holding ChiNta2InstancesFlagLock, which they take with a 5000
        /// ms timeout.
        /// </summary>
        private static readonly Dictionary<string, ChiNta2> ChiNta2Instances;
        private static readonly object ChiNta2InstancesFlagLock;
        /// <summary>
        /// Only ever incremented, so each CreateInstance call appends a new number to the
        /// connection id; e.g. connection id "X" with counter 2 gives the name "X2".
        /// </summary>
        private static int NextInstanceNumber;

        /// <summary>
        /// Connection given to the constructor; InitializeMessaging passes it to
        /// ChiIsiMessaging.CreateInstance when no messaging object is supplied.
        /// </summary>
        private readonly IChiConnection ChiConn = null;
        private IChiFuseConnection ChiFuseConnection = null;
        /// <summary>
        /// Carries requests and replies; set once by InitializeMessaging and cleared by
        /// Release(true).
        /// </summary>
        private IChiIsiMessaging iChiMessaging = null;

        #region Members, which are necessary for the IReleasable and IInitializable interface
        /// <summary>
        /// These flags drive the guards: Initialize throws once released is true, and
        /// SendSequenceRequest, WaitForResults and Release() all require initialized.
        /// </summary>
        bool released = false;
        bool initialized = false;
        string connectionId = "";
        #endregion

        /// <summary>
        /// Turns request subblocks into bytes and reply bytes into subblocks; it is either set by
        /// Initialize(IsiConverter) or filled with every conversion group by Initialize().
        /// </summary>
        private IsiConverter isiConverter;
        #endregion
        #region Definition of Internal Properties

        /// <summary>
        /// This property stores the number of instances of the Test Application.
        /// </summary>
        private static int ReferenceCount { get; set; }

        /// <summary>
        /// Key of this instance in ChiNta2Instances, set by CreateInstance after construction;
        /// Release uses it to remove the entry and stops before clearing anything when it is empty.
        /// </summary>
        private string instanceIdentifier { get; set; }
        private MarvinTraceSource trace;

        #endregion

        #region Definition of Constructor

        /// <summary>
        /// Class constructor for the CHI-NTA2 class.
        /// </summary>
        static ChiNta2()
        {
            ChiNta2InstancesFlagLock = new Object();
            ChiNta2Instances = new Dictionary<string, ChiNta2>();
        }

        protected ChiNta2(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // ReferenceCount is read before CreateInstance increments it, so while no instance is
            // registered the value is the connection id followed by 0.
            connectionId = ChiConnection.GetConnectionId() + ReferenceCount;
            ChiConn = ChiConnection;

            MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            // The trace source is named after this class's namespace.
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} being initialized.", method.Name);
            trace.TraceVerbose("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name,
                Assembly.GetExecutingAssembly().GetName().Version.ToString());


            // ReferenceCount + 1 is logged because the count is raised only after the constructor
            // returns.
            trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount +1);
        }

        #endregion

        #region Implementation of ChiNta2

        /// <summary>
        /// Creates and registers an instance and raises ReferenceCount; throws
        /// SimultaneousResourceHandlingException if the lock cannot be taken within 5000 ms.
        /// </summary>
        public static IChiNta2 CreateInstance(IChiConnection chiConnection)
        {
            if (chiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            if (!Monitor.TryEnter(ChiNta2InstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            // The try begins only after TryEnter succeeds, so the finally never exits a lock that
            // was not taken.
            try
            {
                // The post-increment uses the current number and advances it; e.g. counter 4 gives
                // the connection id followed by "4" and leaves 5 for the next call.
                string instanceName = chiConnection.GetConnectionId() + NextInstanceNumber++;

                // An entry already stored under the same name is returned as it is, and
                // ReferenceCount still rises.
                if (!ChiNta2Instances.ContainsKey(instanceName))
                {
                    ChiNta2Instances[instanceName] = new ChiNta2(chiConnection);
                }
                // The name is stored on the instance so that Release can find its entry later.
                ChiNta2Instances[instanceName].instanceIdentifier = instanceName;
                IChiNta2 instance = ChiNta2Instances[instanceName];

                ReferenceCount++;
                return instance;
            }
            finally
            {
                Monitor.Exit(ChiNta2InstancesFlagLock);
            }
        }

        /// <summary>
        /// Initializes the messaging object.
        /// </summary>
        internal virtual void InitializeMessaging(IChiIsiMessaging chiMessaging)
        {
            // Runs only while no messaging object is set, so later calls keep the first one. A
            // supplied object is stored but not initialized here; otherwise one is created from
            // ChiConn, rejected with WrongConnectionTypeException if creation yields null, and
            // initialized through IInitializable.
            if (iChiMessaging == null)
            {
                if (chiMessaging != null)
                    iChiMessaging = chiMessaging;
                else
                {
                    iChiMessaging = ChiIsiMessaging.CreateInstance(ChiConn);

                    if (iChiMessaging == null)
                    {
                        System.Console.WriteLine("ChiNTA2 exception!");
                        throw new WrongConnectionTypeException();
                    }
                    ((IInitializable)iChiMessaging).Initialize();
                }
                   
            }
        }

        #region Implementation of IInitializable

        /// <summary>
        /// Once it has succeeded, later calls return at once; a released object throws
        /// ObjectDisposedException instead of being initialized again.
        /// </summary>
        public void Initialize()
        {
            if (IsReleased())
            {
                throw new ObjectDisposedException(ToString());
            }

            if (IsInitialized())
                return;

            // Messaging must exist before initialized is set, because the send and wait methods
            // use it as soon as IsInitialized returns true.
            InitializeMessaging(null);

            // A converter given through Initialize(IsiConverter) is kept; a null one is replaced
            // by the converter holding all conversions.
            if (this.isiConverter == null)
            {
                this.isiConverter = CreateConverterOfAllConversions();
            }

            initialized = true;
        }

        /// <summary>
        /// Creates the converter that <see cref="Initialize()"/> uses when it is given none: every NTA2 conversion.
        /// </summary>
        private static IsiConverter CreateConverterOfAllConversions()
        {
            // Adds the subblock and response tables of nine conversion classes in a fixed order:
            // Rf, Audio, Sensors, EM, FM, GPS, Wlan, MobileTv and BT.
            IsiConverter converter = new IsiConverter();
            converter.AddSubblockConverters(ChiNta2RfConversions.s_INta2RfSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2RfConversions.s_INta2RfResponseSubblocConverters);
            converter.AddSubblockConverters(ChiNta2AudioConversions.INta2AudioSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2AudioConversions.INta2AudioResponseSubblocConverters);
            converter.AddSubblockConverters(ChiNta2SensorsConversions.INta2SensorsSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters);
            converter.AddSubblockConverters(ChiNta2EMConversions.INta2EMSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2EMConversions.INta2EMResponseSubblocConverters);
            converter.AddSubblockConverters(ChiNta2FMConversions.INta2FMSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2FMConversions.INta2FMResponseSubblocConverters);
            converter.AddSubblockConverters(ChiNta2GPSConversions.INta2GPSSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2GPSConversions.INta2GPSResponseSubblocConverters);
            converter.AddSubblockConverters(ChiNta2WlanConversions.INta2WlanSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2WlanConversions.INta2WlanResponseSubblocConverters);
            converter.AddSubblockConverters(ChiNta2MobileTvConversions.INta2MobileTvSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2MobileTvConversions.INta2MobileTvResponseSubblocConverters);
            converter.AddSubblockConverters(ChiNta2BTConversions.INta2BTSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2BTConversions.INta2BTResponseSubblocConverters);
            return converter;
        }

        #endregion

        /// <summary>
        /// The converter is stored before Initialize runs, so the assignment takes effect even when
        /// the object is already initialized and Initialize returns at once; a null converter is
        /// replaced by the full one only on the first initialization.
        /// </summary>
        public void Initialize(IsiConverter converter)
        {
            this.isiConverter = converter;

            Initialize();
        }

        #region Implementation of IReleasable

        /// <summary>
        /// Checks whether the ChiNta2 object has been released.
        /// </summary>
        /// <returns>True: released, false: not released.</returns>
        internal virtual bool IsReleased()
        {
            return released;
        }

        /// <summary>
        /// Checks whether the ChiNta2 object has been initialized.
        /// </summary>
        /// <returns>True: initialized, false: not initialized.</returns>
        internal virtual bool IsInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// Performs the actual releasing of the current instance of the ChiNta2 class.
        /// </summary>
        /// <param name="releasing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Release(bool releasing)
        {
            // A second call returns at once. The registry entry is removed even when releasing is
            // false, while the trace, messaging object and flags are cleared only when releasing
            // is true.
            if (IsReleased())
            {
                return;
            }

            // Removal comes before the trace line, so the logged ReferenceCount already leaves
            // this instance out.
            ReleaseInstance(instanceIdentifier);
            if (trace != null)
                trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount);

            if (String.IsNullOrEmpty(instanceIdentifier))
                return;

            if (releasing)
            {
                trace.Close();
                iChiMessaging.Release();
                iChiMessaging = null;

                trace = null;
                // With released set, later Initialize calls throw ObjectDisposedException and both
                // Release methods return at once.
                released = true;
                initialized = false;
                connectionId = String.Empty;
                instanceIdentifier = String.Empty;
            }
        }


        /// <summary>
        /// Releases the resources occupied by the given ChiNta2 instance.
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            // Uses the same lock and timeout as CreateInstance; a name that is not registered is
            // ignored, so ReferenceCount drops only once for each registered name.
            if (!Monitor.TryEnter(ChiNta2InstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            try
            {
                if (ChiNta2Instances.ContainsKey(connectionId))
                {
                    ChiNta2Instances.Remove(connectionId);
                    ReferenceCount--;
                }
            }
            finally
            {
                Monitor.Exit(ChiNta2InstancesFlagLock);
            }
        }

        /// <summary>
        /// Performs the actual releasing of the current instance of the ChiNta2 class.
        /// </summary>
        public void Release()
        {
            // After a successful release, further calls do nothing; calling it before Initialize
            // throws InvalidOperationException.
            if (IsReleased())
            {
                return;
            }
            if (!IsInitialized())
            {
                throw new InvalidOperationException("Release: Not initialized.");
            }

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);

            Release(true);
            GC.SuppressFinalize(this);
        }

        #endregion


        /// <summary>
        /// Has the same signature as SendSequenceRequest, so the call can be passed to Invoke.
        /// </summary>
        private delegate BlockResponse SendSequenceRequestDelegate(BlockSequence seq, TimeSpan timeSpan);

        /// <summary>
        /// Builds one request message from the sequence, sends it with SendAndReceive and waits up
        /// to timeSpan for the reply, then converts that reply into a BlockResponse.
        /// </summary>
        public BlockResponse SendSequenceRequest(BlockSequence seq, TimeSpan timeSpan)
        {
            if (!IsInitialized())
                throw new InvalidOperationException("SendSequenceRequest:Not initialized.");

            // When InvokeRequired is true, the call is repeated through Invoke with the same
            // arguments and its result is cast back, so the rest of the body runs only when
            // InvokeRequired is false.
            if (this.InvokeRequired)
            {
                SendSequenceRequestDelegate del = new SendSequenceRequestDelegate(SendSequenceRequest);
                return (BlockResponse)this.Invoke(del, new object[] { seq, timeSpan });
            }
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // After the resource and message id, the payload holds the fixed bytes 0x01 and 0x00,
            // then the sequence id and the subblock count as two bytes each, then the bytes of
            // each sent subblock in item order.
            IsiMessage isi_mess = new IsiMessage();
            isi_mess.Resource = (byte)global::Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            isi_mess.MessageId = 0x82;
            isi_mess += (byte)0x01;
            isi_mess += (byte)0x00;
            isi_mess += HelperFunctions.MsOfWord((UInt16)seq.Id);
            isi_mess += HelperFunctions.LsOfWord((UInt16)seq.Id);

            // The count starts at the number of items and drops by one for every instrumentation
            // part marked isLastSbInThisMsg; e.g. 3 items where one has a single such part give a
            // count of 2.
            Int16 subblocklength = (Int16)seq.Items.Count;
            foreach (BlockItem bi in seq.Items)
            {
                foreach (var i1 in bi.InstrumentationParts)
                    if (i1.InstrumentExtentionType == InstrumentExtensionType.isLastSbInThisMsg)
                    {
                        subblocklength--;
                    }
            }
            isi_mess += HelperFunctions.MsOfWord((UInt16)subblocklength);
            isi_mess += HelperFunctions.LsOfWord((UInt16)subblocklength);

            foreach (BlockItem bi in seq.Items)
            {
                // An item carrying at least one isLastSbInThisMsg part is left out of the message;
                // every other item is converted by the IsiConverter and appended byte by byte.
                bool add = true;

                foreach (var i3 in bi.InstrumentationParts)
                    if (i3.InstrumentExtentionType.Equals(InstrumentExtensionType.isLastSbInThisMsg))
                    {
                        add = false;
                    }
                if (add)
                {
                    byte[] item_bytes = isiConverter.Block2Isi(bi.SubBlock);

                    foreach (byte val in item_bytes)
                    {
                        isi_mess += val;
                    }
                }

            }

            Console.WriteLine("SendSequenceRequest: " + isi_mess);
            IsiMessage s =
            iChiMessaging.SendAndReceive(isi_mess, timeSpan);

            // A common message in place of the reply is handled as a refusal: its authentication
            // variant throws ChiDeviceAuthenticationException, and any other common message throws
            // ChiDeviceException, both naming this method.
            if (HelperFunctions.IsThisCommonMsg(s))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(s))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            BlockResponse resp = this.convertISiToblock(s);
            return resp;
        }

        private delegate BlockResponse WaitForResultsDelegate(TimeSpan timeSpan);

        /// <summary>
        /// Waits up to timeSpan for one more message without sending anything. It converts that
        /// message the same way SendSequenceRequest does, with the same initialization check,
        /// Invoke redirect and common message handling.
        /// </summary>
        public BlockResponse WaitForResults(TimeSpan timeSpan)
        {
            if (!IsInitialized())
                throw new InvalidOperationException("Not initialized.");

            if (this.InvokeRequired)
            {
                WaitForResultsDelegate del = new WaitForResultsDelegate(WaitForResults);
                return (BlockResponse)this.Invoke(del, new object[] { timeSpan });
            }
            else
            {
                trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

                string errorDescription;
                IsiMessage s = null;

                try
                {
                    // Any exception from Wait, not only a timeout, is logged and thrown again as
                    // TimeoutException carrying its message.
                    s = iChiMessaging.Wait(timeSpan);
                }
                catch (System.Exception ex1)
                {
                    errorDescription = String.Format("Method: {0}: Timeout Exception from messaging:{1}, {2}",
                        MethodBase.GetCurrentMethod().Name, ex1.Message, ex1.Message);
                    trace.TraceError(errorDescription);
                    throw new TimeoutException(errorDescription);
                }

                Console.WriteLine("WaitForResults: " + s);

                if (HelperFunctions.IsThisCommonMsg(s))
                {
                    if (HelperFunctions.IsThisCommonAuthMsg(s))
                    {
                        trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                        throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                    }
                    else
                    {
                        trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                        throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                    }
                }
                BlockResponse resp = this.convertISiToblock(s);
                return resp;
            }
        }

        /// <summary>
        /// Parses the reply payload: byte 1 is the status, bytes 2 and 3 the id, bytes 4 and 5 the
        /// number of subblocks, and the subblocks follow from index 6. Byte 0 is not read.
        /// </summary>
        private BlockResponse convertISiToblock(IsiMessage isiMessage)
        {
            BlockResponse result = new BlockResponse();

            byte[] temp = isiMessage.IsiData;
            // The six header bytes must be present; a null or shorter payload throws
            // InvalidDataException.
            if (temp == null || temp.Length < 6)
            {
                trace.TraceError("ChiNta2: Response message is too short.");
                throw new System.IO.InvalidDataException("Response message is too short.");
            }
            result.Status = temp[1];
            Int16 id = HelperFunctions.MsLsToWord(temp[2], temp[3]);
            result.Id = id;
            Int16 itemnumber = HelperFunctions.MsLsToWord(temp[4], temp[5]);

            int i = 6; // Index of the first subblock
            // A count of zero, or one that reads as negative in Int16, yields a response with no
            // items.
            for (int j = 0; j < itemnumber; j++)
            {
                // The four header bytes of each subblock, id then length, must lie inside the
                // payload.
                if (temp.Length - i < 4)
                {
                    trace.TraceError("ChiNta2: Subblock header exceeds the response message.");
                    throw new System.IO.InvalidDataException("Subblock header exceeds the response message.");
                }

                Int16 sb_length = HelperFunctions.MsLsToWord(temp[i + 2], temp[i + 3]);
                // The length includes the header, so it must be at least 4 and no more than what
                // is left; a length with the top bit set reads as negative and is rejected too.
                // E.g. a 14 byte payload with a subblock at index 6 accepts lengths 4 to 8.
                if (sb_length < 4 || sb_length > temp.Length - i)
                {
                    trace.TraceError("ChiNta2: Invalid subblock length in response: {0}", sb_length);
                    throw new System.IO.InvalidDataException("Invalid subblock length in response.");
                }
                byte[] sb_bytes = new byte[sb_length];
                for (int k = 0; k < sb_length; k++)
                {
                    sb_bytes[k] = temp[i + k];
                }
                // A registered id goes through its response converter; an unknown id becomes an
                // InformationSubBlock holding the error text, so the response reports it instead
                // of the parse throwing.
                bool del_cond = isiConverter.DoesItExistInSbRespConverters(HelperFunctions.MsLsToWord(sb_bytes[0], sb_bytes[1]));
                BlockItem it = new BlockItem();
                if (!del_cond)
                {
                    string unknownresp;
                    unknownresp = string.Format("ChiNta2: Unknown SubBlock In response:0x{0:x}",
                        HelperFunctions.MsLsToWord(sb_bytes[0], sb_bytes[1]));
                    trace.TraceError(unknownresp);
                    it.Name = "InformationSubBlock";
                    it.SubBlock = (SubBlock)isiConverter.IsiSubblockToInfoBlock(1, sb_bytes, unknownresp);
                }
                else
                {
                    ResponseSubBlock ss = isiConverter.IsiSubblockToBlockrespose(sb_bytes);
                    it.SubBlock = ss;
                }

                result.Items.Add(it);

                // Moves to the next subblock by the full length; e.g. length 8 at index 6 moves to
                // index 14.
                i = i + sb_length;
            }

            return result;
        }


        #endregion
    }
}
