// Stand-in for Murzim raw messaging (Nokia.Murzim.Connectivity.RawMessaging), which is not here: a raw messaging
// session over a Murzim connection, open from Initialize to Release.
using System;

namespace Nokia.Murzim.Connectivity.RawMessaging
{
    /// <summary>
    /// A raw messaging session with a phone.
    /// </summary>
    public interface IMurzimRawMessaging : IInitializable, IReleasable
    {
    }

    /// <summary>
    /// A raw messaging session over a Murzim connection.
    /// </summary>
    public sealed class MurzimRawMessaging : IMurzimRawMessaging
    {
        /// <summary>
        /// The connection.
        /// </summary>
        private readonly IMurzimConnection connection;

        /// <summary>
        /// The connection's messaging, while the session is open.
        /// </summary>
        private IMurzimMessaging messaging;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimRawMessaging"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        private MurzimRawMessaging(IMurzimConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// Creates a raw messaging session over a connection.
        /// </summary>
        /// <param name="murzimConnection">The connection.</param>
        /// <returns>The session, not yet open.</returns>
        public static IMurzimRawMessaging CreateInstance(IMurzimConnection murzimConnection)
        {
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }

            return new MurzimRawMessaging(murzimConnection);
        }

        /// <summary>
        /// Opens the session: takes the connection's messaging.
        /// </summary>
        public void Initialize()
        {
            if (this.messaging == null)
            {
                this.messaging = this.connection.CreateMessaging();
            }
        }

        /// <summary>
        /// Closes the session: gives the messaging back.
        /// </summary>
        public void Release()
        {
            var releasable = this.messaging as IReleasable;
            if (releasable != null)
            {
                releasable.Release();
            }

            this.messaging = null;
        }
    }
}
