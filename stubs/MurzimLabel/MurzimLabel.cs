// Stand-in for the Murzim Label component (Nokia.Murzim.Label), which is not here: it reads the phone's label data
// (serial number, product code, HW version) and changes its mode while the phone is in test mode, over a Murzim
// connection to the stand-in phone (requests and answers as MurzimApp.cs describes).
using Newtonsoft.Json.Linq;
using Nokia.Murzim.Connectivity;
using Nokia.WindowsPhone8.Definitions.OperatingMode;
using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.Murzim.Label.Label
{
    /// <summary>
    /// The label component of a phone in test mode.
    /// </summary>
    public interface IMurzimLabel : IInitializable, IReleasable
    {
        /// <summary>
        /// Restarts the phone in another mode.
        /// </summary>
        /// <param name="startFlag">What to start.</param>
        /// <param name="resetMethod">How to reset.</param>
        void SetDeviceMode(WindowsPhone8UefiStartFlag startFlag, WindowsPhone8ResetMethod resetMethod);

        /// <summary>
        /// Reads the HW version.
        /// </summary>
        /// <returns>The HW version.</returns>
        string ReadHWVersion();

        /// <summary>
        /// Reads the serial number (IMEI).
        /// </summary>
        /// <returns>The serial number.</returns>
        string ReadSerialNumber();

        /// <summary>
        /// Reads the product code.
        /// </summary>
        /// <returns>The product code.</returns>
        string ReadProductCode();
    }

    /// <summary>
    /// The label component over a Murzim connection.
    /// </summary>
    public sealed class MurzimLabel : IMurzimLabel
    {
        /// <summary>
        /// The talk with the phone.
        /// </summary>
        private readonly MurzimApp app;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimLabel"/> class.
        /// </summary>
        /// <param name="connection">The connection to the phone.</param>
        private MurzimLabel(IMurzimConnection connection)
        {
            this.app = new MurzimApp(connection);
        }

        /// <summary>
        /// Creates a label component for the connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>The component; call Initialize before use.</returns>
        public static IMurzimLabel CreateInstance(IMurzimConnection connection)
        {
            return new MurzimLabel(connection);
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
        /// Restarts the phone: the flash application (UEFI mode), the test mode, the main OS (normal mode) or power off.
        /// </summary>
        /// <param name="startFlag">What to start.</param>
        /// <param name="resetMethod">How to reset.</param>
        public void SetDeviceMode(WindowsPhone8UefiStartFlag startFlag, WindowsPhone8ResetMethod resetMethod)
        {
            var mode = startFlag == WindowsPhone8UefiStartFlag.StartUefiFlashApp ? "Uefi"
                : startFlag == WindowsPhone8UefiStartFlag.StartMmos ? "Test"
                : startFlag == WindowsPhone8UefiStartFlag.StartMainOs ? "Normal" : null;
            this.app.Reboot("SetDeviceMode", new JObject { { "StartFlag", startFlag.ToString() }, { "ResetMethod", resetMethod.ToString() } }, mode);
        }

        /// <summary>
        /// Reads the HW version.
        /// </summary>
        /// <returns>The HW version.</returns>
        public string ReadHWVersion()
        {
            return (string)this.app.Read("ReadHWVersion");
        }

        /// <summary>
        /// Reads the serial number (IMEI).
        /// </summary>
        /// <returns>The serial number.</returns>
        public string ReadSerialNumber()
        {
            return (string)this.app.Read("ReadSerialNumber");
        }

        /// <summary>
        /// Reads the product code.
        /// </summary>
        /// <returns>The product code.</returns>
        public string ReadProductCode()
        {
            return (string)this.app.Read("ReadProductCode");
        }
    }
}
