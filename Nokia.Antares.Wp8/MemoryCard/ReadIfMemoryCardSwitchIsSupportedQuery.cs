using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Connections;

namespace Nokia.Antares.Wp8.MemoryCard
{
    /// <summary>
    /// A query to read if memory card switch is supported.
    /// </summary>
    [Wp8Contract]
    public sealed class ReadIfMemoryCardSwitchIsSupportedQuery : Query<bool>
    {
        #region Variables

        // ReSharper disable once UnassignedField.Compiler
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <returns>
        /// Returns the result of thequery.
        /// </returns>
        protected override bool ExecuteCore()
        {
            IChiConnections chiConnections;
            using (this.Factory.Create(out chiConnections))
            {
                SupportedSwitches[] supportedSwitchesArray = chiConnections.SupportedSwitchRead();
                foreach (SupportedSwitches supportedSwitches in supportedSwitchesArray)
                {
                    // 2048 is the same switch id that ReadMemoryCardSwitchStateQuery reads; keep
                    // the two in step.
                    if (supportedSwitches.SwitchId == (short)2048)
                    {
                        return true;
                    }
                }
                // An empty array, or one without that id, reports unsupported rather than
                // throwing.
                return false;
            }
        }

        #endregion
    }
}
