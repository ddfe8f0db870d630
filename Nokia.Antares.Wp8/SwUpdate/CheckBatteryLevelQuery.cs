namespace Nokia.Antares.Wp8.SwUpdate
{
    using Nokia.Antares.Query;
    using Nokia.Antares.Wp8.PhoneInfo;

    /// <summary>
    /// Check if the battery level is sufficient for flashing/upgrade to progress.
    /// </summary>
    /// <returns>True if battery level allow flashing, or False otherwise.</returns>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Active)]
    public sealed class CheckBatteryLevelQuery : Query<bool>
    {
        /// <summary>
        /// The query context
        /// </summary>
        [Dependency]
        internal IQueryContext QueryContext;

        /// <summary>
        /// Check if the battery level is within range.
        /// </summary>
        /// <returns>True if the battery level is good for flashing, or False otherwise.</returns>
        protected override bool ExecuteCore()
        {
            ReadBatteryLevelQuery readBatteryQuery = new ReadBatteryLevelQuery();
            QueryContext.Execute(readBatteryQuery, CancellationToken);
            // Cancellation is checked after the nested query, so a cancelled run throws before
            // Result is compared.
            this.CancellationToken.ThrowIfCancellationRequested();

            // The comparison is strictly greater than: a level of 26 passes and 25 fails.
            return (readBatteryQuery.Result > 25) ? true : false;
        }
    }
}
