namespace Nokia.Lucid.Integration.Murzim {
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Nokia.Lucid;
    using Nokia.Lucid.DeviceInformation;
    using Nokia.Lucid.GenericStream;
    using Nokia.Lucid.UsbDeviceIo;
    using Nokia.Murzim;
    using Nokia.Murzim.Connectivity;
    using Nokia.Murzim.Diagnostics;

    /// <summary>
    /// Provides services for the Lucid stream connection.
    /// </summary>
    public static class LucidConnectionServices {
        /// <summary>
        /// Configures a Lucid device input-output component for the specified stream connection.
        /// </summary>
        /// <param name="this">The stream connection as <see cref="ILucidStreamConnection"/>.</param>
        /// <param name="devicePath">The Lucid device path as <see cref="string"/>.</param>
        /// <returns>The configured Lucid device input-output component as <see cref="UsbDeviceIo"/>.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="this"/> or <paramref name="devicePath"/> argument is null.</exception>
        public static UsbDeviceIo ConfigureDeviceIo(
            this ILucidStreamConnection @this, 
            string devicePath
            ) {
                                        // An extension method can be called on a null reference,
                                        // so the receiver is checked like any other argument.
                                        if (@this == null) {
                throw new ArgumentNullException("this");
            }
            if (devicePath == null) {
                throw new ArgumentNullException("devicePath");
            }

            // The caller owns the returned device I/O; nothing here disposes it.
            var deviceIo = new UsbDeviceIo(devicePath);

            // Stream is read each time data arrives, not when this handler is attached. Received
            // bytes therefore go to whatever stream the connection exposes at that moment.
            deviceIo.OnReceived += (s, a) => {
               @this.Stream.Add(a.Data);
            };

            // @this.Stream is read here, at wiring time. With LucidStreamConnection it must
            // already be initialized, or its getter throws. The subscription is not removed here,
            // so the stream keeps deviceIo reachable for as long as the stream lives.
            @this.Stream.OnSendRequest += (sender, args) => {
                var msg = args.Message;
                var data = msg.Message.ToArray();
                deviceIo.Send(data, ((uint)data.Length));
            };

            return deviceIo;
        }
    }
    /// <summary>
    /// Represents a Lucid stream messaging component.
    /// </summary>
    public sealed class LucidStreamMessaging : ILucidStreamMessaging {
        /// <summary>
        /// Creates a new stream messaging instance for the specified device.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <returns>The messaging instance.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionId"/> argument is null.</exception>
        /// <exception cref="SimultaneousResourceHandlingException">The <see cref="CreateInstance"/> method being called simultaneously.</exception>
        public static ILucidStreamMessaging CreateInstance(string connectionId) {
            // connectionId is the key of the shared instance table, and a Dictionary rejects null
            // keys.
            if (connectionId == null) {
                throw new ArgumentNullException("connectionId");
            }
            // wait until we can enter
            if (!Monitor.TryEnter(Instances, 5000)) {
                // this can happen only if someone is trying to create a new instance
                // within the described synchronization interval
                Tracer<LucidStreamMessaging>.WriteInformation(
                    "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                // Only the 5000 ms wait on the shared table ended here, so nothing was taken and
                // nothing needs releasing.
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            LucidStreamMessaging instance;
            try {
                // access synchronized resources
                if (!Instances.TryGetValue(connectionId, out instance)) {
                    // One instance per connection identifier is shared by all callers. A new one
                    // is uninitialized, so the caller must call SetStream and then Initialize.
                    instance = new LucidStreamMessaging(connectionId);
                    Instances[connectionId] = instance;
                }
                // Each CreateInstance adds one reference, matched by one Release. For example, two
                // CreateInstance calls and one Release leave the count at 1 and the entry still in
                // the table.
                ++instance.referenceCount;
            }
            finally {
                // cease the access of synchronized resources
                Monitor.Exit(Instances);
            }
            return instance;
        }
        
        /// <summary>
        /// Sets the stream for this instance.
        /// </summary>
        /// <param name="stream">The stream as <see cref="GenericStream"/>.</param>
        /// <remarks>Must be called before <see cref="Initialize"/>.</remarks>
        public void SetStream(GenericStream stream) {
            if (((object)stream == null)) {
                throw new ArgumentNullException("stream");
            }
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // After Initialize the stream is fixed, and later calls are ignored without an error.
            if (this.initialized) {
                return;
            }
            // A stream set here is not owned: ownsStream stays false, so Dispose leaves it to the
            // caller.
            this.stream = stream;
        }
        public GenericStream Stream {
            get {
                // Initialization is checked first, so a disposed instance that was never
                // initialized reports InvalidOperationException.
                if ((this.initialized == false)) {
                    throw new InvalidOperationException("Instance not initialized.");
                }
                if (this.disposed) {
                    throw new ObjectDisposedException(this.ToString());
                }
                return this.stream;
            }
        }
        /// <summary>
        /// Releases the instance.
        /// </summary>
        public void Release() {
            // Once disposed, further Release calls return here and no longer touch the shared
            // table.
            if (this.disposed) {
                return;
            }
            ReleaseInstance(this.connectionId);
            // referenceCount is read after ReleaseInstance has decremented it. Only the last
            // holder disposes the mutex and any owned stream; earlier calls leave the shared
            // instance working.
            if ((this.referenceCount <= 0)) {
                this.Dispose();
            }
        }
        /// <summary>
        /// Releases the instance for the specified connection identifier.
        /// </summary>
        /// <param name="devicePath">The connection identifier.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="devicePath"/> argument is null.</exception>
        /// <exception cref="SimultaneousResourceHandlingException">The <see cref="CreateInstance"/> method being called simultaneously.</exception>
        private static void ReleaseInstance(string devicePath) {
            if (devicePath == null) {
                throw new ArgumentNullException("devicePath");
            }
            // wait until we can enter
            if (!Monitor.TryEnter(Instances, 5000)) {
                // this can happen only if someone is trying to create a new instance
                // within the described synchronization interval
                Tracer<LucidStreamMessaging>.WriteInformation(
                    "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            try {
                // access synchronized resources
                LucidStreamMessaging instance;
                // An identifier with no table entry is ignored, so this does not throw for it.
                if (!Instances.TryGetValue(devicePath, out instance)) {
                    return; // not an instance
                }
                // The entry is removed at zero, so the next CreateInstance for this identifier
                // builds a fresh instance instead of returning the disposed one.
                --instance.referenceCount;
                if ((instance.referenceCount <= 0)) {
                    Instances.Remove(devicePath);
                }
            }
            finally {
                // cease the access of synchronized resources
                Monitor.Exit(Instances);
            }
        }
        /// <summary>
        /// Releases the instance, unless this method has been called previously.
        /// </summary>
        private void Dispose() {
            if (this.disposed) {
                return;
            }
            // Disposing releases this process's handle on the named mutex; other processes using
            // the same name keep theirs.
            if (this.messagingMutex != null) {
                this.messagingMutex.Dispose();
                this.messagingMutex = null;
            }
            // Only a stream created by Initialize is disposed; one passed to SetStream belongs to
            // the caller.
            if ((this.ownsStream && ((object)(this.stream) != null))) {
                this.stream.Dispose();
                this.stream = null;
            }
            this.disposed = true;
        }
        /// <summary>
        /// Queues the trace data.
        /// </summary>
        /// <param name="message">The message data.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="message"/> argument is null.</exception>
        private void QueueTraceData(byte[] message) {
            if (message == null) {
                throw new ArgumentNullException("message");
            }
            // access synchronized resources
            lock (this.tracerData) {
                // The queue holds at most 16 entries. At the limit the oldest is dropped before
                // the new one is added, so the 17th send removes the first trace.
                if ((this.tracerData.Count == MaxTraceCount)) {
                    this.tracerData.Dequeue();
                }
                // Only the first 16 bytes are kept. Array.Resize writes a new array into the
                // local, so the caller's data is sent untruncated; for example, a 40-byte message
                // is traced as its first 16 bytes. A message of 16 bytes or fewer is queued as the
                // caller's own array, not a copy.
                if ((message.Length > MaxByteCount)) {
                    Array.Resize(ref message, MaxByteCount);
                }
                this.tracerData.Enqueue(message);
            }
        }
        /// <summary>
        /// Disposes the instance.
        /// </summary>
        void IDisposable.Dispose() {
            // this should not be called
            this.Dispose();
        }
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public void Initialize() {
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            if (this.initialized) {
                return;
            }
            // Without a stream from SetStream, a private one is created and marked owned, so
            // Dispose releases it.
            if (((object)this.stream == null)) {
                this.stream = new GenericStream();
                this.ownsStream = true;
            }
            // This is set last, so if creating the stream throws the instance stays uninitialized
            // and Initialize can be called again.
            this.initialized = true;
        }
        /// <summary>
        /// Sends the specified data to the device using the specified connection lock
        /// timeout.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="timeout">The connection lock timeout.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="data"/> argument is null.</exception>
        /// <exception cref="InvalidOperationException">The <see cref="Initialize"/> method is not called.</exception>
        /// <exception cref="ObjectDisposedException">The instance is disposed.</exception>
        /// <exception cref="TransactionOngoingException">Another transaction is ongoing within the lock timeout.</exception>
        public void Send(byte[] data, TimeSpan timeout) {
            if (data == null) {
                throw new ArgumentNullException("data");
            }
            if (this.initialized == false) {
                throw new InvalidOperationException("Instance not initialized.");
            }
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // grab the connection lock
            if (!this.messagingMutex.WaitOne(MutexTimeoutMilliseconds)) {
                Tracer<LucidMessaging>.WriteInformation(
                    "Another transaction already ongoing, simultaneous message sending prohibited.");
                // The mutex was not acquired, so nothing is released and no data has been traced
                // or sent.
                throw new TransactionOngoingException("Transaction already ongoing.");
            }
            // The data is traced before it is sent, so a trace entry exists even when the send
            // throws.
            try {
                // trace
                this.QueueTraceData(data);
                // send
                this.stream.Send(new  GenericMessage(data));

            }
            finally {
                // release the connection lock
                this.messagingMutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// Receives data from the device using the specified connection lock
        /// timeout.
        /// </summary>
        /// <param name="timeout">The connection lock timeout.</param>
        /// <returns>The data as <c>byte[]</c>.</returns>
        /// <exception cref="ObjectDisposedException">The instance is disposed.</exception>
        /// <exception cref="TransactionOngoingException">Another transaction is ongoing within the lock timeout.</exception>
        public byte[] Receive(TimeSpan timeout) {
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // grab the connection lock
            if (!this.messagingMutex.WaitOne(MutexTimeoutMilliseconds)) {
                Tracer<LucidMessaging>.WriteInformation(
                    "Another transaction already ongoing, simultaneous message sending prohibited.");
                throw new TransactionOngoingException("Transaction already ongoing.");
            }
            try {
                // receive
                GenericMessage msg;
                // The mutex stays held while this waits up to timeout. A Send on the same
                // connection identifier, in any process, waits meanwhile and fails after 5000 ms
                // with TransactionOngoingException.
                this.stream.Receive(out msg, timeout);
                // The message bytes are copied into a new array for the caller.
                var data = msg.Message.ToArray();

                return data;

            }
            finally {
                // release the connection lock
                this.messagingMutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// Completes the connection reservation.
        /// </summary>
        /// <param name="reservationId">The reservation identifier.</param>
        void IMurzimMessaging.ReserveConnection(string reservationId) {
        }
        /// <summary>
        /// Ends the connection reservation.
        /// </summary>
        void IMurzimMessaging.ReleaseReservation() {
        }
        /// <summary>
        /// Gets the trace data.
        /// </summary>
        /// <returns>The trace data as <see cref="Queue{Byte[]}"/>.</returns>
        public Queue<Byte[]> GetTraces() {
            // This returns a copy of the queue taken under the same lock QueueTraceData uses, so
            // it can be enumerated while sends continue. The byte arrays inside are shared, not
            // copied.
            lock (this.tracerData) {
                // access synchronized resources
                return new Queue<byte[]>(this.tracerData);
            }
        }
        /// <summary>
        /// Represents the messaging instances.
        /// </summary>
        private static readonly Dictionary<string, LucidStreamMessaging> Instances = new Dictionary<string, LucidStreamMessaging>();
        /// <summary>
        /// The connection lock timeout in milliseconds.
        /// </summary>
        private const int MutexTimeoutMilliseconds = 5000;
        /// <summary>
        /// The maximum trace count.
        /// </summary>
        private const int MaxTraceCount = 16;
        /// <summary>
        /// The maximum byte count.
        /// </summary>
        private const int MaxByteCount = 16;
        /// <summary>
        /// The connection identifier.
        /// </summary>
        private readonly string connectionId;
        /// <summary>
        /// Available flag (enabled; <c>true</c> or disabled; <c>false</c>).
        /// </summary>
        private bool ownsStream;
        /// <summary>
        /// The generic stream.
        /// </summary>
        private GenericStream stream;
        /// <summary>
        /// The trace data queue.
        /// </summary>
        private readonly Queue<byte[]> tracerData = new Queue<byte[]>(MaxTraceCount);
        /// <summary>
        /// Represents the call state flag (initialized; <c>true</c> or not initialized; <c>false</c>).
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Represents the call state flag (disposed; <c>true</c> or not disposed; <c>false</c>).
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Reference count.
        /// </summary>
        private int referenceCount;
        /// <summary>
        /// The messaging mutex.
        /// </summary>
        private MessagingMutex messagingMutex;
        /// <summary>
        /// Initializes a new instance of the <see cref="LucidStreamMessaging"/> class for the specified device.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionId"/> argument is null.</exception>
        private LucidStreamMessaging(string connectionId) {
            if ((connectionId == null)) {
                throw new ArgumentNullException("connectionId");
            }
            this.connectionId = connectionId;
            // The mutex name comes from connectionId, so every instance for the same identifier in
            // any process shares one lock.
            this.messagingMutex = new MessagingMutex(connectionId);
        }
    }
    /// <summary>
    /// Represents a Lucid connection component.
    /// </summary>
    public sealed class LucidConnection : ILucidConnection {
        /// <summary>
        /// Represents the legacy device description pattern, e.g. the form <c>"&lt;product type&gt; | &lt;product name&gt;"</c>.
        /// </summary>
        private static readonly Regex LegacyDeviceDescriptionPattern = new Regex(@"^\s*(?<ProductType>[^|]+?)\s*\|\s*(?<ProductName>.+?)\s*$", RegexOptions.Compiled);
        /// <summary>
        /// Represents the device description pattern, e.g. the form <c>"&lt;product name&gt; (&lt;product type&gt;)"</c>.
        /// </summary>
        private static readonly Regex DeviceDescriptionPattern = new Regex(@"^\s*(?<ProductName>.+?)\s+\(\s*(?<ProductType>.+?)\s*\)\s*$", RegexOptions.Compiled);
        /// <summary>
        /// Represents the device identification pattern.
        /// </summary>
        private static readonly Regex DeviceIdPattern = new Regex(@"VID_(?<Vid>[0-9A-Za-z]{4})&PID_(?<Pid>[0-9A-Za-z]{4})", ((RegexOptions)(RegexOptions.IgnoreCase | RegexOptions.Compiled)));
        /// <summary>
        /// The device path.
        /// </summary>
        private readonly string devicePath;
        /// <summary>
        /// The product type.
        /// </summary>
        private readonly string productType;
        /// <summary>
        /// The product name.
        /// </summary>
        private readonly string productName;
        /// <summary>
        /// The vendor identifier.
        /// </summary>
        private readonly string vendorId;
        /// <summary>
        /// The product identifier.
        /// </summary>
        private readonly string productId;
        /// <summary>
        /// The Lucid device input-output object.
        /// </summary>
        private UsbDeviceIo deviceIo;
        /// <summary>
        /// Available flag (enabled; <c>true</c> or disabled; <c>false</c>).
        /// </summary>
        private bool ownsDeviceIo;
        /// <summary>
        /// Represents the call state flag (initialized; <c>true</c> or not initialized; <c>false</c>).
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Represents the call state flag (disposed; <c>true</c> or not disposed; <c>false</c>).
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Initializes a new instance of the <see cref="LucidConnection"/> class for the specified device.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <param name="productType">The product type (convertible to <see cref="ProductType"/>).</param>
        /// <param name="productName">The product name (convertible to <see cref="ProductName"/>).</param>
        /// <exception cref="ArgumentNullException">The <paramref name="devicePath"/> argument is null.</exception>
        private LucidConnection(string devicePath, string productType, string productName) {
            if (devicePath == null) {
                throw new ArgumentNullException("devicePath");
            }
            this.devicePath = devicePath;
            this.productType = productType;
            this.productName = productName;
            // vendor and product identifiers (VID and PID) - only if present
            var deviceIdMatch = DeviceIdPattern.Match(devicePath);
            // This takes the first VID_xxxx&PID_xxxx found, case-insensitive, with exactly four
            // letters or digits each, keeping the case as written. For example, a path containing
            // "vid_1a2b&pid_3c4d" gives "1a2b" and "3c4d".
            if (deviceIdMatch.Success) {
                this.vendorId = deviceIdMatch.Groups["Vid"].Value;
                this.productId = deviceIdMatch.Groups["Pid"].Value;
            } else {
                // Empty rather than null, so VipPid on the product identity returns an empty
                // string.
                this.vendorId = string.Empty;
                this.productId = string.Empty;
            }
        }
        /// <summary>
        /// Creates a new Lucid connection instance for the specified device path and product properties.
        /// </summary>
        /// <param name="devicePath">The Lucid device path.</param>
        /// <param name="productType">The product type.</param>
        /// <param name="productName">The product name.</param>
        /// <returns>The connection instance as <see cref="ILucidConnection"/>.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="devicePath"/> argument is null.</exception>
        public static ILucidConnection CreateInstance(
            string devicePath, 
            string productType, 
            string productName
            ) {
                                        return new LucidConnection(devicePath, productType, productName);
        }
        /// <summary>
        /// Creates a new Lucid connection instance from the specified Lucid device properties.
        /// </summary>
        /// <param name="device">The Lucid device as a Lucid <see cref="DeviceInfo"/>.</param>
        public static ILucidConnection CreateInstance(DeviceInfo device) {
            // get the device properties from the device description
            string deviceDescription = device.ReadBusReportedDeviceDescription();
            // try to match raw device description
            Match deviceDescriptionMatch = LegacyDeviceDescriptionPattern.Match(deviceDescription);
            // The legacy form is tried first, so a description containing a '|' is split there
            // even when it also has parentheses. For example, "TypeA | Name B" gives type "TypeA"
            // and name "Name B", while "Name B (TypeA)" gives the same values through the second
            // pattern.
            if (!deviceDescriptionMatch.Success) {
                // the device description did not match the raw pattern, try the preferred one
                deviceDescriptionMatch = DeviceDescriptionPattern.Match(deviceDescription);
            }
            string productType, productName;
            if (deviceDescriptionMatch.Success) {
                // product information
                productType = deviceDescriptionMatch.Groups["ProductType"].Value;
                productName = deviceDescriptionMatch.Groups["ProductName"].Value;
            } else {
                // A description matching neither form gives empty strings, never null.
                productType = string.Empty;
                productName = string.Empty;
            }
            // A null device.Path is rejected by the constructor with ArgumentNullException.
            return new LucidConnection(device.Path, productType, productName);
        }
        /// <summary>
        /// Gets the device path as <see cref="string"/>.
        /// </summary>
        public string DevicePath {
            get {
                return this.devicePath;
            }
        }
        /// <summary>
        /// Gets the product type as <see cref="string"/>.
        /// </summary>
        public string ProductType {
            get {
                return this.productType;
            }
        }
        /// <summary>
        /// Gets the product name as <see cref="string"/>.
        /// </summary>
        public string ProductName {
            get {
                return this.productName;
            }
        }
        /// <summary>
        /// Configures the instance for the specified Lucid input-output object.
        /// </summary>
        /// <param name="deviceIo">The Lucid device input-output object as <see cref="UsbDeviceIo"/>.</param>
        /// <remarks>Must be called before <see cref="IInitializable.Initialize"/>.</remarks>
        public void SetDeviceIo(UsbDeviceIo deviceIo) {
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // After Initialize the device I/O is fixed, and later calls are ignored. Passing null
            // beforehand makes Initialize create and own one.
            if (this.initialized) {
                return;
            }
            this.deviceIo = deviceIo;
        }
        /// <summary>
        /// Releases the instance, unless this method has been called previously.
        /// </summary>
        public void Dispose() {
            if (this.disposed) {
                return;
            }
            // Only a device I/O opened by Initialize is closed; one passed to SetDeviceIo belongs
            // to the caller.
            if (((this.ownsDeviceIo == true) 
                        && (this.deviceIo != null))) {
                this.deviceIo.Dispose();
                this.deviceIo = null;
            }
            this.disposed = true;
        }
        /// <summary>
        /// Creates a Lucid messaging instance.
        /// </summary>
        /// <returns>The messaging instance as <see cref="ILucidMessaging"/></returns>
        public ILucidMessaging CreateMessaging() {
            // this needs to be called explicitly before creating the messaging
            if (this.initialized == false) {
                throw new InvalidOperationException("Instance not initialized.");
            }
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // Messaging is shared per device path, so this may return an instance that another
            // connection has already initialized. In that case the SetDeviceIo below is ignored
            // and the earlier device I/O stays in use.
            var messaging = LucidMessaging.CreateInstance(this.devicePath);
            // The connection keeps ownership of this device I/O and closes it in Dispose when it
            // created it. The connection therefore has to outlive the messaging.
            messaging.SetDeviceIo(this.deviceIo);
            // all right, release the messaging when Initialize() fails
            try {
                messaging.Initialize();
            } catch {
                // Release undoes the reference that CreateInstance added, so a failed Initialize
                // leaves the shared count where it was.
                messaging.Release();
                // re-throw the same exception
                throw;
            }
            return messaging;
        }
        /// <summary>
        /// Creates a Lucid product information instance.
        /// </summary>
        /// <returns>The product information as <see cref="ILucidProductIdentity"/>.</returns>
        public ILucidProductIdentity CreateProductIdentity() {
            // this needs to be called explicitly before creating the product identity
            if (this.initialized == false) {
                throw new InvalidOperationException("Instance not initialized.");
            }
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            var productIdentity = LucidProductIdentity.CreateInstance(this.devicePath, this.productType, this.productName, this.vendorId, this.productId);
            // all right, we need to release the product identity when the Initialize() call fails
            try {
                productIdentity.Initialize();
            } catch {
                // Release undoes the reference that CreateInstance added. With
                // LucidProductIdentity, Initialize does nothing.
                productIdentity.Release();
                // re-throw the same exception
                throw;
            }
            return productIdentity;
        }
        /// <summary>
        /// Gets the connection identifier.
        /// </summary>
        /// <returns>The connection identifier as <see cref="string"/>.</returns>
        string IMurzimConnection.GetConnectionId() {
            // The device path is the key for the shared messaging and product identity instances.
            return this.DevicePath;
        }
        /// <summary>
        /// Creates a Murzim component compliant messaging object.
        /// </summary>
        /// <returns>The compliant messaging object as <see cref="IMurzimMessaging"/>.</returns>
        IMurzimMessaging IMurzimConnection.CreateMessaging() {
            return this.CreateMessaging();
        }
        /// <summary>
        /// Creates a Murzim component compliant product information object.
        /// </summary>
        /// <returns>The compliant product information object as <see cref="IMurzimProductIdentity"/>.</returns>
        IMurzimProductIdentity IMurzimConnection.CreateProductIdentity() {
            return this.CreateProductIdentity();
        }
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public void Initialize() {
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            if (this.initialized) {
                return;
            }
            // no IO device explicitly configured - this means that we are responsible for
            // creating the IO device ourselves
            if (this.deviceIo == null) {
                // ownsDeviceIo is set only here, so Dispose never closes a device I/O given to
                // SetDeviceIo.
                this.deviceIo = new UsbDeviceIo(this.devicePath);
                this.ownsDeviceIo = true;
            }
            this.initialized = true;
        }
        /// <summary>
        /// Releases the instance.
        /// </summary>
        void IReleasable.Release() {
            // A connection has no reference count, so Release disposes it at once.
            this.Dispose();
        }
    }
    /// <summary>
    /// Represents a Lucid messaging component.
    /// </summary>
    public sealed class LucidMessaging : ILucidMessaging {
        /// <summary>
        /// Creates a new messaging instance for the specified device.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <returns>The messaging instance.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="devicePath"/> argument is null.</exception>
        /// <exception cref="SimultaneousResourceHandlingException">The <see cref="CreateInstance"/> method being called simultaneously.</exception>
        public static ILucidMessaging CreateInstance(string devicePath) {
            // devicePath is the key of the shared instance table, and a Dictionary rejects null
            // keys.
            if (devicePath == null) {
                throw new ArgumentNullException("devicePath");
            }
            // wait until we can enter
            if (!Monitor.TryEnter(Instances, SynchronizationTimeoutMilliseconds)) {
                // this can happen only if someone is trying to create a new instance
                // within the described synchronization interval
                Tracer<LucidMessaging>.WriteInformation(
                    "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                // Only the 5000 ms wait on the shared table ended here, so nothing was taken and
                // nothing needs releasing.
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            LucidMessaging instance;
            try {
                // access synchronized resources
                if (!Instances.TryGetValue(devicePath, out instance)) {
                    instance = new LucidMessaging(devicePath);
                    Instances[devicePath] = instance;
                }
                // Each CreateInstance adds one reference, matched by one Release. The instance is
                // disposed only when the count reaches 0.
                ++instance.referenceCount;
            } finally {
                // cease the access of synchronized resources
                Monitor.Exit(Instances);
            }
            return instance;
        }
        /// <summary>
        /// Releases the instance for the specified device path.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="devicePath"/> argument is null.</exception>
        /// <exception cref="SimultaneousResourceHandlingException">The <see cref="CreateInstance"/> method being called simultaneously.</exception>
        private static void ReleaseInstance(string devicePath) {
            if (devicePath == null) {
                throw new ArgumentNullException("devicePath");
            }
            // wait until we can enter
            if (!Monitor.TryEnter(Instances, SynchronizationTimeoutMilliseconds)) {
                // this can happen only if someone is trying to create a new instance
                // within the described synchronization interval
                Tracer<LucidMessaging>.WriteInformation(
                    "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            try {
                // access synchronized resources
                LucidMessaging instance;
                // A path with no table entry is ignored, so this does not throw for it.
                if (!Instances.TryGetValue(devicePath, out instance)) {
                    return; // not an instance
                }
                // The entry is removed at zero, so the next CreateInstance for this path builds a
                // fresh instance instead of returning the disposed one.
                --instance.referenceCount;
                if (instance.referenceCount <= 0) {
                    Instances.Remove(devicePath);
                }
            } finally {
                // cease the access of synchronized resources
                Monitor.Exit(Instances);
            }
        }
        /// <summary>
        /// Configures the instance for the specified Lucid input-output object.
        /// </summary>
        /// <param name="deviceIo">The Lucid device input-output object as <see cref="UsbDeviceIo"/>.</param>
        /// <remarks>Must be called before <see cref="Initialize"/>.</remarks>
        public void SetDeviceIo(UsbDeviceIo deviceIo) {
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // After Initialize the device I/O is fixed, and later calls are ignored. A device I/O
            // set here is not owned, so Dispose leaves it open.
            if (this.initialized) {
                return;
            }
            this.deviceIo = deviceIo;
        }
        /// <summary>
        /// Sends the specified data to the device using the specified connection lock
        /// timeout.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="timeout">The connection lock timeout.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="data"/> argument is null.</exception>
        /// <exception cref="InvalidOperationException">The <see cref="Initialize"/> method is not called.</exception>
        /// <exception cref="ObjectDisposedException">The instance is disposed.</exception>
        /// <exception cref="TransactionOngoingException">Another transaction is ongoing within the lock timeout.</exception>
        public void Send(byte[] data, TimeSpan timeout) {
            if (data == null) {
                throw new ArgumentNullException("data");
            }
            if (this.initialized == false) {
                throw new InvalidOperationException("Instance not initialized.");
            }
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // grab the connection lock
            if (!this.messagingMutex.WaitOne(MutexTimeoutMilliseconds)) {
                Tracer<LucidMessaging>.WriteInformation(
                    "Another transaction already ongoing, simultaneous message sending prohibited.");
                // The mutex was not acquired, so nothing is released and no data has been traced
                // or sent.
                throw new TransactionOngoingException("Transaction already ongoing.");
            }
            // The data is traced before it is sent, so a trace entry exists even when the send
            // throws.
            try {
                // trace
                this.QueueTraceData(data);
                // send
                this.deviceIo.Send(data, ((uint)data.Length));
            } finally {
                // release the connection lock
                this.messagingMutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// Receives data from the device using the specified connection lock
        /// timeout.
        /// </summary>
        /// <param name="timeout">The connection lock timeout.</param>
        /// <returns>The data as <c>byte[]</c>.</returns>
        /// <exception cref="ObjectDisposedException">The instance is disposed.</exception>
        /// <exception cref="TransactionOngoingException">Another transaction is ongoing within the lock timeout.</exception>
        public byte[] Receive(TimeSpan timeout) {
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // grab the connection lock
            if (!this.messagingMutex.WaitOne(MutexTimeoutMilliseconds)) {
                Tracer<LucidMessaging>.WriteInformation(
                    "Another transaction already ongoing, simultaneous message sending prohibited.");
                throw new TransactionOngoingException("Transaction already ongoing.");
            }
            try {
                // receive
                int count = ((int)this.deviceIo.Receive(out this.receiveBuffer, timeout));
                var data = new byte[count];
                Buffer.BlockCopy(this.receiveBuffer, 0, data, 0, count);
                return data;
            } finally {
                // release the connection lock
                this.messagingMutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// Completes the connection reservation.
        /// </summary>
        /// <param name="reservationId">The reservation identifier.</param>
        void IMurzimMessaging.ReserveConnection(string reservationId) {
        }
        /// <summary>
        /// Ends the connection reservation.
        /// </summary>
        void IMurzimMessaging.ReleaseReservation() {
        }
        /// <summary>
        /// Gets the trace data.
        /// </summary>
        /// <returns>The trace data as <see cref="Queue{Byte[]}"/>.</returns>
        public Queue<byte[]> GetTraces() {
            // This returns a copy of the queue taken under the same lock QueueTraceData uses. The
            // byte arrays inside are shared, not copied.
            lock (this.tracerData) {
                // access synchronized resources
                return new Queue<byte[]>(this.tracerData);
            }
        }
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public void Initialize() {
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            if (this.initialized) {
                return;
            }
            // no IO device explicitly configured - this means that we are responsible for
            // creating the IO device ourselves
            if (this.deviceIo == null) {
                // ownsDeviceIo is set only here, so Dispose never closes a device I/O given to
                // SetDeviceIo.
                this.deviceIo = new UsbDeviceIo(this.devicePath);
                this.ownsDeviceIo = true;
            }
            this.initialized = true;
        }
        /// <summary>
        /// Releases the instance.
        /// </summary>
        public void Release() {
            if (this.disposed) {
                return;
            }
            ReleaseInstance(this.devicePath);
            // referenceCount is read after ReleaseInstance has decremented it. Only the last
            // holder disposes the mutex and any owned device I/O.
            if (this.referenceCount <= 0) {
                this.Dispose();
            }
        }
        /// <summary>
        /// Disposes the instance.
        /// </summary>
        void IDisposable.Dispose() {
            // this should not be called
            this.Dispose();
        }
        /// <summary>
        /// Represents the messaging instances.
        /// </summary>
        private static readonly Dictionary<string, LucidMessaging> Instances = new Dictionary<string, LucidMessaging>();
        /// <summary>
        /// The synchronization timeout in milliseconds.
        /// </summary>
        private const int SynchronizationTimeoutMilliseconds = 5000;
        /// <summary>
        /// The connection lock timeout in milliseconds.
        /// </summary>
        private const int MutexTimeoutMilliseconds = 5000;
        /// <summary>
        /// The maximum trace count.
        /// </summary>
        private const int MaxTraceCount = 16;
        /// <summary>
        /// The maximum byte count.
        /// </summary>
        private const int MaxByteCount = 16;
        /// <summary>
        /// The device path.
        /// </summary>
        private readonly string devicePath;
        /// <summary>
        /// The Lucid device input-output object.
        /// </summary>
        private UsbDeviceIo deviceIo;
        /// <summary>
        /// The trace data queue.
        /// </summary>
        private readonly Queue<byte[]> tracerData = new Queue<byte[]>(MaxTraceCount);
        /// <summary>
        /// The Lucid input-output receive buffer.
        /// </summary>
        private byte[] receiveBuffer;
        /// <summary>
        /// Available flag (enabled; <c>true</c> or disabled; <c>false</c>).
        /// </summary>
        private bool ownsDeviceIo;
        /// <summary>
        /// Represents the call state flag (initialized; <c>true</c> or not initialized; <c>false</c>).
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Represents the call state flag (disposed; <c>true</c> or not disposed; <c>false</c>).
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Reference count.
        /// </summary>
        private int referenceCount;
        /// <summary>
        /// The messaging mutex.
        /// </summary>
        private MessagingMutex messagingMutex;
        /// <summary>
        /// Initializes a new instance of the <see cref="LucidMessaging"/> class for the specified device.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="devicePath"/> argument is null.</exception>
        private LucidMessaging(string devicePath) {
            if (devicePath == null) {
                throw new ArgumentNullException("devicePath");
            }
            this.devicePath = devicePath;
            // The mutex name comes from devicePath, so every instance for the same path in any
            // process shares one lock.
            this.messagingMutex = new MessagingMutex(devicePath);
        }
        /// <summary>
        /// Queues the trace data.
        /// </summary>
        /// <param name="message">The message data.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="message"/> argument is null.</exception>
        private void QueueTraceData(byte[] message) {
            if (message == null) {
                throw new ArgumentNullException("message");
            }
            // access synchronized resources
            lock (this.tracerData) {
                // The queue holds at most 16 entries. At the limit the oldest is dropped before
                // the new one is added.
                if (this.tracerData.Count == MaxTraceCount) {
                    this.tracerData.Dequeue();
                }
                // Only the first 16 bytes are kept. Array.Resize writes a new array into the
                // local, so the caller's data is sent untruncated. A message of 16 bytes or fewer
                // is queued as the caller's own array.
                if (message.Length > MaxByteCount) {
                    Array.Resize(ref message, MaxByteCount);
                }
                this.tracerData.Enqueue(message);
            }
        }
        /// <summary>
        /// Releases the instance, unless this method has been called previously.
        /// </summary>
        private void Dispose() {
            if (this.disposed) {
                return;
            }
            // Disposing releases this process's handle on the named mutex; other processes using
            // the same name keep theirs.
            if (this.messagingMutex != null) {
                this.messagingMutex.Dispose();
                this.messagingMutex = null;
            }
            // Only a device I/O opened by Initialize is closed; one passed to SetDeviceIo belongs
            // to the caller.
            if (this.ownsDeviceIo && (this.deviceIo != null)) {
                this.deviceIo.Dispose();
                this.deviceIo = null;
            }
            this.disposed = true;
        }
    }
    /// <summary>
    /// Represents a Lucid product information component.
    /// </summary>
    public sealed class LucidProductIdentity : ILucidProductIdentity {
        /// <summary>
        /// Represents the product information instances.
        /// </summary>
        private static readonly Dictionary<string, LucidProductIdentity> Instances = new Dictionary<string, LucidProductIdentity>();
        /// <summary>
        /// The connection identifier as <see cref="string"/>.
        /// </summary>
        private readonly string connectionId;
        /// <summary>
        /// The product type as <see cref="string"/>.
        /// </summary>
        private readonly string productType;
        /// <summary>
        /// The product name as <see cref="string"/>.
        /// </summary>
        private readonly string productName;
        /// <summary>
        /// The vendor identifier as <see cref="string"/>.
        /// </summary>
        private readonly string vendorId;
        /// <summary>
        /// The product identifier as <see cref="string"/>.
        /// </summary>
        private readonly string productId;
        /// <summary>
        /// Represents the call state flag (disposed; <c>true</c> or not disposed; <c>false</c>).
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Reference count.
        /// </summary>
        private int referenceCount;
        /// <summary>
        /// Initializes a new instance of the <see cref="LucidProductIdentity"/> class for the specified identifier and properties.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="productType">The product type.</param>
        /// <param name="productName">The product name.</param>
        /// <param name="vendorId">The vendor identifier.</param>
        /// <param name="productId">The product identifier.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionId"/> argument is null.</exception>
        private LucidProductIdentity(string connectionId, string productType, string productName, string vendorId, string productId) {
            if (connectionId == null) {
                throw new ArgumentNullException("connectionId");
            }
            this.connectionId = connectionId;
            this.productType = productType;
            this.productName = productName;
            this.vendorId = vendorId;
            this.productId = productId;
        }
        /// <summary>
        /// Creates a new Lucid product identity instance for the specified device path and product properties.
        /// </summary>
        /// <param name="connectionId">The device path.</param>
        /// <param name="productType">The product type.</param>
        /// <param name="productName">The product name.</param>
        /// <param name="vendorId">The vendor identifier.</param>
        /// <param name="productId">The product identifier.</param>
        /// <returns>The identity instance as <see cref="ILucidProductIdentity"/>.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionId"/> argument is null.</exception>
        /// <exception cref="SimultaneousResourceHandlingException">The <see cref="CreateInstance"/> method being called simultaneously.</exception>
        public static ILucidProductIdentity CreateInstance(
            string connectionId, 
            string productType, 
            string productName, 
            string vendorId, 
            string productId
            ) {
                                        if (connectionId == null) {
                throw new ArgumentNullException("connectionId");
            }
            // wait until we can enter
            if (!Monitor.TryEnter(Instances, 5000)) {
                // this can happen only if someone is trying to create a new instance
                // within the described synchronization interval
                Tracer<LucidProductIdentity>.WriteInformation(
                    "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            LucidProductIdentity instance;
            try {
                // access synchronized resources
                if (!Instances.TryGetValue(connectionId, out instance)) {
                    // Only the first caller's type, name and ids are stored. Later calls for the
                    // same identifier return that instance and their own property arguments are
                    // ignored.
                    instance = new LucidProductIdentity(connectionId, productType, productName, vendorId, productId);
                    Instances[connectionId] = instance;
                }
                // Each CreateInstance adds one reference, matched by one Release.
                ++instance.referenceCount;
            }
            finally {
                // cease the access of synchronized resources
                Monitor.Exit(Instances);
            }
            return instance;
        }
        /// <summary>
        /// Gets the vendor identifier as <see cref="string"/>.
        /// </summary>
        public string VendorId {
            get {
                return this.vendorId;
            }
        }
        /// <summary>
        /// Gets the product identifier as <see cref="string"/>.
        /// </summary>
        public string ProductId {
            get {
                return this.productId;
            }
        }
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        void IInitializable.Initialize() {
            // the instance does not have to be initialized
        }
        /// <summary>
        /// Releases the instance.
        /// </summary>
        public void Release() {
            if (this.disposed) {
                return;
            }
            ReleaseInstance(this.connectionId);
            // There are no resources to free. The flag only makes later Release calls return
            // early.
            if ((this.referenceCount <= 0)) {
                this.disposed = true;
            }
        }
        /// <summary>
        /// Gets the product name as <see cref="string"/>.
        /// </summary>
        /// <returns>The product name as <see cref="string"/>.</returns>
        public string ProductName() {
            return this.productName;
        }
        /// <summary>
        /// Gets the product type as <see cref="string"/>.
        /// </summary>
        /// <returns>The product type as <see cref="string"/>.</returns>
        public string ProductType() {
            return this.productType;
        }
        /// <summary>
        /// Gets the vendor and product identifier as <see cref="string"/> or empty
        /// string if the instance has no vendor and product identifiers.
        /// </summary>
        /// <returns>The vendor and product identifier as <see cref="string"/> or empty string.</returns>
        public string VipPid() {
            // Both ids must be non-empty. For example, vendorId "1a2b" and productId "3c4d" give
            // "1a2b 3c4d".
            if (!string.IsNullOrEmpty(this.vendorId) && !string.IsNullOrEmpty(this.productId)) {
                return string.Format("{0} {1}", this.VendorId, this.productId);
            }
            return string.Empty;
        }
        /// <summary>
        /// Releases the instance for the specified device path.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="devicePath"/> argument is null.</exception>
        /// <exception cref="SimultaneousResourceHandlingException">The <see cref="CreateInstance"/> method being called simultaneously.</exception>
        private static void ReleaseInstance(string devicePath) {
            if (devicePath == null) {
                throw new ArgumentNullException("devicePath");
            }
            // wait until we can enter
            if (!Monitor.TryEnter(Instances, 5000)) {
                // this can happen only if someone is trying to create a new instance
                // within the described synchronization interval
                Tracer<LucidProductIdentity>.WriteInformation(
                    "The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            try {
                // access synchronized resources
                LucidProductIdentity instance;
                if (!Instances.TryGetValue(devicePath, out instance)) {
                    return; // not an instance
                }
                // The entry is removed at zero, so the next CreateInstance for this identifier
                // builds a new instance with the properties passed at that time.
                --instance.referenceCount;
                if ((instance.referenceCount <= 0)) {
                    Instances.Remove(devicePath);
                }
            }
            finally {
                // cease the access of synchronized resources
                Monitor.Exit(Instances);
            }
        }
    }
    /// <summary>
    /// Represents a Lucid stream connection component.
    /// </summary>
    public sealed class LucidStreamConnection : ILucidStreamConnection {
        /// <summary>
        /// Represents the legacy device description pattern, e.g. the form <c>"&lt;product type&gt; | &lt;product name&gt;"</c>.
        /// </summary>
        private static readonly Regex LegacyDeviceDescriptionPattern = new Regex(@"^\s*(?<ProductType>[^|]+?)\s*\|\s*(?<ProductName>.+?)\s*$", RegexOptions.Compiled);
        /// <summary>
        /// Represents the device description pattern, e.g. the form <c>"&lt;product name&gt; (&lt;product type&gt;)"</c>.
        /// </summary>
        private static readonly Regex DeviceDescriptionPattern = new Regex(@"^\s*(?<ProductName>.+?)\s+\(\s*(?<ProductType>.+?)\s*\)\s*$", RegexOptions.Compiled);
        /// <summary>
        /// Represents the device identification pattern.
        /// </summary>
        private static readonly Regex DeviceIdPattern = new Regex(@"VID_(?<Vid>[0-9A-Za-z]{4})&PID_(?<Pid>[0-9A-Za-z]{4})", ((RegexOptions)(RegexOptions.IgnoreCase | RegexOptions.Compiled)));
        /// <summary>
        /// The connection identifier.
        /// </summary>
        private readonly string connectionId;
        /// <summary>
        /// The product type.
        /// </summary>
        private readonly string productType;
        /// <summary>
        /// The product name.
        /// </summary>
        private readonly string productName;
        /// <summary>
        /// The vendor identifier.
        /// </summary>
        private readonly string vendorId;
        /// <summary>
        /// The product identifier.
        /// </summary>
        private readonly string productId;
        /// <summary>
        /// Available flag (enabled; <c>true</c> or disabled; <c>false</c>).
        /// </summary>
        private bool ownsStream;
        /// <summary>
        /// Represents the call state flag (initialized; <c>true</c> or not initialized; <c>false</c>).
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Represents the call state flag (disposed; <c>true</c> or not disposed; <c>false</c>).
        /// </summary>
        private bool disposed;
        /// <summary>
        /// The generic stream.
        /// </summary>
        private GenericStream stream;
        /// <summary>
        /// Initializes a new instance of the <see cref="LucidStreamConnection"/> class for the specified device.
        /// </summary>
        /// <param name="connectionId">The device path.</param>
        /// <param name="productType">The product type (convertible to <see cref="ProductType"/>).</param>
        /// <param name="productName">The product name (convertible to <see cref="ProductName"/>).</param>
        /// <param name="vendorId">The vendor identifier.</param>
        /// <param name="productId">The product identifier.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionId"/> argument is null.</exception>
        private LucidStreamConnection(string connectionId, string productType, string productName, string vendorId, string productId) {
            if (connectionId == null) {
                throw new ArgumentNullException("connectionId");
            }
            this.connectionId = connectionId;
            this.productType = productType;
            this.productName = productName;
            this.vendorId = vendorId;
            this.productId = productId;
        }
        /// <summary>
        /// Creates a new Lucid connection instance for the specified connection identifier.
        /// </summary>
        /// <param name="connectionId">The device path.</param>
        /// <returns>The connection instance as <see cref="ILucidStreamConnection"/>.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionId"/> argument is null.</exception>
        public static ILucidStreamConnection CreateInstance(string connectionId) {
            // All product fields are empty, so VipPid on an identity created from this connection
            // returns an empty string.
            return new LucidStreamConnection(connectionId,string.Empty,string.Empty,string.Empty,string.Empty);
        }
        /// <summary>
        /// Creates a new Lucid connection instance for the specified device path and product properties.
        /// </summary>
        /// <param name="connectionId">The device path.</param>
        /// <param name="productType">The product type.</param>
        /// <param name="productName">The product name.</param>
        /// <param name="vendorId">The vendor identifier.</param>
        /// <param name="productId">The product identifier.</param>
        /// <returns>The connection instance as <see cref="ILucidStreamConnection"/>.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="connectionId"/> argument is null.</exception>
        public static ILucidStreamConnection CreateInstance(
            string connectionId, 
            string productType, 
            string productName, 
            string vendorId, 
            string productId
            ) {
                                        return new LucidStreamConnection(connectionId, productType, productName, vendorId, productId);
        }
        /// <summary>
        /// Creates a new Lucid connection instance from the specified Lucid device properties.
        /// </summary>
        /// <param name="connectionId">The stream connection identifier.</param>
        /// <param name="device">The Lucid device as a Lucid <see cref="DeviceInfo"/>.</param>
        public static ILucidStreamConnection CreateInstance(string connectionId, DeviceInfo device) {
            // get the device properties from the device description
            string deviceDescription = device.ReadBusReportedDeviceDescription();
            // try to match raw device description
            Match deviceDescriptionMatch = LegacyDeviceDescriptionPattern.Match(deviceDescription);
            // The legacy form is tried first. For example, "TypeA | Name B" gives type "TypeA" and
            // name "Name B", and "Name B (TypeA)" gives the same values through the second
            // pattern.
            if (!deviceDescriptionMatch.Success) {
                // the device description did not match the raw pattern, try the preferred one
                deviceDescriptionMatch = DeviceDescriptionPattern.Match(deviceDescription);
            }
            string productType, productName;
            if (deviceDescriptionMatch.Success) {
                // product information
                productType = deviceDescriptionMatch.Groups["ProductType"].Value;
                productName = deviceDescriptionMatch.Groups["ProductName"].Value;
            }
            else {
                // A description matching neither form gives empty strings, never null.
                productType = string.Empty;
                productName = string.Empty;
            }
            // vendor and product identifiers (VID and PID) - only if present
            string vendorId, productId;
            // VID and PID come from the device instance id here, not from connectionId, which is
            // kept only as the key.
            var deviceIdMatch = DeviceIdPattern.Match(device.InstanceId);
            if (deviceIdMatch.Success) {
                vendorId = deviceIdMatch.Groups["Vid"].Value;
                productId = deviceIdMatch.Groups["Pid"].Value;
            }
            else {
                // Empty rather than null, so VipPid on the product identity returns an empty
                // string.
                vendorId = string.Empty;
                productId = string.Empty;
            }
            return new LucidStreamConnection(connectionId, productType, productName, vendorId, productId);
        }
        /// <summary>
        /// Gets the device path as <see cref="string"/>.
        /// </summary>
        public string ConnectionId {
            get {
                return this.connectionId;
            }
        }
        /// <summary>
        /// Gets the product type as <see cref="string"/>.
        /// </summary>
        public string ProductType {
            get {
                return this.productType;
            }
        }
        /// <summary>
        /// Gets the product name as <see cref="string"/>.
        /// </summary>
        public string ProductName {
            get {
                return this.productName;
            }
        }
        /// <summary>
        /// Gets the generic stream.
        /// </summary>
        public GenericStream Stream {
            get {
                // Initialization is checked first, so a disposed instance that was never
                // initialized reports InvalidOperationException.
                if ((this.initialized == false)) {
                    throw new InvalidOperationException("Instance not initialized.");
                }
                if (this.disposed) {
                    throw new ObjectDisposedException(this.ToString());
                }
                return this.stream;
            }
        }
        /// <summary>
        /// Configures the instance for the specified generic stream.
        /// </summary>
        /// <param name="stream">The stream as <see cref="GenericStream"/>.</param>
        /// <remarks>Must be called before <see cref="Initialize"/>.</remarks>
        public void SetStream(GenericStream stream) {
            if ((object)stream == null) {
                throw new ArgumentNullException("stream");
            }
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // After Initialize the stream is fixed, and later calls are ignored without an error.
            if (this.initialized) {
                return;
            }
            // A stream set here is not owned: ownsStream stays false, so Dispose leaves it to the
            // caller.
            this.stream = stream;
        }
        /// <summary>
        /// Releases the instance, unless this method has been called previously.
        /// </summary>
        public void Dispose() {
            if (this.disposed) {
                return;
            }
            // Only a stream created by Initialize is disposed; one passed to SetStream belongs to
            // the caller.
            if (this.ownsStream && ((object)this.stream != null)) {
                this.stream.Dispose();
                this.stream = null;
            }
            this.disposed = true;
        }
        /// <summary>
        /// Creates a Lucid messaging instance.
        /// </summary>
        /// <returns>The messaging instance as <see cref="ILucidStreamMessaging"/></returns>
        public ILucidStreamMessaging CreateMessaging() {
            // this needs to be called explicitly before creating the messaging
            if (this.initialized == false) {
                throw new InvalidOperationException("Instance not initialized.");
            }
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            // Messaging is shared per connection identifier, so an instance that is already
            // initialized ignores the SetStream below and keeps its earlier stream.
            var messaging = LucidStreamMessaging.CreateInstance(this.connectionId);
            // The messaging does not own this stream. When the connection created it, the
            // connection disposes it, so the connection has to outlive the messaging.
            messaging.SetStream(this.stream);
            // all right, release the messaging when Initialize() fails
            try {
                messaging.Initialize();
            } catch {
                // Release undoes the reference that CreateInstance added, so a failed Initialize
                // leaves the shared count where it was.
                messaging.Release();
                // re-throw the same exception
                throw;
            }
            return messaging;
        }
        /// <summary>
        /// Creates a Lucid product information instance.
        /// </summary>
        /// <returns>The product information as <see cref="ILucidProductIdentity"/>.</returns>
        public ILucidProductIdentity CreateProductIdentity() {
            // this needs to be called explicitly before creating the product identity
            if (this.initialized == false) {
                throw new InvalidOperationException("Instance not initialized.");
            }
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            var productIdentity = LucidProductIdentity.CreateInstance(this.connectionId, this.productType, this.productName, this.vendorId, this.productId);
            // all right, we need to release the product identity when the Initialize() call fails
            try {
                productIdentity.Initialize();
            } catch {
                // Release undoes the reference that CreateInstance added. With
                // LucidProductIdentity, Initialize does nothing.
                productIdentity.Release();
                // re-throw the same exception
                throw;
            }
            return productIdentity;
        }
        #region IMurzimConnection
        /// <summary>
        /// Gets the connection identifier.
        /// </summary>
        /// <returns>The connection identifier as <see cref="string"/>.</returns>
        string IMurzimConnection.GetConnectionId() {
            // The connection identifier is the key for the shared messaging and product identity
            // instances.
            return this.connectionId;
        }
        /// <summary>
        /// Creates a Murzim component compliant messaging object.
        /// </summary>
        /// <returns>The compliant messaging object as <see cref="IMurzimMessaging"/>.</returns>
        IMurzimMessaging IMurzimConnection.CreateMessaging() {
            return this.CreateMessaging();
        }
        /// <summary>
        /// Creates a Murzim component compliant product information object.
        /// </summary>
        /// <returns>The compliant product information object as <see cref="IMurzimProductIdentity"/>.</returns>
        IMurzimProductIdentity IMurzimConnection.CreateProductIdentity() {
            return this.CreateProductIdentity();
        }
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public void Initialize() {
            if (this.disposed) {
                throw new ObjectDisposedException(this.ToString());
            }
            if (this.initialized) {
                return;
            }
            // no stream explicitly configured - this means that we are responsible for
            // creating the stream ourselves
            if ((object)this.stream == null) {
                this.stream = new GenericStream();
                this.ownsStream = true;
            }
            this.initialized = true;
        }
        /// <summary>
        /// Releases the instance.
        /// </summary>
        void IReleasable.Release() {
            // A connection has no reference count, so Release disposes it at once.
            this.Dispose();
        }
        #endregion
    }
    /// <summary>
    /// Represents a synchronized access context.
    /// </summary>
    internal sealed class MessagingMutex : IDisposable {
        /// <summary>
        /// This GUID is appended to every mutex name, so these names stay apart from other named
        /// mutexes built from the same connection identifier.
        /// </summary>
        private static readonly System.Guid MutexGuid = new System.Guid("B5CD487B-B077-4B0F-8315-4DA131871327");

        private readonly Mutex mutex;

        public MessagingMutex(string connectionId) {
            // Every character other than a letter, digit, underscore or hyphen becomes an
            // underscore, because a backslash is not allowed in the name part of a kernel object
            // name. For example, "usb#1\a" becomes "usb_1_a". Different identifiers can map to the
            // same name: "a#b" and "a.b" both give "a_b", and those two then share one lock.
            string mutexId = Regex.Replace(connectionId, @"[^0-9A-Za-z_\-]", "_");
            // The Global\ prefix puts the mutex in the machine-wide namespace, so every process
            // and session using the same connection identifier shares it. If the mutex already
            // exists, it is opened rather than created. With initiallyOwned false, constructing it
            // does not take ownership.
            this.mutex = new Mutex(false, string.Format(@"Global\MurzimMessagingMutex_{0}{1}", mutexId, MutexGuid));
        }

        public bool WaitOne(int millisecondsTimeout) {
            try {
                // Ownership is per thread and reentrant. A thread that waits twice holds the mutex
                // until it has called ReleaseMutex twice.
                return this.mutex.WaitOne(millisecondsTimeout);
            }
            catch (AbandonedMutexException) {
                // treat abandoned mutexes as acquired because they are released automatically
                return true;
            }
        }

        public void ReleaseMutex() {
            // This throws if the calling thread does not own the mutex. So it must follow a
            // successful WaitOne on the same thread, which is why callers pair the two inside one
            // try/finally.
            this.mutex.ReleaseMutex();
        }

        public void Dispose() {
            this.mutex.Dispose();
        }
    }
    /// <summary>
    /// Represents a Lucid connection component.
    /// </summary>
    public interface ILucidConnection : IMurzimConnection, IInitializable, IReleasable, System.IDisposable {
        /// <summary>
        /// Configures the instance for the specified Lucid input-output object.
        /// </summary>
        /// <param name="deviceIo">The Lucid device input-output object as <see cref="UsbDeviceIo"/>.</param>
        void SetDeviceIo(UsbDeviceIo deviceIo);
        /// <summary>
        /// Gets the device path as <see cref="string"/>.
        /// </summary>
        string DevicePath {
            get;
        }
        /// <summary>
        /// Creates a Lucid messaging instance.
        /// </summary>
        /// <returns>The messaging instance as <see cref="ILucidMessaging"/></returns>
        ILucidMessaging CreateMessaging();
        /// <summary>
        /// Creates a Lucid product information instance.
        /// </summary>
        /// <returns>The product information as <see cref="ILucidProductIdentity"/>.</returns>
        ILucidProductIdentity CreateProductIdentity();
    }
    /// <summary>
    /// Represents a Lucid messaging component.
    /// </summary>
    public interface ILucidMessaging : IMurzimMessaging, IReleasable, IInitializable, System.IDisposable {
        /// <summary>
        /// Configures the instance for the specified Lucid input-output object.
        /// </summary>
        /// <param name="deviceIo">The Lucid device input-output object as <see cref="UsbDeviceIo"/>.</param>
        void SetDeviceIo(UsbDeviceIo deviceIo);
    }
}
