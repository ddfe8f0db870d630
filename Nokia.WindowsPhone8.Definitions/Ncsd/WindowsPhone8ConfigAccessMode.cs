namespace Nokia.WindowsPhone8.Definitions.Ncsd
{
    /// <summary>
    /// Values are fixed explicitly rather than by position, so reordering members does not renumber
    /// them. Undefined is 0, so an uninitialized field reads as Undefined.
    /// </summary>
    public enum WindowsPhone8ConfigAccessMode
    {
        /// <summary>
        /// Undefined value.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Restricted access mode. Priviledges to do some new programming operations.
        /// </summary>
        Restricted = 1,

        /// <summary>
        /// Mode where the full access to all application processor memory/write protected region is allowed
        /// This mode is used for Service programming, Local software programming and some test 
        /// procedures like EEPROM reset. Open access does not allow operator diagnostic.
        /// </summary>
        Open = 2,

        /// <summary>
        /// Mode where our service network unit software uses service shortcuts and commands.
        /// </summary>
        Service = 3,

        /// <summary>
        /// After successful SW downloading UpdMe Downloads open access to Production mode to continue calibration, CASQ, writing properties etc.
        /// Also other operations defined in Open Access mode are allowed.
        /// </summary>
        SwUpdate = 4,

        /// <summary>
        /// In Operator's equipment Operator diagnostic mode shall grant a specific access which is required to run diagnostics. 
        /// </summary>
        OperatorDiagnostics = 5
    }

    /// <summary>
    /// The numbering differs from WindowsPhone8ConfigAccessMode: SwUpdate is 1 here but 4 there,
    /// and Restricted is 2 here but 1 there. Casting between the two enums by value therefore
    /// changes the meaning.
    /// </summary>
    public enum WindowsPhone8SecurityMode
    {
        /// <summary>
        /// Undefined value.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// SW update mode
        /// </summary>
        SwUpdate = 1,

        /// <summary>
        /// Restricted mode
        /// </summary>
        Restricted = 2,

        /// <summary>
        /// Maintenance mode.
        /// </summary>
        Maintenance = 3
    }

        /// <summary>
        /// Enumeration for IMS Test Mode settings.
        /// </summary>
    public enum WindowsPhone8ImsTestModeSettings
    {
        /// <summary>
        /// Defines false.
        /// </summary>
        False = 0,

        /// <summary>
        /// Defines true.
        /// </summary>
        True,

        /// <summary>
        /// Defines unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Defines error.
        /// </summary>
        Error
    }
}
