//AudioSignalMeasureResponse.cs


using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class represents Response subblock for Audio Measuretement 
    /// </summary> 
    public sealed class AudioSignalMeasureResponse : ResponseSubBlock
    {
        /// <summary>
        /// No initializer, so the first two constructors leave it null.
        /// </summary>
        private List<AudioPoint> audioPoints;

        #region constructors
        public AudioSignalMeasureResponse()
        {
            
        }

        /// <summary>
        /// Constructor for AudioSignalMeasureResponse class
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public AudioSignalMeasureResponse(int status, int info) :
            base(status, info)
        {
        }

        /// <summary>
        /// Constructor for AudioSignalMeasureResponse class
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>        
        /// <param name="audioPoints"></param>
        public AudioSignalMeasureResponse(int status, int info,List<AudioPoint> audioPoints) : base(status, info)
        {            
            // Keeps the caller's list reference rather than a copy.
            AudioPoints = audioPoints;
        }
        #endregion

        #region Properties

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.AudioSignalMeasureResponse; }
        }

        public override object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }

        public ushort NumberOfAudioPoints
        {
            // A null list gives 0, not an exception. Counts above 65535 wrap.
            get { return audioPoints == null ? (ushort)0 : (ushort)audioPoints.Count; }
        }

        public List<AudioPoint> AudioPoints 
        {
            get { return audioPoints; }
            set { audioPoints = value; }
        }
        #endregion
    }
}
