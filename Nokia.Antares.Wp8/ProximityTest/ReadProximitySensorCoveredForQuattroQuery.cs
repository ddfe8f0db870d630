namespace Nokia.Antares.Wp8.ProximityTest
{
    using Nokia.Antares.Query;
    using Nokia.Antares.Wp8.Exception;
    using Nokia.Chi.Product.Sensors;

    /// <summary>
    /// This command is for reading the proximity sensor status. Phone must be on calibration mode.
    /// </summary>
    /// <returns>True if sensor is in Active state, False when in Idle state</returns>
    [Wp8Contract]
    [PhoneMode(PhoneMode.System)]
    public sealed class ReadProximitySensorCoveredForQuattroQuery : Query<bool>
    {
        /// <summary>
        /// The factory for creating components.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Execute query
        /// </summary>
        /// <returns>Current proximity sensor value: 1 = Sensor covered, 0 = No object on sensor</returns>
        /// <exception cref="DeviceTestResponseException">Device not available</exception>
        protected override bool ExecuteCore()
        {
            IChiSensors sensors;

            // Everything that touches the sensors must stay inside this using, because the proxy
            // is disposed when the block ends.
            using (Factory.Create(out sensors))
            {
                ProximityValue value = sensors.ProximityValueRead();
                // Any nonzero read status throws, so SensorStatus is only used after a successful
                // read.
                if (value.ValueReadStatus != 0)
                {
                    throw new DeviceTestResponseException(string.Format(
                        "ProximityValueRead: Not OK status received: {0}", value.ValueReadStatus));
                }

                // Only Covered maps to true; every other status returns false.
                return value.SensorStatus == ProximitSensorStatus.Covered;
            }
        }
    }
}
