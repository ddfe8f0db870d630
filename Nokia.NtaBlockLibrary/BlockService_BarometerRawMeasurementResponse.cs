namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// BarometerRawMeasurementResponse
    /// </summary>
    public sealed class BarometerRawMeasurementResponse : ResponseSubBlock
    {
        /// <summary>
        /// Both values are raw readings kept as received; no unit conversion or range check happens
        /// in this class.
        /// </summary>
        private uint pressure;
        /// <summary>
        /// Stays 0, like pressure, unless the four-argument constructor or the setter assigns it.
        /// </summary>
        private uint temperature;

        /// <summary>
        /// Initializes a new instance of the <see cref="BarometerRawMeasurementResponse"/> class
        /// </summary>
        public BarometerRawMeasurementResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarometerRawMeasurementResponse"/> class
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="info">Info</param>
        public BarometerRawMeasurementResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarometerRawMeasurementResponse"/> class
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="info">Info</param>
        /// <param name="pressure">Pressure</param>
        /// <param name="temperature">Temperature</param>
        public BarometerRawMeasurementResponse(int status, int info, uint pressure, uint temperature)
            : base(status, info)
        {
            // Goes through the setters, which store any uint unchanged, including 0.
            this.Pressure = pressure;
            this.Temperature = temperature;
        }

        /// <summary>
        /// Gets SubBlockType
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get
            {
                // Fixed per class, independent of the pressure and temperature held.
                return SubBlockType.BarometerRawMeasurementResponse;
            }
        }

        /// <summary>
        /// Gets or sets Pressure
        /// </summary>
        public uint Pressure
        {
            get { return this.pressure; }
            set { this.pressure = value; }
        }

        /// <summary>
        /// Gets or sets Temperature
        /// </summary>
        public uint Temperature
        {
            get { return this.temperature; }
            set { this.temperature = value; }
        }
    }
}
