using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Antares.Wp8.Connectivity.EventArgs;
using Nokia.Lucid.DeviceDetection;

namespace Nokia.Antares.Wp8.Connectivity
{
    /// <summary>
    /// Discovers the phones on USB: watches their interfaces come and go and tells when a phone connects, changes
    /// readiness (a mode its USB ids tell) or disconnects.
    /// </summary>
    public sealed class Wp8Connectivity
    {
        /// <summary>
        /// The watcher of the USB interfaces.
        /// </summary>
        private readonly DeviceWatcher deviceWatcher = new DeviceWatcher();

        /// <summary>
        /// The connected phones and whether each was ready, by port id.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<ConnectedDevice, bool>> devices = new Dictionary<string, KeyValuePair<ConnectedDevice, bool>>();

        /// <summary>
        /// Occurs when a phone connects.
        /// </summary>
        public event EventHandler<DeviceConnectedEventArgs> DeviceConnected;

        /// <summary>
        /// Occurs when a connected phone becomes ready or not ready.
        /// </summary>
        public event EventHandler<DeviceReadyChangedEventArgs> DeviceReadyChanged;

        /// <summary>
        /// Occurs when a phone disconnects.
        /// </summary>
        public event EventHandler<DeviceConnectedEventArgs> DeviceDisconnected;

        /// <summary>
        /// Starts watching; the phones already connected are told at once.
        /// </summary>
        public void Start()
        {
            // Subscribes before the first Update, so an interface change during that scan still
            // starts another Update.
            this.deviceWatcher.DeviceChanged += this.HandleDeviceChanged;
            this.Update();
        }

        /// <summary>
        /// Stops watching.
        /// </summary>
        public void Stop()
        {
            this.deviceWatcher.DeviceChanged -= this.HandleDeviceChanged;
        }

        /// <summary>
        /// Gets the connected phones.
        /// </summary>
        /// <returns>The phones.</returns>
        public IEnumerable<ConnectedDevice> GetAllConnectedDevices()
        {
            lock (this.devices)
            {
                // Returns a copy taken under the lock, so the caller can enumerate it while Update
                // changes the dictionary.
                return this.devices.Values.Select(d => d.Key).ToList();
            }
        }

        /// <summary>
        /// Updates the phones when an interface comes or goes.
        /// </summary>
        /// <param name="sender">The watcher.</param>
        /// <param name="e">The interface.</param>
        private void HandleDeviceChanged(object sender, DeviceChangedEventArgs e)
        {
            this.Update();
        }

        /// <summary>
        /// Compares the interfaces on the bus with the phones known and tells the changes.
        /// </summary>
        private void Update()
        {
            var changes = new List<Action>();
            // The bus is read outside the lock, and then the result is compared under it.
            var present = ConnectedDevice.ReadPresentInterfaces();
            lock (this.devices)
            {
                // ToList copies the gone keys first, because removing from the dictionary while
                // enumerating its keys would throw.
                foreach (var gone in this.devices.Keys.Where(portId => !present.Contains(portId)).ToList())
                {
                    var device = this.devices[gone].Key;
                    this.devices.Remove(gone);
                    changes.Add(() => Raise(this.DeviceDisconnected, new DeviceConnectedEventArgs(device)));
                }

                foreach (var port in present)
                {
                    KeyValuePair<ConnectedDevice, bool> known;
                    if (!this.devices.TryGetValue(port.Key, out known))
                    {
                        // The description comes from the port's first interface. The readiness
                        // stored here is the baseline, so a new phone raises only DeviceConnected,
                        // never DeviceReadyChanged.
                        var device = new ConnectedDevice(port.Key, port.First().ReadBusReportedDeviceDescription());
                        this.devices[port.Key] = new KeyValuePair<ConnectedDevice, bool>(device, device.DeviceReady);
                        changes.Add(() => Raise(this.DeviceConnected, new DeviceConnectedEventArgs(device)));
                    }
                    else if (known.Key.DeviceReady != known.Value)
                    {
                        // The stored flag differed from the current one, so negating it records
                        // the current readiness.
                        this.devices[port.Key] = new KeyValuePair<ConnectedDevice, bool>(known.Key, !known.Value);
                        changes.Add(() => Raise(this.DeviceReadyChanged, new DeviceReadyChangedEventArgs(known.Key)));
                    }
                }
            }

            // The events are raised after the lock is released, so handlers do not block other
            // Update or GetAllConnectedDevices calls. Disconnections come before connections and
            // readiness changes.
            changes.ForEach(change => change());
        }

        /// <summary>
        /// Raises an event.
        /// </summary>
        /// <typeparam name="T">The event data type.</typeparam>
        /// <param name="handler">The event's handlers.</param>
        /// <param name="e">The event data.</param>
        private void Raise<T>(EventHandler<T> handler, T e)
            where T : System.EventArgs
        {
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
