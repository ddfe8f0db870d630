namespace Nokia.Antares.Settings
{
    /// <summary>
    /// Phone mode settings of the actions, as <see cref="Antares.PhoneMode"/> values.
    /// </summary>
    public static class PhoneMode
    {
        /// <summary>
        /// The phone is in normal mode.
        /// </summary>
        public const Antares.PhoneMode Normal = Antares.PhoneMode.Normal;
    }
}
