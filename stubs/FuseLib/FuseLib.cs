// Stand-in for the interop types of the FUSE connectivity COM server (FuseLib), which is not here. So far only the
// types that the Chi connection contract (010 IChiFuseConnection) names in its signatures; the FUSE connectivity
// parts (001, 017, 019, 022) add the members they call (so far 022's product presence and identification).
namespace FuseLib
{
    /// <summary>
    /// The FUSE loader: creates the FUSE services.
    /// </summary>
    public interface FuseLoader
    {
    }

    /// <summary>
    /// A FUSE connection to a phone.
    /// </summary>
    public interface DtlConnection
    {
    }

    /// <summary>
    /// FUSE messaging over a connection.
    /// </summary>
    public interface IDtlMessaging
    {
    }

    /// <summary>
    /// FUSE product detection.
    /// </summary>
    public interface Detection
    {
        /// <summary>
        /// Gets the product presence service.
        /// </summary>
        ProductPresence ProductPresence { get; }

        /// <summary>
        /// Gets the product identification service.
        /// </summary>
        ProductIdentification ProductIdentification { get; }
    }

    /// <summary>
    /// The FUSE connection services.
    /// </summary>
    public interface IConnectionServices
    {
        /// <summary>
        /// Gives the FUSE identifier of a connection.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        /// <returns>The connection identifier.</returns>
        object GetConnectionIdentifier(string connectionId);
    }

    /// <summary>
    /// Presence state of a product on a connection.
    /// </summary>
    public enum EnumDtlProductPresenceState
    {
        eDtlProductStateNotPresent = 0,
        eDtlProductStatePresent = 1
    }

    /// <summary>
    /// Identification values of a product (bits).
    /// </summary>
    public enum EnumProductIdentification : uint
    {
        eProductIdentificationProductType = 0x1
    }

    /// <summary>
    /// Tells whether a product is present.
    /// </summary>
    public interface ProductPresence
    {
        /// <summary>
        /// Reads the presence of the product on a connection.
        /// </summary>
        /// <param name="connectionIdentifier">The connection identifier.</param>
        /// <returns>The state.</returns>
        EnumDtlProductPresenceState ReadProductPresence(object connectionIdentifier);
    }

    /// <summary>
    /// Reads the identity of a product.
    /// </summary>
    public interface ProductIdentification
    {
        /// <summary>
        /// Reads identification values of the product on a connection.
        /// </summary>
        /// <param name="connectionIdentifier">The connection identifier.</param>
        /// <param name="identificationValues">The values wanted (EnumProductIdentification bits).</param>
        /// <returns>The identity.</returns>
        ProductIdentity ReadProductIdentity(object connectionIdentifier, uint identificationValues);
    }

    /// <summary>
    /// The identification values read from a product.
    /// </summary>
    public interface ProductIdentity
    {
        /// <summary>
        /// Gets the values that were read (EnumProductIdentification bits).
        /// </summary>
        uint AvailableIdentificationValues { get; }

        /// <summary>
        /// Gives one value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The value as text.</returns>
        string GetIdentityValue(EnumProductIdentification value);
    }
}
