/*
 * Holds the result of a barometer calibration as a response sub block. The status and info pair
 * goes to the ResponseSubBlock base, while the calibration data and the temperature are kept here
 * and reported under the BarometerCalibrateResponse sub block type.
 */
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{    
    public sealed class BarometerCalibrateResponse : ResponseSubBlock
    {
        private uint temperature;
        private int calibData;

        public BarometerCalibrateResponse()
        {
        }

        public BarometerCalibrateResponse(int status, int info) 
            : base(status, info)
        {
        }

        /// <summary>
        /// Sets status and info through the base, then stores both measurement values through their
        /// properties; the two shorter constructors leave them at zero.
        /// </summary>
        public BarometerCalibrateResponse(int status, int info, int calibData, uint temperature)
            : base(status, info)
        {
            this.CalibData = calibData;
            this.Temperature = temperature;
        }

        public override SubBlockType SubBlockType
        {
            get
            {
                return NtaBlockLibrary.SubBlockType.BarometerCalibrateResponse;
            }
        }
        public int CalibData
        {
            get
            {
                return calibData;
            }
            set
            {
                calibData = value;
            }
        }

        public uint Temperature
        {
            get
            {
                return temperature;
            }
            set
            {
                temperature = value;
            }
        }

        public override object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }
    }
}
