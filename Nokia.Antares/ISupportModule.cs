using Nokia.Antares.Language;

namespace Nokia.Antares
{
    /// <summary>
    /// A common interface for support modules.
    /// </summary>
    public interface ISupportModule
    {
        /// <summary>
        /// Deliver required services to the action.
        /// </summary>
        /// <param name="action">An action.</param>
        void SatisfyDependencies(IAction action);

        /// <summary>
        /// Verifies action service requirements.
        /// </summary>
        /// <param name="contractAttribute">Contract attribute.</param>
        /// <returns>True if all requirements are fulfilled.</returns>
        bool VerifyContract(ContractAttribute contractAttribute);
    }
}
