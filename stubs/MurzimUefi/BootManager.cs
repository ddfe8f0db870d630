// Stand-in for the Murzim UEFI boot manager component (Nokia.Murzim.Uefi.BootManager), which is not here: reboots of
// a phone in UEFI mode and its boot manager information, over a Murzim connection to the stand-in phone (requests
// and answers as MurzimApp.cs describes).
using System;
using Nokia.Murzim.Connectivity;
using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.Murzim.Uefi.BootManager
{
    /// <summary>
    /// What the boot manager tells about itself and the flash application.
    /// </summary>
    public sealed class BootManagerInfoQuery
    {
        /// <summary>
        /// Gets the UEFI application that runs.
        /// </summary>
        public WindowsPhone8UefiApp UefiApp { get; internal set; }

        /// <summary>
        /// Gets the size of one transfer block in bytes.
        /// </summary>
        public uint BlockTransferSize { get; internal set; }

        /// <summary>
        /// Gets the flash application's version.
        /// </summary>
        public Version FlashAppApplicationVersion { get; internal set; }

        /// <summary>
        /// Gets the flash application's protocol version.
        /// </summary>
        public Version FlashAppProtocolVersion { get; internal set; }

        /// <summary>
        /// Gets the boot manager's version.
        /// </summary>
        public Version BootManagerApplicationVersion { get; internal set; }

        /// <summary>
        /// Gets the boot manager's protocol version.
        /// </summary>
        public Version BootManagerProtocolVersion { get; internal set; }
    }

    /// <summary>
    /// The boot manager of a phone in UEFI mode.
    /// </summary>
    public interface IMurzimBootManager : IInitializable, IReleasable
    {
        /// <summary>
        /// Disables the UEFI timeouts, so that the phone stays in the UEFI applications.
        /// </summary>
        void DisableTimeouts();

        /// <summary>
        /// Reboots the phone to its main OS (normal mode).
        /// </summary>
        void Reboot();

        /// <summary>
        /// Reboots the phone to the flash application.
        /// </summary>
        void RebootToFlashApp();

        /// <summary>
        /// Reboots the phone to mass storage mode.
        /// </summary>
        void RebootToMassStorage();

        /// <summary>
        /// Reboots the phone to the phone info application.
        /// </summary>
        void RebootToPhoneInfoApp();

        /// <summary>
        /// Reads the boot manager information.
        /// </summary>
        /// <returns>The information.</returns>
        BootManagerInfoQuery InfoQuery();
    }

    /// <summary>
    /// The boot manager over a Murzim connection.
    /// </summary>
    public sealed class MurzimBootManager : IMurzimBootManager
    {
        /// <summary>
        /// The talk with the phone.
        /// </summary>
        private readonly MurzimApp app;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimBootManager"/> class.
        /// </summary>
        /// <param name="connection">The connection to the phone.</param>
        private MurzimBootManager(IMurzimConnection connection)
        {
            this.app = new MurzimApp(connection);
        }

        /// <summary>
        /// Creates a boot manager component for the connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>The component; call Initialize before use.</returns>
        public static IMurzimBootManager CreateInstance(IMurzimConnection connection)
        {
            return new MurzimBootManager(connection);
        }

        /// <summary>
        /// Opens the connection's messaging.
        /// </summary>
        public void Initialize()
        {
            this.app.Initialize();
        }

        /// <summary>
        /// Releases the messaging.
        /// </summary>
        public void Release()
        {
            this.app.Release();
        }

        /// <summary>
        /// Disables the UEFI timeouts.
        /// </summary>
        public void DisableTimeouts()
        {
            this.app.Send("DisableTimeouts", null);
        }

        /// <summary>
        /// Reboots the phone to its main OS: it comes back in normal mode.
        /// </summary>
        public void Reboot()
        {
            this.app.Reboot("Reboot", null, "Normal");
        }

        /// <summary>
        /// Reboots the phone to the flash application: it comes back in UEFI mode.
        /// </summary>
        public void RebootToFlashApp()
        {
            this.app.Reboot("RebootToFlashApp", null, "Uefi");
        }

        /// <summary>
        /// Reboots the phone to mass storage mode: it shows a disk, none of its phone interfaces.
        /// </summary>
        public void RebootToMassStorage()
        {
            this.app.Reboot("RebootToMassStorage", null, null);
        }

        /// <summary>
        /// Reboots the phone to the phone info application: it comes back in UEFI mode.
        /// </summary>
        public void RebootToPhoneInfoApp()
        {
            this.app.Reboot("RebootToPhoneInfoApp", null, "Uefi");
        }

        /// <summary>
        /// Reads the boot manager information: the phone answers ReadInfo with {"Info":{"UefiApp":"FlashApp",
        /// "BlockTransferSize":131072,"FlashAppApplicationVersion":"1.28",…}}.
        /// </summary>
        /// <returns>The information.</returns>
        public BootManagerInfoQuery InfoQuery()
        {
            var info = this.app.Read("ReadInfo");
            return new BootManagerInfoQuery
            {
                UefiApp = (WindowsPhone8UefiApp)Enum.Parse(typeof(WindowsPhone8UefiApp), (string)info["UefiApp"]),
                BlockTransferSize = (uint)info["BlockTransferSize"],
                FlashAppApplicationVersion = new Version((string)info["FlashAppApplicationVersion"]),
                FlashAppProtocolVersion = new Version((string)info["FlashAppProtocolVersion"]),
                BootManagerApplicationVersion = new Version((string)info["BootManagerApplicationVersion"]),
                BootManagerProtocolVersion = new Version((string)info["BootManagerProtocolVersion"])
            };
        }
    }
}
