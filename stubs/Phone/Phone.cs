// Stand-in for the phone, a device that is not here. It shows the USB interfaces a real WP8 phone shows (device paths
// with vid/pid/mi_xx, the bus-reported description such as "RM-914 | Lumia 520") for its current mode, records every
// message sent to it and answers each with the next reply from the list its caller gave; with none left it stays
// silent, so the caller's own timeout fires. Tests set it up in code; Phone.Load reads it from a file (README: format).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace StandIn
{
    /// <summary>
    /// A phone on USB (stand-in).
    /// </summary>
    public sealed class Phone
    {
        /// <summary>
        /// The phones that are plugged in.
        /// </summary>
        private static readonly List<Phone> Plugged = new List<Phone>();

        /// <summary>
        /// The USB product id of each mode (vendor 0421).
        /// </summary>
        private static readonly Dictionary<string, string> ProductIds = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Normal", "0661" }, { "Test", "0660" }, { "Uefi", "066E" }, { "Emergency", "9008" }
        };

        /// <summary>
        /// The mode to change to once a reply is given, by reply (see <see cref="ReplyThenSetMode"/>).
        /// </summary>
        private readonly Dictionary<byte[], string> modeAfterReply = new Dictionary<byte[], string>();

        /// <summary>
        /// The message to send on its own once a reply is given, by reply (a phone file's "send" line).
        /// </summary>
        private readonly Dictionary<byte[], byte[]> sendAfterReply = new Dictionary<byte[], byte[]>();

        /// <summary>
        /// The USB vendor id of the emergency download mode (Qualcomm HS-USB QDLoader 9008); the other modes show Nokia's, 0421.
        /// </summary>
        private const string EmergencyVendorId = "05C6";

        /// <summary>
        /// Initializes a new instance of the <see cref="Phone"/> class; it is not plugged in yet.
        /// </summary>
        /// <param name="description">The bus-reported description, e.g. "RM-914 | Lumia 520".</param>
        /// <param name="mode">The mode: Normal, Test, Uefi or Emergency (USB product id 0661, 0660, 066E; 9008 of vendor 05C6).</param>
        /// <param name="serial">The instance part of its device paths, unique per phone.</param>
        /// <param name="interfaces">Its USB interface numbers (mi_xx), e.g. 2 (NCSD), 4 (JSON), 5 (ISI), 6 (DIAG).</param>
        public Phone(string description, string mode, string serial, params int[] interfaces)
        {
            this.Description = description;
            this.Serial = serial;
            this.Interfaces = interfaces;
            this.Replies = new List<byte[]>();
            this.Received = new List<byte[]>();
            this.SetMode(mode);
        }

        /// <summary>
        /// Raised when a phone's interfaces come (true) or go (false).
        /// </summary>
        public static event Action<Phone, bool> PlugChanged;

        /// <summary>
        /// Raised with each message that the phone sends on its own (device path, message).
        /// </summary>
        public event Action<string, byte[]> Sent;

        /// <summary>
        /// Gets the phones that are plugged in.
        /// </summary>
        public static IList<Phone> Present
        {
            get { lock (Plugged) { return Plugged.ToList(); } }
        }

        /// <summary>
        /// Gets the bus-reported device description.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the current mode (Normal, Test, Uefi or Emergency).
        /// </summary>
        public string Mode { get; private set; }

        /// <summary>
        /// Gets the instance part of the device paths.
        /// </summary>
        public string Serial { get; private set; }

        /// <summary>
        /// Gets the USB interface numbers.
        /// </summary>
        public int[] Interfaces { get; private set; }

        /// <summary>
        /// Gets the replies still to give, in order (the caller adds them).
        /// </summary>
        public List<byte[]> Replies { get; private set; }

        /// <summary>
        /// Gets every message sent to the phone, in order.
        /// </summary>
        public List<byte[]> Received { get; private set; }

        /// <summary>
        /// Gets the device paths of its USB interfaces, e.g. <c>\\?\usb#vid_0421&amp;pid_0661&amp;mi_04#serial&amp;0004#{guid}</c>.
        /// </summary>
        public IEnumerable<string> DevicePaths
        {
            get { return this.Interfaces.Select(mi => string.Format(CultureInfo.InvariantCulture, @"\\?\usb#vid_{3}&pid_{0}&mi_{1:00}#{2}&{1:0000}#{{0fd3b15c-d457-45d8-a779-c2b2c9f9d0fd}}", this.ProductId.ToLowerInvariant(), mi, this.Serial, this.VendorId.ToLowerInvariant())); }
        }

        /// <summary>
        /// Gets the USB vendor id of the current mode.
        /// </summary>
        public string VendorId
        {
            get { return string.Equals(this.Mode, "Emergency", StringComparison.OrdinalIgnoreCase) ? EmergencyVendorId : "0421"; }
        }

        /// <summary>
        /// Gets the USB product id of the current mode.
        /// </summary>
        public string ProductId
        {
            get { return ProductIds[this.Mode]; }
        }

        /// <summary>
        /// Finds the plugged-in phone that shows the device path.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <returns>The phone, or null.</returns>
        public static Phone Find(string devicePath)
        {
            return Present.FirstOrDefault(p => p.DevicePaths.Contains(devicePath, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads a phone from a file and plugs it in. One setting a line, "name value": description, mode, serial,
        /// interfaces (numbers), then any number of reply (hexadecimal bytes) and text (a reply as ASCII text) lines,
        /// each optionally followed by a "then mode" line (the phone changes to that mode once it gave the reply) and a
        /// "send" line (hexadecimal bytes: the phone sends that message on its own once it gave the reply, on the same
        /// interface); '#' starts a comment line.
        /// </summary>
        /// <param name="path">The file.</param>
        /// <returns>The phone.</returns>
        public static Phone Load(string path)
        {
            var settings = File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#", StringComparison.Ordinal))
                .Select(l => l.Split(new[] { ' ' }, 2)).Select(w => new KeyValuePair<string, string>(w[0].ToLowerInvariant(), w.Length > 1 ? w[1].Trim() : string.Empty)).ToList();
            Func<string, string, string> get = (name, defaultValue) => settings.Where(s => s.Key == name).Select(s => s.Value).DefaultIfEmpty(defaultValue).First();
            var phone = new Phone(
                get("description", "RM-914 | Lumia 520"),
                get("mode", "Normal"),
                get("serial", "6&1a2b3c4d&0"),
                get("interfaces", "2 4 5 6").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray());
            foreach (var setting in settings.Where(s => s.Key == "reply" || s.Key == "text" || s.Key == "then" || s.Key == "send"))
            {
                if (setting.Key == "then")
                {
                    phone.ReplyThenSetMode(phone.Replies.Last(), setting.Value);
                    continue;
                }

                var hex = setting.Value.Replace(" ", string.Empty);
                var bytes = setting.Key == "text"
                    ? System.Text.Encoding.ASCII.GetBytes(setting.Value)
                    : Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
                if (setting.Key == "send")
                {
                    phone.sendAfterReply[phone.Replies.Last()] = bytes;
                    continue;
                }

                phone.Replies.Add(bytes);
            }

            phone.PlugIn();
            return phone;
        }

        /// <summary>
        /// Plugs the phone in: its interfaces appear.
        /// </summary>
        public void PlugIn()
        {
            lock (Plugged)
            {
                if (Plugged.Contains(this))
                {
                    return;
                }

                Plugged.Add(this);
            }

            this.RaisePlugChanged(true);
        }

        /// <summary>
        /// Unplugs the phone: its interfaces go.
        /// </summary>
        public void Unplug()
        {
            lock (Plugged)
            {
                if (!Plugged.Remove(this))
                {
                    return;
                }
            }

            this.RaisePlugChanged(false);
        }

        /// <summary>
        /// Changes the mode, as a phone that reboots into it: the interfaces of the old mode go and the new ones come.
        /// </summary>
        /// <param name="mode">The mode: Normal, Test, Uefi or Emergency.</param>
        public void SetMode(string mode)
        {
            if (!ProductIds.ContainsKey(mode))
            {
                throw new ArgumentException("Unknown phone mode: " + mode, "mode");
            }

            var plugged = Present.Contains(this);
            // The old interfaces go and the new ones come at once here, while a real phone takes
            // some time to reboot before its new interfaces appear.
            this.Unplug();
            this.Mode = mode;
            if (plugged)
            {
                this.PlugIn();
            }
        }

        /// <summary>
        /// Takes a message sent to one of its interfaces: records it and gives the next reply.
        /// </summary>
        /// <param name="devicePath">The interface it came on.</param>
        /// <param name="message">The message.</param>
        /// <returns>The reply, or null when no reply is left (the phone stays silent).</returns>
        /// <exception cref="IOException">The phone does not show that interface (any more).</exception>
        public byte[] Answer(string devicePath, byte[] message)
        {
            if (Find(devicePath) != this)
            {
                throw new IOException("The device is not connected: " + devicePath);
            }

            byte[] reply;
            string mode;
            lock (this.Replies)
            {
                this.Received.Add(message);
                if (this.Replies.Count == 0)
                {
                    return null;
                }

                reply = this.Replies[0];
                this.Replies.RemoveAt(0);
                byte[] own;
                if (this.sendAfterReply.TryGetValue(reply, out own))
                {
                    this.sendAfterReply.Remove(reply);
                    // Sent a moment later, so that it follows the reply to the caller.
                    ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(50); this.Send(devicePath, own); });
                }

                if (!this.modeAfterReply.TryGetValue(reply, out mode))
                {
                    return reply;
                }

                this.modeAfterReply.Remove(reply);
            }

            this.SetMode(mode);
            return reply;
        }

        /// <summary>
        /// Takes a message that wants no answer (a reboot request, image data): records it without giving a reply.
        /// </summary>
        /// <param name="devicePath">The interface it came on.</param>
        /// <param name="message">The message.</param>
        /// <exception cref="IOException">The phone does not show that interface (any more).</exception>
        public void Take(string devicePath, byte[] message)
        {
            if (Find(devicePath) != this)
            {
                throw new IOException("The device is not connected: " + devicePath);
            }

            lock (this.Replies)
            {
                this.Received.Add(message);
            }
        }

        /// <summary>
        /// Adds a reply after which the phone changes mode, as a phone that acknowledges a mode change request and reboots.
        /// </summary>
        /// <param name="reply">The reply (added to <see cref="Replies"/> unless it is there).</param>
        /// <param name="mode">The mode to change to once the reply is given.</param>
        public void ReplyThenSetMode(byte[] reply, string mode)
        {
            if (!ProductIds.ContainsKey(mode))
            {
                throw new ArgumentException("Unknown phone mode: " + mode, "mode");
            }

            lock (this.Replies)
            {
                if (!this.Replies.Contains(reply))
                {
                    this.Replies.Add(reply);
                }

                this.modeAfterReply[reply] = mode;
            }
        }

        /// <summary>
        /// Sends a message of the phone's own on one of its interfaces, as a phone sends the results of a test it ran.
        /// </summary>
        /// <param name="devicePath">The interface's device path.</param>
        /// <param name="message">The message.</param>
        public void Send(string devicePath, byte[] message)
        {
            var handler = this.Sent;
            if (handler != null)
            {
                handler(devicePath, message);
            }
        }

        /// <summary>
        /// Raises <see cref="PlugChanged"/>.
        /// </summary>
        /// <param name="plugged">Whether the interfaces came.</param>
        private void RaisePlugChanged(bool plugged)
        {
            var handler = PlugChanged;
            if (handler != null)
            {
                handler(this, plugged);
            }
        }
    }
}
