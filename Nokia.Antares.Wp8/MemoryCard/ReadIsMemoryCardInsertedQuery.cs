using System;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Connections;

namespace Nokia.Antares.Wp8.MemoryCard
{
    /// <summary>
    /// A query to read is memory card inserted.
    /// </summary>
    [PhoneMode(PhoneMode.Test), Wp8Contract]
    public sealed class ReadIsMemoryCardInsertedQuery : Query<bool>
    {
        #region Variables

        // ReSharper disable once UnassignedField.Compiler
        [Dependency]
        internal Wp8ComponentsFactory Factory;
        /// <summary>
        /// Defaults to 1 and is passed unchanged to MemoryCardStatus.
        /// </summary>
        private readonly int cardNumber;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadIsMemoryCardInsertedQuery"/> class.
        /// </summary>
        /// <param name="cardNumber">The card number.</param>
        public ReadIsMemoryCardInsertedQuery(int cardNumber = 1)
        {
            this.cardNumber = cardNumber;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <returns>
        /// Returns the result of the query.
        /// </returns>
        /// <exception cref="Nokia.Antares.Wp8.Exception.DeviceTestResponseException"></exception>
        protected override bool ExecuteCore()
        {
            IChiConnections chiConnections;
            using (this.Factory.Create(out chiConnections))
            {
                int result = chiConnections.MemoryCardStatus(this.cardNumber);
                // Only 0 and 255 are treated as answers, meaning inserted and not inserted. Any
                // other code is cast to DeviceTestErrorReason and thrown, so callers never get a
                // guess.
                switch (result)
                {
                    case 0: return true;
                    case 255: return false;
                    default: throw new DeviceTestResponseException((DeviceTestErrorReason)result);
                }
            }
        }

        #endregion
    }
}
