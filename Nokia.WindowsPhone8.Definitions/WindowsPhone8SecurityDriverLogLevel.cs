using System;

namespace Nokia.WindowsPhone8.Definitions
{
    /// <summary>
    /// Bits combine, e.g. File | Debugger = 0x5. Disabled sets no bits.
    /// </summary>
    [Flags]
    public enum WindowsPhone8SecurityDriverLogLevel
    {
        Disabled = 0x0,
        File = 0x1,
        FileRetail = 0x2, // Prints can be stored in a Retail phone.
        Debugger = 0x4
    }
}
