namespace Nokia.Antares.Wp8.MemoryCard
{
    /// <summary>
    /// This is just a NamespaceDoc stub.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
