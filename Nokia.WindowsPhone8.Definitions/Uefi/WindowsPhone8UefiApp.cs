namespace Nokia.WindowsPhone8.Definitions.Uefi
{
    /// <summary>
    /// Numbering starts at 1. default(WindowsPhone8UefiApp) is 0, which is not a named member.
    /// </summary>
    public enum WindowsPhone8UefiApp
    {
        /// <summary>
        /// Boot Manager.
        /// </summary>
        BootManager = 0x00000001,

        /// <summary>
        /// Phone flash application.
        /// </summary>
        FlashApp = 0x00000002,

        /// <summary>
        /// Phone Info diagnostic application.
        /// </summary>
        PhoneInfoApp = 0x00000003
    }
}
