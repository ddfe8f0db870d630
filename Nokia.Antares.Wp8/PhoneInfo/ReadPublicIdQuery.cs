using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A Query that reads the Public Id.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadPublicIdQuery : Query<string>
    {
        #region Variables

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <returns>Returns the result of the query.</returns>
        protected override string ExecuteCore()
        {
            IMurzimNcsd murzimNcsd;
            string publicId;
            using (Factory.Create(out murzimNcsd))
            {
                // Read inside the using block and returned after it, so the object from Create is
                // already disposed when the caller gets the id.
                publicId = murzimNcsd.ReadPublicId();
            }
            return publicId;
        }

        #endregion
    }
}
