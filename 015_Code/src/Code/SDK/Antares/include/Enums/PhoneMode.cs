using System;

namespace Nokia.Antares
{
    /// <summary>
    /// Represents a bit flag enumeration which deffines a device prepared for flash.
    /// </summary>
    [Flags]
    public enum PhoneMode
    {
        /// <summary>
        /// Undefined state of the phone.
        /// </summary>
        UnknownMode = -1,
        /// <summary>
        /// The phone is in normal mode.
        /// </summary>
        NormalMode = 0,
        /// <summary>
        /// The phone is in service mode.
        /// </summary>
        TestMode = 1,
        /// <summary>
        /// The phone is in flashing mode.
        /// </summary>
        FlashMode = 2
    }
}
