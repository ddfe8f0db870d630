namespace Nokia.WindowsPhone8.Definitions.Uefi
{
    /// <summary>
    /// These are sequential codes 0 to 5, not bit flags, so they must not be combined.
    /// BootToFlashApp is 0, so an unset value selects the flash app.
    /// </summary>
    public enum WindowsPhone8UefiBootFlag
    {
        /// <summary>
        /// Boot to Phone Flash Application.
        /// </summary>
        BootToFlashApp = 0x00,

        /// <summary>
        /// Boot Mgr Settings - Boot manager exist immediately = 0x01.  Used in regression testing.
        /// </summary>
        BootManagerExistImmediatelly = 0x01,

        /// <summary>
        /// Boot Mgr Settings - Stay in boot manager = 0x02 enables Debug Agent to work
        /// 1. to be connected after turn on 
        /// 2. to be lost connection after reboot.
        /// </summary>
        StayInBootManager = 0x02,

        /// <summary>
        /// Boot to Phone Info Application.
        /// </summary>
        BootToPhoneInfoApp = 0x03,

        /// <summary>
        /// Boot directly to MMOS after reset.
        /// </summary>
        BootToMmosAfterReset = 0x04,

        /// <summary>
        /// Clear Boot Flag.
        /// </summary>
        ClearBootFlag = 0x05
    }
}
