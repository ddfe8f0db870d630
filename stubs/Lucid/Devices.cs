// Stand-in for Lucid's device detection and device information (Nokia.Lucid.DeviceDetection,
// Nokia.Lucid.DeviceInformation), which are not here: they list and watch the USB interfaces of the stand-in phones.
using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Lucid.DeviceInformation;
using StandIn;

namespace Nokia.Lucid.DeviceInformation
{
    /// <summary>
    /// The kind of a device.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// A USB interface of a phone that messages go through.
        /// </summary>
        Port
    }

    /// <summary>
    /// The state of a device.
    /// </summary>
    public enum DeviceStatus
    {
        /// <summary>
        /// Not known: the device is gone.
        /// </summary>
        Unknown,

        /// <summary>
        /// The device is present.
        /// </summary>
        Present
    }

    /// <summary>
    /// The devices of the machine.
    /// </summary>
    public class DeviceInfoSet
    {
        /// <summary>
        /// Lists the devices present: every USB interface of every phone plugged in.
        /// </summary>
        /// <returns>The devices.</returns>
        public IEnumerable<DeviceInfo> EnumeratePresentDevices()
        {
            return Phone.Present.SelectMany(phone => phone.DevicePaths.Select(path => new DeviceInfo(phone, path))).ToList();
        }
    }

    /// <summary>
    /// A device: one USB interface of a phone.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// The phone that shows the interface.
        /// </summary>
        private readonly Phone phone;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfo"/> class.
        /// </summary>
        /// <param name="phone">The phone.</param>
        /// <param name="path">The interface's device path.</param>
        internal DeviceInfo(Phone phone, string path)
        {
            this.phone = phone;
            this.Path = path;
        }

        /// <summary>
        /// Gets the device path, e.g. <c>\\?\usb#vid_0421&amp;pid_0661&amp;mi_04#6&amp;1a2b3c4d&amp;0&amp;0004#{guid}</c>.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Gets the device instance id, e.g. <c>USB\VID_0421&amp;PID_0661&amp;MI_04\6&amp;1A2B3C4D&amp;0&amp;0004</c>.
        /// </summary>
        public string InstanceId
        {
            get { return ("USB\\" + this.Part(1) + "\\" + this.Part(2)).ToUpperInvariant(); }
        }

        /// <summary>
        /// Gets the kind of device.
        /// </summary>
        public DeviceType DeviceType
        {
            get { return DeviceType.Port; }
        }

        /// <summary>
        /// Reads whether the device is still present.
        /// </summary>
        /// <returns>The state.</returns>
        public DeviceStatus ReadStatus()
        {
            return Phone.Find(this.Path) == this.phone ? DeviceStatus.Present : DeviceStatus.Unknown;
        }

        /// <summary>
        /// Reads the hardware id that the driver matched, e.g. <c>usb\vid_0421&amp;pid_0661&amp;mi_04</c>.
        /// </summary>
        /// <returns>The id.</returns>
        public string ReadMatchingDeviceId()
        {
            return ("usb\\" + this.Part(1)).ToLowerInvariant();
        }

        /// <summary>
        /// Reads the description that the device reports on the bus, e.g. "RM-914 | Lumia 520".
        /// </summary>
        /// <returns>The description.</returns>
        public string ReadBusReportedDeviceDescription()
        {
            return this.phone.Description;
        }

        /// <summary>
        /// Gives a '#'-separated part of the device path.
        /// </summary>
        /// <param name="index">The part's index.</param>
        /// <returns>The part.</returns>
        private string Part(int index)
        {
            return this.Path.Split('#')[index];
        }
    }
}

namespace Nokia.Lucid.DeviceDetection
{
    /// <summary>
    /// What happened to a device.
    /// </summary>
    public enum DeviceChangeAction
    {
        /// <summary>
        /// The device came.
        /// </summary>
        Arrival,

        /// <summary>
        /// The device went.
        /// </summary>
        Removal
    }

    /// <summary>
    /// A device came or went.
    /// </summary>
    public class DeviceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceChangedEventArgs"/> class.
        /// </summary>
        /// <param name="path">The device path.</param>
        /// <param name="action">What happened.</param>
        public DeviceChangedEventArgs(string path, DeviceChangeAction action)
        {
            this.Path = path;
            this.Action = action;
            this.DeviceType = DeviceType.Port;
        }

        /// <summary>
        /// Gets the device path.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Gets what happened.
        /// </summary>
        public DeviceChangeAction Action { get; private set; }

        /// <summary>
        /// Gets the kind of device.
        /// </summary>
        public DeviceType DeviceType { get; private set; }
    }

    /// <summary>
    /// Tells when devices come and go, while anyone listens.
    /// </summary>
    public class DeviceWatcher
    {
        /// <summary>
        /// The listeners.
        /// </summary>
        private EventHandler<DeviceChangedEventArgs> deviceChanged;

        /// <summary>
        /// Raised for each device that comes or goes.
        /// </summary>
        public event EventHandler<DeviceChangedEventArgs> DeviceChanged
        {
            add
            {
                lock (this)
                {
                    if (this.deviceChanged == null)
                    {
                        Phone.PlugChanged += this.OnPlugChanged;
                    }

                    this.deviceChanged += value;
                }
            }

            remove
            {
                lock (this)
                {
                    this.deviceChanged -= value;
                    if (this.deviceChanged == null)
                    {
                        Phone.PlugChanged -= this.OnPlugChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Tells the listeners about each interface of a phone that came or went.
        /// </summary>
        /// <param name="phone">The phone.</param>
        /// <param name="plugged">Whether it came.</param>
        private void OnPlugChanged(Phone phone, bool plugged)
        {
            var handler = this.deviceChanged;
            foreach (var path in handler == null ? new string[0] : phone.DevicePaths)
            {
                handler(this, new DeviceChangedEventArgs(path, plugged ? DeviceChangeAction.Arrival : DeviceChangeAction.Removal));
            }
        }
    }
}
