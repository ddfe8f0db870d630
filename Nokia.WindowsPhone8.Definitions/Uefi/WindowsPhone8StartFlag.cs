using System.Linq;

namespace Nokia.WindowsPhone8.Definitions.Uefi
{
    /// <summary>
    /// Values of the variable are the three lowest bits from boot manager settings
    /// </summary>
    public enum WindowsPhone8UefiStartFlag
    {
        /// <summary>
        /// The UEFI starts Flash App after reset.
        /// </summary>
        StartUefiFlashApp = 0x00,

        /// <summary>
        /// The UEFI starts power off process after reset.
        /// </summary>
        StartPowerOff = 0x02,

        /// <summary>
        /// The UEFI starts the Main OS after reset.
        /// </summary>
        StartMmos = 0x06,

        /// <summary>
        /// All three low bits are set. This is not [Flags], so OR-ing members yields no reliable
        /// name.
        /// </summary>
        StartMainOs = 0x07
    }
}
