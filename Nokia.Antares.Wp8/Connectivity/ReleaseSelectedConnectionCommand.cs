namespace Nokia.Antares.Wp8.Connectivity
{
    /// <summary>
    /// Command for clearing selected connection on a device
    /// </summary>
    [Wp8Contract]
    public sealed class ReleaseSelectedConnectionCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal SelectedConnection SelectedConnection;

        /// <summary>
        /// Executes the command to clear the selected connection on a device
        /// </summary>
        protected override void ExecuteCore()
        {            
            // With no connection selected there is nothing to clear, so the command does nothing
            // and ConnectedDevice is left untouched.
            if(SelectedConnection.Connection != null)
            {
                SelectedConnection.ConnectedDevice = null;                                
            }                      
        }
    }
}
