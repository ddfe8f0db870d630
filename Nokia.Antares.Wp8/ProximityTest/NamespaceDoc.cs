namespace Nokia.Antares.Wp8.ProximityTest
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Namespace doc
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
