using System;
using System.Threading;
using Nokia.Antares.Wp8.Connectivity.EventArgs;
using Nokia.Antares.Wp8.Connectivity.Exceptions;
using Nokia.WindowsPhone8.Definitions.OperatingMode;

namespace Nokia.Antares.Wp8.Connectivity
{
    /// <summary>
    /// The phone that the actions work with: its selection, the lock that one component at a time holds on it,
    /// the suppression of its change events during a mode switch, and which components its mode allows now.
    /// </summary>
    public sealed class SelectedConnection
    {
        /// <summary>
        /// The selected phone, or null.
        /// </summary>
        private ConnectedDevice connectedDevice;

        /// <summary>
        /// How many callers suppress the change events.
        /// </summary>
        private int suppressCount;

        /// <summary>
        /// 1 while a component uses the phone.
        /// </summary>
        private int inUse;

        /// <summary>
        /// Occurs when the selection is set, unless events are suppressed.
        /// </summary>
        public event EventHandler<SelectedConnectionEventArgs> ConnectionChanged;

        /// <summary>
        /// Gets the port id of the selected phone, or null.
        /// </summary>
        public string Connection
        {
            get
            {
                // Read into a local once, so the null check and PortId use the same object.
                var device = this.connectedDevice;
                return device == null ? null : device.PortId;
            }
        }

        /// <summary>
        /// Gets or sets the selected phone (null releases it). Setting it tells <see cref="ConnectionChanged"/>, even
        /// for the same phone.
        /// </summary>
        /// <exception cref="InvalidOperationException">A component uses the phone.</exception>
        public ConnectedDevice ConnectedDevice
        {
            get
            {
                return this.connectedDevice;
            }

            set
            {
                // Reselecting is refused while Lock holds the phone, so a component never loses
                // its phone mid-use.
                if (this.inUse != 0)
                {
                    throw new InvalidOperationException("Connection selection is blocked.");
                }

                // The field is stored even while events are suppressed. Only the notification is
                // skipped, and it is not replayed on resume.
                this.connectedDevice = value;
                var handler = this.ConnectionChanged;
                if (this.suppressCount == 0 && handler != null)
                {
                    handler(this, new SelectedConnectionEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the phone is in test mode with its Chi interface.
        /// </summary>
        /// <exception cref="DeviceNotConnectedException">The selected phone is not on USB.</exception>
        /// <exception cref="DeviceNotReadyException">The selected phone's mode is not known.</exception>
        public bool ChiTestIsReady
        {
            // Returns false with no selection. It throws when a phone is selected but unplugged or
            // in an unknown mode.
            get { return this.IsReady(WindowsPhone8ProductOperatingMode.Test, d => d.ChiInterfacePath); }
        }

        /// <summary>
        /// Gets a value indicating whether the phone is in test mode with its Chi and label interfaces.
        /// </summary>
        public bool MurzimLabelIsReady
        {
            // The Chi check runs first and may throw. Both checks require test mode.
            get { return this.ChiTestIsReady && this.IsReady(WindowsPhone8ProductOperatingMode.Test, d => d.LabelInterfacePath); }
        }

        /// <summary>
        /// Gets a value indicating whether the phone is in normal mode with its NCSd interface.
        /// </summary>
        public bool MurzimNcsdIsReady
        {
            get { return this.IsReady(WindowsPhone8ProductOperatingMode.Normal, d => d.DevicePath); }
        }

        /// <summary>
        /// Gets a value indicating whether the phone is in UEFI (flash) mode with its Murzim interface.
        /// </summary>
        public bool MurzimUefiIsReady
        {
            get { return this.IsReady(WindowsPhone8ProductOperatingMode.Uefi, d => d.DevicePath); }
        }

        /// <summary>
        /// Takes the phone for one component.
        /// </summary>
        /// <exception cref="InvalidOperationException">Another component uses it.</exception>
        public void Lock()
        {
            // The atomic compare lets exactly one of several racing callers change 0 to 1. The
            // others throw.
            if (Interlocked.CompareExchange(ref this.inUse, 1, 0) != 0)
            {
                throw new InvalidOperationException("The connection is in use.");
            }
        }

        /// <summary>
        /// Gives the phone back.
        /// </summary>
        public void Release()
        {
            // Lets the next Lock and the selection setter succeed.
            this.inUse = 0;
        }

        /// <summary>
        /// Suppresses <see cref="ConnectionChanged"/> until as many <see cref="ResumeEvents"/> calls.
        /// </summary>
        public void SuppressEvents()
        {
            Interlocked.Increment(ref this.suppressCount);
        }

        /// <summary>
        /// Ends one <see cref="SuppressEvents"/>.
        /// </summary>
        public void ResumeEvents()
        {
            // Keeps the count from going below zero. A ResumeEvents without a matching
            // SuppressEvents leaves it at 0.
            if (Interlocked.Decrement(ref this.suppressCount) < 0)
            {
                Interlocked.Increment(ref this.suppressCount);
            }
        }

        /// <summary>
        /// Tells whether the selected phone is in a mode and shows an interface.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <param name="interfacePath">Gives the interface's path.</param>
        /// <returns>False when no phone is selected.</returns>
        private bool IsReady(WindowsPhone8ProductOperatingMode mode, Func<ConnectedDevice, string> interfacePath)
        {
            var device = this.connectedDevice;
            if (device == null)
            {
                return false;
            }

            // Both checks below read the bus, so the phone can change between them.
            if (!device.IsDeviceConnected)
            {
                throw new DeviceNotConnectedException();
            }

            if (!device.DeviceReady)
            {
                throw new DeviceNotReadyException();
            }

            // The mode and the interface path are each read from the bus separately.
            return device.Mode == mode && interfacePath(device) != null;
        }
    }
}
