using System;

namespace Nokia.WindowsPhone8.Definitions.Uefi
{
    /// <summary>
    /// One distinct bit per member, 0x1 through 0x4000, so statuses combine, e.g. SecureBoot |
    /// FfuVerify = 0x3. There is no zero member, so an empty status formats as "0".
    /// </summary>
    [Flags]
    public enum WindowsPhone8FinalConfigStatus
    {
        /// <summary>
        /// Secure Boot
        /// </summary>
        SecureBoot = 0x00000001,

        /// <summary>
        /// Verified FFU
        /// </summary>
        FfuVerify = 0x00000002,

        /// <summary>
        /// JTAG/SPDM
        /// </summary>
        Jtag = 0x00000004,

        /// <summary>
        /// Stakeholder Key Hash
        /// </summary>
        Shk = 0x00000008,

        /// <summary>
        /// SIMLOCK
        /// </summary>
        Simlock = 0x00000010,

        /// <summary>
        /// Production Done
        /// </summary>
        ProductionDone = 0x00000020,

        /// <summary>
        /// Root Key Hash
        /// </summary>
        Rkh = 0x00000040,

        /// <summary>
        /// Public ID
        /// </summary>
        PublicId = 0x00000080,

        /// <summary>
        /// Debug Authentication Key
        /// </summary>
        Dak = 0x00000100,

        /// <summary>
        /// Secure Generic Key
        /// </summary>
        SecGen = 0x00000200,

        /// <summary>
        /// OEM ID
        /// </summary>
        OemId = 0x00000400,

        /// <summary>
        /// FastBoot Debug
        /// </summary>
        FastBoot = 0x00000800,

        /// <summary>
        /// SPDM Secure Mode
        /// </summary>
        SpdmSecMode = 0x00001000,

        /// <summary>
        /// RPM Wdog
        /// </summary>
        RpmWdog = 0x00002000,

        /// <summary>
        /// Security Strap Mode
        /// </summary>
        Ssm = 0x00004000
    }
}
