namespace Nokia.Antares.Wp8.AudioTest
{
    /// <summary>
    /// Source of audio recorder
    /// </summary>
    public enum AudioRecorderInputSource
    {
        /// <summary>
        /// Primary microphone on phones with two microphones
        /// </summary>
        RefMic = 1,

        /// <summary>
        /// Only microphone on phones with one microphone
        /// </summary>
        RefMic2 = 128,

        /// <summary>
        /// Third microphone on phones with three microphones
        /// </summary>
        RefMic3 = 512,

        /// <summary>
        /// Headset
        /// </summary>
        Headset = 2,

        /// <summary>
        /// Nahj headset
        /// </summary>
        HeadsetNahj = 4,

        /// <summary>
        /// Auxilary microphone 1
        /// </summary>
        AuxMic1 = 16,

        /// <summary>
        /// Auxilary microphone 2 (top microphone)
        /// </summary>
        AuxMic2 = 32,

        /// <summary>
        /// Auxilary microphone 3
        /// </summary>
        AuxMic3 = 64,

        /// <summary>
        /// Auxilary microphone CVA prime on lumia 920
        /// </summary>
        AuxMic4 = 128,

        /// <summary>
        /// Auxilary microphone CVA secondary on lumia 920
        /// </summary>
        AuxMic5 = 256,

        /// <summary>
        /// Auxilary microphone 6
        /// </summary>
        AuxMic6 = 512
    }
}
