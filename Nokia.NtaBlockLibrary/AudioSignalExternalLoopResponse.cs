/*
 * Response sub-block for the external audio loop test that carries a list of AudioPoint results
 * beside the base status and info.
 */
using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    public sealed class AudioSignalExternalLoopResponse : ResponseSubBlock
    {
        private List<AudioPoint> audioPoints;

        public AudioSignalExternalLoopResponse() { }
        public AudioSignalExternalLoopResponse(int status, int info, List<AudioPoint> audioPoints)
            : base(status, info) { AudioPoints = audioPoints; }

        public override SubBlockType SubBlockType { get { return SubBlockType.AudioSignalExternalLoopResponse; } }

        /// <summary>
        /// Derived from the list rather than stored: 0 when no list has been set, otherwise Count
        /// cast to ushort, so it always follows AudioPoints.
        /// </summary>
        public ushort NumberOfAudioPoints
        {
            get { return audioPoints == null ? (ushort)0 : (ushort)audioPoints.Count; }
        }

        public List<AudioPoint> AudioPoints
        {
            get { return audioPoints; }
            set { audioPoints = value; }
        }

        public override Object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }
    }
}
