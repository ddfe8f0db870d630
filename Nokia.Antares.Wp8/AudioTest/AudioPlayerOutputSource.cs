namespace Nokia.Antares.Wp8.AudioTest
{
    /// <summary>
    /// Source of audio player
    /// </summary>
    public enum AudioPlayerOutputSource
    {
        /// <summary>
        /// Headset
        /// </summary>
        Headset = 24,

        /// <summary>
        /// Nahj headset
        /// </summary>
        HeadsetNahj = 96,

        /// <summary>
        /// Ihf
        /// </summary>
        Ihf = 6,

        /// <summary>
        /// Speaker
        /// </summary>
        Speaker = 1
    }
}
