using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Reports Weighted + Unweighted filtered Amplitude Measurement Results 
    /// from selected microphones. NOTE! Weighted Noise, A-weighted Noise, NoiseQ 
    /// and Loudness are only reported when voice signals are present.
    /// </summary>
    public sealed class AudioMultipleMicMeasureResponse : ResponseSubBlock
    {
        /// <summary>
        /// No initializer, so the constructors without a list leave it null.
        /// </summary>
        private List<AudioMeasList> audioMeasList;

        public AudioMultipleMicMeasureResponse()
        {
        }

        /// <summary>
        /// Status and Info constructor
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public AudioMultipleMicMeasureResponse(int status, int info)
            : base(status, info)
        {
        }

        public AudioMultipleMicMeasureResponse(int status, int info, List<AudioMeasList> audioMeasList)
            : base(status, info)
        {
            // Stores the caller's list reference, so NumberOfMics follows later changes to that
            // list.
            AudioMeasList = audioMeasList;
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.AudioMultipleMicMeasureResponse; }
        }

        /// <summary>
        /// Clone this object
        /// </summary>
        /// <returns>An exact clone of object graph</returns>
        public override object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }

        public ushort NumberOfMics
        {
            // Returns 0 while the list is null instead of throwing. The cast wraps above 65535
            // entries.
            get { return audioMeasList == null ? (ushort)0 : (ushort)audioMeasList.Count; }
        }

        public List<AudioMeasList> AudioMeasList
        {
            get { return audioMeasList; }
            set { audioMeasList = value; }
        }
    }
}
