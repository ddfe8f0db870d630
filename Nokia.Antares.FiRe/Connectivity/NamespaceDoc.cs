namespace Nokia.Antares.FiRe.Connectivity
{
    /// <summary>
    /// Contains the documentation for the namespace, which the variant download commands import.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
