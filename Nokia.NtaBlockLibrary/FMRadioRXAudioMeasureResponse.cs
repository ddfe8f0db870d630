using System;
using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
	/// <summary>
	/// This sub block defines measurement results.
	///  	 
	/// 3.2.68.2 Response Sub Block Specific Variable Definitions:
	/// </summary>
    public sealed class FMRadioRXAudioMeasureResponse : ResponseSubBlock
	{
		/// <summary>
		/// These constructors leave both lists null; the count properties below report 0 for a null
		/// list rather than throwing.
		/// </summary>
		public FMRadioRXAudioMeasureResponse()
			: base()
		{ }
		public FMRadioRXAudioMeasureResponse(int status, int info)
			: base(status, info)
		{ }

        public FMRadioRXAudioMeasureResponse(List<AudioPoint> audioPoints, List<ushort> additionalData)
            : base()
        {
            // Both lists are kept by reference, not copied.
            this.AudioPoints = audioPoints;
            this.AdditionalData = additionalData;
        }

		public override SubBlockType SubBlockType
		{
			get { return SubBlockType.FMRadioRXAudioMeasureResponse; }
		}

        /// <summary>
        /// Amount of Additional Data [ushort]
        /// 
        /// Available Range: [0; 65535]
        /// </summary>
        public ushort DataLength
        {
            get
            {
                // Counts are cast to ushort, so more than 65535 entries wraps.
                return additionalData == null ? (ushort)0 : (ushort)additionalData.Count;
            }
        }
        private List<ushort> additionalData;
        /// <summary>
        /// Define how many bytes of data is returned.  This block does not have structure or syntax 
        /// -these should be defined in the according MSI documents
        /// 
        /// Indexing: Little Endian
        /// 
        /// Unit of Measure: [ushort]
        /// 
        /// Available Range: [0; 65535]
        /// </summary>
        public List<ushort> AdditionalData
        {
            get
            {
                return additionalData;
            }
            set
            {
                additionalData = value;
            }
        }
        /// <summary>
        /// Number of audio points
        /// </summary>
        public ushort NumberOfAudioPoints
        {
            get
            {
                // Null maps to 0, same as an empty list, so this count alone cannot tell the two
                // apart.
                return audioPoints == null ? (ushort)0 : (ushort)audioPoints.Count;
            }
        }
        private List<AudioPoint> audioPoints;
        /// <summary>
        /// List of AudioPoint items
        /// 
        /// Available Range: [2..3200]
        /// </summary>
        public List<AudioPoint> AudioPoints
        {
            get
            {
                return audioPoints;
            }
            set
            {
                audioPoints = value;
            }
        }
	}
}
