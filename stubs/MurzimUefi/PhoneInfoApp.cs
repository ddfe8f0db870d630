// Stand-in for the Murzim UEFI phone info application component (Nokia.Murzim.Uefi.PhoneInfoApp), which is not
// here: it reads the product code of a phone in UEFI mode over a Murzim connection to the stand-in phone (requests
// and answers as MurzimApp.cs describes).
using Nokia.Murzim.Connectivity;

namespace Nokia.Murzim.Uefi.PhoneInfoApp
{
    /// <summary>
    /// The phone info application of a phone in UEFI mode.
    /// </summary>
    public interface IMurzimPhoneInfoApp : IInitializable, IReleasable
    {
        /// <summary>
        /// Reads the product code.
        /// </summary>
        /// <returns>The product code.</returns>
        string ReadProductCode();
    }

    /// <summary>
    /// The phone info application over a Murzim connection.
    /// </summary>
    public sealed class MurzimPhoneInfoApp : IMurzimPhoneInfoApp
    {
        /// <summary>
        /// The talk with the phone.
        /// </summary>
        private readonly MurzimApp app;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimPhoneInfoApp"/> class.
        /// </summary>
        /// <param name="connection">The connection to the phone.</param>
        private MurzimPhoneInfoApp(IMurzimConnection connection)
        {
            this.app = new MurzimApp(connection);
        }

        /// <summary>
        /// Creates a phone info application component for the connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>The component; call Initialize before use.</returns>
        public static IMurzimPhoneInfoApp CreateInstance(IMurzimConnection connection)
        {
            return new MurzimPhoneInfoApp(connection);
        }

        /// <summary>
        /// Opens the connection's messaging.
        /// </summary>
        public void Initialize()
        {
            this.app.Initialize();
        }

        /// <summary>
        /// Releases the messaging.
        /// </summary>
        public void Release()
        {
            this.app.Release();
        }

        /// <summary>
        /// Reads the product code.
        /// </summary>
        /// <returns>The product code.</returns>
        public string ReadProductCode()
        {
            return (string)this.app.Read("ReadProductCode");
        }
    }
}
