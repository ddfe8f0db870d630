// Stand-in for the interop types of the FUSE connectivity COM server (FuseLib), which is not here. So far only the
// types that the Chi connection contract (010 IChiFuseConnection) names in its signatures; the FUSE connectivity
// parts (001, 017, 019, 022) add the members they call.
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
    }

    /// <summary>
    /// The FUSE connection services.
    /// </summary>
    public interface IConnectionServices
    {
    }
}
