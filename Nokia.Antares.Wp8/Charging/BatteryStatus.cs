namespace Nokia.Antares.Wp8.Charging
{
    public struct BatteryStatus
    {
        /// <summary>
        /// Chains to this() so the struct's auto-properties can be assigned inside the constructor.
        /// </summary>
        internal BatteryStatus(float capacityLevel, int voltage)
            : this()
        {
            CapacityLevel = capacityLevel;
            Voltage = voltage;
        }

        /// <summary>
        /// Capacity level (percentage value).
        /// </summary>
        public float CapacityLevel { get; internal set; }

        /// <summary>
        /// Battery voltage [mV].
        /// </summary>
        public int Voltage { get; internal set; }
    }
}
