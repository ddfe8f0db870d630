/*
 * Carries a barometer reading returned from the device: a response sub block that adds raw
 * unsigned pressure and temperature values to the status and info held by its base, and reports
 * its kind through SubBlockType.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a barometer unit measurement.
    /// </summary>
    public sealed class BarometerUnitMeasurementResponse : ResponseSubBlock
    {
        private uint pressure;
        private uint temperature;

        public BarometerUnitMeasurementResponse()
        {
        }

        /// <summary>
        /// Passes status and info straight to the base; pressure and temperature stay zero until
        /// they are set.
        /// </summary>
        public BarometerUnitMeasurementResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.BarometerUnitMeasurementResponse; }
        }

        /// <summary>
        /// Pressure
        /// </summary>
        public uint Pressure
        {
            get { return this.pressure; }
            set { this.pressure = value; }
        }

        /// <summary>
        /// Temperature
        /// </summary>
        public uint Temperature
        {
            get { return this.temperature; }
            set { this.temperature = value; }
        }
    }
}
