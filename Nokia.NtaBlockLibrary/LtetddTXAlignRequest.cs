/*
 * LTE TDD TX align request sub-block. It adds a measurement duration and a calibration bit pattern
 * to the band and channel kept by LtetddSubBlock. The public constructor chains band and channel
 * to the base and sets the other two values through their properties.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtetddTXAlignRequest : LtetddSubBlock
                                    , System.Runtime.Serialization.ISerializable
    {
        ushort duration;
        ushort configPattern;
	
        /// <summary>
        /// Needed for serialization
        /// </summary>
        public LtetddTXAlignRequest() : base()
        {
        }
		// A constructor used when serializing to capturing file from a console app.
        private LtetddTXAlignRequest(LteBand rfBand, string channel)
        : base(rfBand, channel)
        {
        }
		
		/// <summary>
        /// A simple constructor
        /// </summary>
        /// 
        /// <param name="rfBand"></param>
        /// <param name="channel"></param>
		public LtetddTXAlignRequest(LteBand rfBand, string channel, ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            // Both values go through the property setters, which store them unchanged.
            this.Duration = duration;
            this.ConfigPattern = configPattern;
        }


        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LtetddTXAlignRequest;
            }
        }


        /// <summary>
        /// Any ushort is accepted, so the duration ranges from 0 to 65535 sub frames with no check
        /// here.
        /// </summary>
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in LTE sub frames\r\n")]
        [PropertyOrder(3)]
        public ushort Duration
        {
            get
            {
                return duration;
            }
            set
            {
                this.duration = value;
            }
        }

        /// <summary>
        /// Stored as given; the class attaches no meaning to individual bits.
        /// </summary>
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]		
        [PropertyOrder(4)]
        public ushort ConfigPattern
        {
            get
            {
                return configPattern;
            }

            set
            {
                this.configPattern = value;
            }
        }

    }
}
