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
        FlashMode = 2,
        /// <summary>
        /// The action runs on the local machine only.
        /// </summary>
        Local = 0x4,
        /// <summary>
        /// The phone is in flashing mode.
        /// </summary>
        Flashing = 0x8,
        /// <summary>
        /// The action concerns the phone's system.
        /// </summary>
        System = 0x10,
        /// <summary>
        /// The phone is in normal mode.
        /// </summary>
        Normal = 0x20,
        /// <summary>
        /// The phone is in Chi test mode.
        /// </summary>
        ChiMode = 0x40,
        /// <summary>
        /// The phone is in test mode.
        /// </summary>
        Test = 0x80,
        /// <summary>
        /// The phone is in service mode.
        /// </summary>
        ServiceMode = 0x100,
        /// <summary>
        /// No phone mode is specified.
        /// </summary>
        Unspecified = 0x200,
        /// <summary>
        /// The phone is in UEFI mode.
        /// </summary>
        Uefi = 0x400,
        /// <summary>
        /// The phone is in normal mode with the NCSd service.
        /// </summary>
        Ncsd = 0x800,
        /// <summary>
        /// The action runs in all phone modes.
        /// </summary>
        All = 0x1000,
        /// <summary>
        /// The action runs in any phone mode.
        /// </summary>
        Any = 0x2000,
        /// <summary>
        /// The phone's mode is being switched.
        /// </summary>
        Switched = 0x4000,
        /// <summary>
        /// The phone is in normal mode, reached through NCSd.
        /// </summary>
        PNSMode = 0x8000,
        /// <summary>
        /// The phone is in Cyber engineering mode.
        /// </summary>
        EngineeringModeCyber = 0x10000,
        /// <summary>
        /// The phone is in boot (UEFI) mode.
        /// </summary>
        BOTMode = 0x20000,
        /// <summary>
        /// The phone is active.
        /// </summary>
        Active = 0x40000,
        /// <summary>
        /// The phone's mode is not known.
        /// </summary>
        Unknown = 0x80000
    }
}
