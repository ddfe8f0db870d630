namespace Nokia.Antares.Wp8
{
    /// <summary>
    /// Event that is published when any of the Antares contracts' states are changed
    /// </summary>
    public class StateChangedEvent : IEvent
    {
        /// <summary>
        /// Constructor which set the device and its status when any of the state on the device has changed
        /// </summary>
        /// <param name="mode">Mode of the device eg,Normal,Flash,Charging</param>
        /// <param name="isReady">Indicates if same device is ready in the current mode</param>
        public StateChangedEvent(string mode, bool isReady)
        {
            // Mode is free text and is not checked against any fixed set of modes. IsReady applies
            // only to that mode, so false still reports which mode the device is in.
            Mode = mode;
            IsReady = isReady;
        }

        /// <summary>
        /// Gets the device mode
        /// </summary>
        public string Mode { get; private set; }

        /// <summary>
        /// Gets the information of whether the device is ready to the specific mode
        /// </summary>
        public bool IsReady { get; private set; }
    }
}
