namespace Nokia.Antares.Wp8.SwUpdate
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
