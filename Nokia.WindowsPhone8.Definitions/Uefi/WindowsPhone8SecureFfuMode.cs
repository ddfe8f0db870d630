/*
 * Bit flags for the secure FFU mode, so values can be combined.
 */
using System;

namespace Nokia.WindowsPhone8.Definitions.Uefi
{
    [Flags]
    public enum WindowsPhone8SecureFfuMode
    {
        /// <summary>
        /// Zero means no bits are set; Sync and Async together give 0x03.
        /// </summary>
        None = 0x00,
        Sync = 0x01,
        Async = 0x02
    }
}
