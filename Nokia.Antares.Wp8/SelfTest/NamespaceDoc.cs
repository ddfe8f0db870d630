namespace Nokia.Antares.Wp8.SelfTest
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
