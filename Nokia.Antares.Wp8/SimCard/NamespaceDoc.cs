namespace Nokia.Antares.Wp8.SimCard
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
