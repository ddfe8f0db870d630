namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This sub block is a response for 4.3.2. Audio Signal Generate
    /// </summary>
    public sealed class AudioSignalGenerateResponse : ResponseSubBlock
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AudioSignalGenerateResponse"/> class
        /// </summary>
        public AudioSignalGenerateResponse()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioSignalGenerateResponse"/> class
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="info">Info</param>
        public AudioSignalGenerateResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Gets SubBlockType
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // Fixed per class; this response carries nothing beyond the status and info held by
            // ResponseSubBlock.
            get { return SubBlockType.AudioSignalGenerateResponse; }
        }

        /// <summary>
        /// Clones this object
        /// </summary>
        /// <returns>Clone of this object</returns>
        public override object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }
    }

    /// <summary>
    /// AudioPlayResponse
    /// </summary>
    public sealed class AudioPlayResponse : ResponseSubBlock
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioPlayResponse"/> class
        /// </summary>
        public AudioPlayResponse()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioPlayResponse"/> class
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="info">Info</param>
        public AudioPlayResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Gets SubBlockType
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // Fixed per class; like AudioSignalGenerateResponse, this response carries only the
            // status and info from ResponseSubBlock.
            get { return SubBlockType.AudioPlayResponse; }
        }

        /// <summary>
        /// Clones this object
        /// </summary>
        /// <returns>Clone of this object</returns>
        public override object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }
    }
}
