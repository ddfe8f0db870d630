using System;

namespace Nokia.WindowsPhone8.Definitions
{
    /// <summary>
    /// Dark is 0, so HasFlag(Dark) is always true. Test the Light bit instead.
    /// </summary>
    [Flags]
    public enum WindowsPhone8RegulatoryImageType
    {
        /// <summary>
        /// Indicates dark watermarking.
        /// </summary>
        Dark = 0x0,

        /// <summary>
        /// Indicates light watermarking.
        /// </summary>
        Light = 0x1
    }
}
