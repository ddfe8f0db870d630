/// <summary>
/// Contains commands and queries related to change between the modes.
/// </summary>
namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// This is just a NamespaceDoc stub.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
