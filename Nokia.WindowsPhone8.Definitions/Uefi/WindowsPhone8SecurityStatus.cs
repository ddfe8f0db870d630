namespace Nokia.WindowsPhone8.Definitions.Uefi
{ 
    /// <summary>
    /// Security status.
    /// </summary>
    public enum WindowsPhone8SecurityStatus
    {
        /// <summary>
        /// Security is disabled.
        /// </summary>
        Disabled = 0x00,

        /// <summary>
        /// Security is enabled.
        /// </summary>
        Enabled = 0x01,

        /// <summary>
        /// Status not available.
        /// </summary>
        StatusNotAvailable = 0xFE,

        /// <summary>
        /// Not supported.
        /// </summary>
        NotSupported = 0xFF
        
    }
}
