using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Nokia.Lucid.DeviceInformation;
using Nokia.WindowsPhone8.Definitions.OperatingMode;

namespace Nokia.Antares.Wp8.Connectivity
{
    /// <summary>
    /// A Windows Phone 8 phone on USB, known by its port id: the instance of its USB device, which stays while the
    /// phone changes mode. Its mode and interfaces are read from the bus each time they are asked for.
    /// </summary>
    public sealed class ConnectedDevice
    {
        /// <summary>
        /// The USB interface of the Murzim components: NCSd in normal mode, the label in test mode, the UEFI applications in flash mode.
        /// </summary>
        private const string MurzimInterface = "02";

        /// <summary>
        /// The USB interface of the Chi (ISI) components in test mode.
        /// </summary>
        private const string ChiInterface = "05";

        /// <summary>
        /// A device instance id, e.g. <c>USB\VID_0421&amp;PID_0661&amp;MI_04\6&amp;1A2B3C4D&amp;0&amp;0004</c>: the interface number and the port id.
        /// </summary>
        private static readonly Regex InstanceIdPattern = new Regex(@"^USB\\VID_\w{4}&PID_\w{4}&MI_(?<Interface>\w{2})\\(?<PortId>.+)&\w{4}$", RegexOptions.IgnoreCase);

        /// <summary>
        /// A bus-reported description, "RM-914 | Lumia 520" or "Lumia 520 (RM-914)".
        /// </summary>
        private static readonly Regex[] DescriptionPatterns =
        {
            new Regex(@"^\s*(?<Type>[^|]+?)\s*\|\s*(?<Name>.+?)\s*$"),
            new Regex(@"^\s*(?<Name>.+?)\s+\(\s*(?<Type>.+?)\s*\)\s*$")
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedDevice"/> class.
        /// </summary>
        /// <param name="portId">The port id.</param>
        /// <param name="description">The bus-reported description.</param>
        internal ConnectedDevice(string portId, string description)
        {
            // The port id arrives upper-cased from ReadPresentInterfaces, which keys the lookup
            // that Interfaces() searches.
            this.PortId = portId;
            // A null description is read as empty, and an empty string matches neither pattern.
            // The patterns are tried in order and the first success wins, so a text with a "|" is
            // split as "type | name". For example, "Lumia 520 (RM-914)" gives Type "RM-914" and
            // Name "Lumia 520".
            var match = DescriptionPatterns.Select(p => p.Match(description ?? string.Empty)).FirstOrDefault(m => m.Success);
            // When nothing matches, both names are empty rather than null.
            this.TypeDesignator = match == null ? string.Empty : match.Groups["Type"].Value;
            this.SalesName = match == null ? string.Empty : match.Groups["Name"].Value;
        }

        /// <summary>
        /// Gets the port id, e.g. "6&amp;1A2B3C4D&amp;0".
        /// </summary>
        public string PortId { get; private set; }

        /// <summary>
        /// Gets the type designator, e.g. "RM-914".
        /// </summary>
        public string TypeDesignator { get; private set; }

        /// <summary>
        /// Gets the sales name, e.g. "Lumia 520".
        /// </summary>
        public string SalesName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the phone shows any USB interface.
        /// </summary>
        public bool IsDeviceConnected
        {
            // Reads the bus on every call. A port id with no present interfaces gives an empty
            // sequence from the lookup, not an exception.
            get { return this.Interfaces().Any(); }
        }

        /// <summary>
        /// Gets a value indicating whether the phone is in a mode that its USB ids tell (normal, test or UEFI).
        /// </summary>
        public bool DeviceReady
        {
            get { return this.Mode != WindowsPhone8ProductOperatingMode.Undefined; }
        }

        /// <summary>
        /// Gets the mode that the USB vendor and product ids tell.
        /// </summary>
        public WindowsPhone8ProductOperatingMode Mode
        {
            get
            {
                // Only the first interface's ids decide the mode. With no interfaces the result is
                // Undefined, which also makes DeviceReady false.
                return this.Interfaces().Select(i => WindowsPhone8ProductOperatingModeConverter.MapVidAndPid(i.InstanceId.ToUpperInvariant()))
                    .DefaultIfEmpty(WindowsPhone8ProductOperatingMode.Undefined).First();
            }
        }

        /// <summary>
        /// Gets the device path of the Murzim interface (NCSd, UEFI applications), or null.
        /// </summary>
        public string DevicePath
        {
            // DevicePath and LabelInterfacePath both look up interface "02". The meaning depends
            // on the mode the phone is in.
            get { return this.InterfacePath(MurzimInterface); }
        }

        /// <summary>
        /// Gets the device path of the label interface, or null.
        /// </summary>
        public string LabelInterfacePath
        {
            get { return this.InterfacePath(MurzimInterface); }
        }

        /// <summary>
        /// Gets the device path of the Chi interface, or null.
        /// </summary>
        public string ChiInterfacePath
        {
            get { return this.InterfacePath(ChiInterface); }
        }

        /// <summary>
        /// Reads the USB interfaces present on the bus, by port id.
        /// </summary>
        /// <returns>The interfaces of each port id.</returns>
        internal static ILookup<string, DeviceInfo> ReadPresentInterfaces()
        {
            // Devices whose instance id does not fit the pattern are dropped. The trailing "&" and
            // four characters are cut off, so every interface of one phone shares a port id. For
            // example, "...MI_04\6&1A2B3C4D&0&0004" goes under "6&1A2B3C4D&0".
            return new DeviceInfoSet().EnumeratePresentDevices()
                .Select(device => new { Device = device, Match = InstanceIdPattern.Match(device.InstanceId) })
                .Where(d => d.Match.Success)
                .ToLookup(d => d.Match.Groups["PortId"].Value.ToUpperInvariant(), d => d.Device);
        }

        /// <summary>
        /// Reads the phone's USB interfaces present on the bus.
        /// </summary>
        /// <returns>The interfaces.</returns>
        private IEnumerable<DeviceInfo> Interfaces()
        {
            // Enumerates every present device again on each call. Nothing is cached.
            return ReadPresentInterfaces()[this.PortId];
        }

        /// <summary>
        /// Gives the device path of one of the phone's interfaces.
        /// </summary>
        /// <param name="number">The interface number, e.g. "02".</param>
        /// <returns>The device path, or null when the phone does not show it.</returns>
        private string InterfacePath(string number)
        {
            // Every interface here already matched the pattern, so the Interface group is set. The
            // first interface with that number gives the path.
            return this.Interfaces().Where(i => InstanceIdPattern.Match(i.InstanceId).Groups["Interface"].Value == number).Select(i => i.Path).FirstOrDefault();
        }
    }
}
