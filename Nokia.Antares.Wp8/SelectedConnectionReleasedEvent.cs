namespace Nokia.Antares.Wp8
{
    /// <summary>
    /// Global selected connection released event.
    /// </summary>
    public class SelectedConnectionReleasedEvent : IEvent
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>        
        public SelectedConnectionReleasedEvent()
        {
        }                
    }
}
